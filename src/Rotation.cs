using UnityEngine;

public class Rotation : MonoBehaviour
{
	CarController car;

	// Use this for initialization
	void Start ()
	{
		car = GetComponent<CarController> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// The phone's tilt steers the truck; at the default divider of 10 a full tilt gives full lock.
		car.steer = Mathf.Clamp (Input.acceleration.x * car.maxSteer * 10 / car.divider, -car.maxSteer, car.maxSteer);
	}
}
