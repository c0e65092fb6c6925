/*
 * Forwards on-screen button and tilt input to a CarControllerV2. Buttons set its motor, steering
 * and hand brake values, and on Android, Update overwrites steering every frame with smoothed
 * accelerometer tilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inputmanager : MonoBehaviour
{

	public CarControllerV2 car;
	bool isdown;
	bool isForward;
	public GameObject Left;
	public GameObject Right;
	float smoothspeed;
	
	public Sprite ForwardGear;
	public Sprite ReverseGear;
	public Image GearRenderer;
	bool isReverseGear;


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// A factor of 3 × deltaTime moves about 5% toward the tilt per frame at 60 fps, which
			// damps jitter.
			smoothspeed = Mathf.Lerp (smoothspeed, Input.acceleration.x, Time.deltaTime * 3f);
			car.steerInput = smoothspeed;
  }
 }

 public void RacePressed ()
 {
  // In reverse gear the throttle drives backward.
  if (!isReverseGear) {
			car.motorInput = 1f;
  } else {
			car.motorInput = -1f;
		}
 }

 public void RaceUp ()
 {
  car.motorInput = 0f;
 }

 public void GearPressed ()
 {
  // The gear state is kept only here and read by RacePressed, so a change takes effect on the next
  // throttle press.
  if (!isReverseGear) {
			GearRenderer.sprite = ReverseGear;
			isReverseGear = true;
  } else {
			GearRenderer.sprite = ForwardGear;
			isReverseGear = false;
		}
 }

 public void HandBrakePressed ()
 {
  car.handBrake = true;
 }

 public void HandBrakeUp ()
 {
  car.handBrake = false;
 }

 public void RightPressed ()
 {
  car.steerInput = 1f;
 }

 public void RightUp ()
 {
  car.steerInput = 0f;
 }

}
