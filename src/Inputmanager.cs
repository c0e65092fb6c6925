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
	Vector3 temp;
	
	public Sprite ForwardGear;
	public Sprite ReverseGear;
	public Image GearRenderer;
	bool Flag;


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			temp = Input.acceleration;
			// Smooths the tilt toward the x acceleration at rate 3 per second to steady steering.
			smoothspeed = Mathf.Lerp (smoothspeed, temp.x, Time.deltaTime * 3f);
			car.steerInput = smoothspeed;
  }
 }

 public void RacePressed ()
 {
  // Flag true means reverse gear, so the throttle drives backward.
  if (!Flag) {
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
  if (!Flag) {
			GearRenderer.sprite = ReverseGear;
			Flag = true;
  } else {
			GearRenderer.sprite = ForwardGear;
			Flag = false;
		}
 }

 public void HandBrakePressed ()
 {
  car.andHandBrake = true;
 }

 public void HandBrakeUp ()
 {
  car.andHandBrake = false;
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
