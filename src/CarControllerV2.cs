using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
	public Transform[] wheels;
	public float enginePower = 30f;
	public float maxSteer = 30f;
	public float breakValue = 0.025f;
	public float steerInput;
	public float motorInput;
	public bool handBrake;

	// Update is called once per frame
	void Update ()
	{
		GetCollider (0).steerAngle = steerInput * maxSteer;
		GetCollider (1).steerAngle = steerInput * maxSteer;
		for (int i = 0; i < 4; i++) {
			GetCollider (i).motorTorque = motorInput * enginePower;
		}
		// The handbrake holds the rear wheels with a torque that scales with mass.
		GetCollider (2).brakeTorque = handBrake ? rigidbody.mass * breakValue : 0;
		GetCollider (3).brakeTorque = handBrake ? rigidbody.mass * breakValue : 0;
	}

	/// <summary>
	/// Expects wheels to hold at least four transforms, each with a WheelCollider: 0 and 1 front, 2 and 3 rear.
	/// </summary>
	WheelCollider GetCollider (int n)
	{
		return wheels [n].gameObject.GetComponent<WheelCollider> ();
	}
}
