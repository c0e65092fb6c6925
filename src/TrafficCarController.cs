/*
 * Drives an AI vehicle around a looping list of target transforms on four wheel colliders. It
 * stops for anything tagged "stop" that one of three raycast sensors finds, and sends game over
 * code 3 when it touches the player's chosen trailer or an object named "Chassis". Each Update
 * runs the sensors, then brakes or powers the wheels, spins the tyre meshes from collider rpm,
 * recomputes apply_gas from the speed limit, and turns the body toward the current waypoint.
 * stopCar and apply_gas carry the sensor result into the drive steps.
 */
using UnityEngine;

public class TrafficCarController : MonoBehaviour {

	public bool isTruck;
	public Transform [] TrailerTyre;
	//	Car stuff
	public Transform[] wheels, frdisks, tyre;
	public float enginePower, divider = 30f, power, brake, steer, maxSteer = 30f,speedLimit = 10f;
	public bool isForwardGear, apply_gas;
	public Vector3 CenterOfMAss;

	[HideInInspector]
	public int waypoint;
	public Transform[] target;
	public Quaternion rotation;
	public Transform temp;
	private RaycastHit hit;
	public float AreaforChangePAth;
	public float Rayheight;
	public float RightSensorlength;
	public float distancrFromBody;
	public float LeftSensorlength;
	public float RightAngle;
	public float LeftAngle;
	bool caught;
	public GameObject Max;
	private float distt;
	public GameObject controls;
	public GameObject joustick;
	float speed;
	Vector3 startingPosition;

	public bool stopCar = false;
	string trailerName;
	string truckName;

	public GameObject camSwitch0;
	public GameObject camSwitch1;
	// Use this for initialization
	void Start () {
		caught = false;
		truckName = PlayerPrefs.GetString("TruckName");
		trailerName = PlayerPrefs.GetString("TrailerName");
		stopCar = false;
		Max = GameObject.Find("MAX");
		apply_gas = true;
		// With the default "steer" of 15, divider becomes 270 / 15 = 18.
		divider = 270f/ PlayerPrefs.GetInt("steer",15);

		rigidbody.centerOfMass = CenterOfMAss;
		startingPosition = transform.position;
	}

	void Update ()
	{
		// The forward ray reaches 15.1 and is tested first. Each later branch runs only when the
		// earlier rays missed and stopCar was false, so a miss while stopped clears stopCar and
		// skips the side rays for that frame. The side rays reach 5.1, start offset sideways,
		// forward and up, and are rotated by RightAngle or -LeftAngle about the car's up axis.
		if(Physics.Raycast(transform.position+transform.up*Rayheight, transform.forward, out hit, 15.1f ))
		{
			Debug.DrawLine (transform.position+transform.up*Rayheight, hit.point, Color.yellow);
			if(hit.collider.tag == "stop")
			{
				stopCar = true;
				apply_gas = false;
			}
		}
		else if(stopCar)
		{
			stopCar = false;
		}
		else 	if(Physics.Raycast(transform.position+transform.right*RightSensorlength+transform.forward*distancrFromBody+transform.up*Rayheight, Quaternion.AngleAxis(RightAngle, transform.up)*transform.forward, out hit, 5.1f ))
		{
			Debug.DrawLine (transform.position+transform.right*RightSensorlength+transform.forward*distancrFromBody+transform.up*Rayheight, hit.point, Color.red);
			if(hit.collider.tag == "stop")
			{
				stopCar = true;
				apply_gas = false;
			}
		}
		else if(stopCar)
		{
			stopCar = false;
		}
		else 	if(Physics.Raycast(transform.position+ -transform.right*LeftSensorlength+transform.forward*distancrFromBody+transform.up*Rayheight, Quaternion.AngleAxis(-LeftAngle, transform.up)*transform.forward, out hit, 5.1f ))
		{
			Debug.DrawLine (transform.position+ -transform.right*LeftSensorlength+transform.forward*distancrFromBody+transform.up*Rayheight, hit.point, Color.red);
			if(hit.collider.tag == "stop")
			{
				stopCar = true;
				apply_gas = false;
			}
		}
		else if(stopCar)
		{
			stopCar = false;
		}
		
		// Brakes only while a sensor hit has both set stopCar and cleared apply_gas.
		if(apply_gas == false && stopCar)
		{
			BrakesTheCar();
		}

		if(apply_gas)
		{
			// This value is overwritten inside CollidersPower with 0.6 times enginePower.
			power = 0.6f;
			CollidersPower();
		}

		WheelRotation();

		
		temp = target[waypoint];
		// apply_gas is recomputed after the wheels were powered, so this decision takes effect on
		// the next frame: gas below speedLimit when not stopped, coast otherwise.
		if(rigidbody.velocity.magnitude < speedLimit && !stopCar)
		{
			apply_gas = true;
		}
		else
		{
			apply_gas = false;
		}
		SteerTheCar();

		// Holds the straight-line distance from the spawn position, not velocity.
		speed = (startingPosition - transform.position).magnitude;

	}

	WheelCollider GetCollider(int n) {
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}

	void SteerTheCar()
	{
		// The target is flattened to the car's own height so height differences do not affect the
		// local offset.
		var relativePost = new Vector3(target[waypoint].position.x, transform.position.y, target[waypoint].position.z);
		var relativeVector = transform.InverseTransformPoint(relativePost);
		float newSteer = relativeVector.x / relativeVector.magnitude * 25f;

	
		// Advances when the target is closer than AreaforChangePAth and wraps after the last
		// entry; with 3 targets, waypoint 2 becomes 3 and then 0.
		if(relativeVector.magnitude < AreaforChangePAth){
			if(waypoint < target.Length){
				waypoint = waypoint + 1;
			}
			if(waypoint == target.Length)
			{
				waypoint = 0;
			}
		}
	     // Heading is changed by slerping the transform itself at a rate of 5 × deltaTime per
	     // frame, not by steering the wheel colliders.
	     Quaternion newRotation = Quaternion.LookRotation(target[waypoint].position - transform.position);
	        transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 5);
		}

	void CollidersPower () {
		power = 0.6f * enginePower;
		GetCollider(0).brakeTorque = 0f;
		GetCollider(1).brakeTorque = 0f;
		GetCollider(2).brakeTorque = 0f;
		GetCollider(3).brakeTorque = 0f;

		GetCollider(0).motorTorque = power;
		GetCollider(1).motorTorque = power;
		GetCollider(2).motorTorque = power;
		GetCollider(3).motorTorque = power;
	}
	void BrakesTheCar () {
		GetCollider(0).motorTorque = 0f;
		GetCollider(1).motorTorque = 0f;
		GetCollider(2).motorTorque = 0f;
		GetCollider(3).motorTorque = 0f;
		// Brake torque scales with mass, so a 1000 kg body gets 500 on each wheel.
		GetCollider(0).brakeTorque = rigidbody.mass * 0.5f;
		GetCollider(1).brakeTorque = rigidbody.mass * 0.5f;
		GetCollider(2).brakeTorque = rigidbody.mass * 0.5f;
		GetCollider(3).brakeTorque = rigidbody.mass * 0.5f;
	}

	void WheelRotation()
	{	
		// Each tyre mesh turns about its local X axis by rpm × 4 × deltaTime degrees per frame.
		tyre[0].Rotate (GetCollider(0).rpm * 4f * Time.deltaTime, 0, 0);
		tyre[1].Rotate (GetCollider(1).rpm * 4f * Time.deltaTime, 0, 0);
		tyre[2].Rotate (GetCollider(2).rpm * 4f * Time.deltaTime, 0, 0);
		tyre[3].Rotate (GetCollider(3).rpm * 4f * Time.deltaTime, 0, 0);

		if(isTruck)
		{
			// All three trailer tyres follow wheel 0's rpm at a factor of 6.
			TrailerTyre[0].Rotate(GetCollider(0).rpm * 6f * Time.deltaTime, 0, 0);
			TrailerTyre[1].Rotate(GetCollider(0).rpm * 6f * Time.deltaTime, 0, 0);
			TrailerTyre[2].Rotate(GetCollider(0).rpm * 6f * Time.deltaTime, 0, 0);

		}

	}

	void OnCollisionEnter(Collision colided)
	{
	}

	void OnCollisionStay(Collision collisionInfo) {
	    foreach (ContactPoint contact in collisionInfo.contacts) {
	            // trailerName is the "TrailerName" PlayerPrefs value, which the vehicle selection
	            // screen sets to "Trailer" plus the chosen index.
	            if(contact.otherCollider.gameObject.name == trailerName || contact.otherCollider.gameObject.name == "Chassis" ){
					// caught latches so game over is sent once even though OnCollisionStay repeats
					// every physics step.
					if(caught == false)
					{
						caught = true;
                      // Both camera switch objects are turned off before the game over message is
                      // sent.
                      if(camSwitch0.activeSelf)
                      {
                         camSwitch0.SetActive(false);
                      }
                      if(camSwitch1.activeSelf)
                      {
                          camSwitch1.SetActive(false);
                      }
						GameObject.Find("Main Camera").SendMessage("GameOverMessage", 3);
					}
				}
	    }
	}	
}
