/*
 * Lets the character Max get into and out of a Truck-tagged vehicle. Update shows the sit button
 * while Max is within 2 units of a truck and remembers that truck. isNear then hides Max, parents
 * him to it, enables its Rotation component, swaps the on-screen controls and aims the follow
 * camera at the trailer. leaveCar reverses these steps and clears the remembered truck.
 */
using UnityEngine;

public class CarGrab : MonoBehaviour
{
	public GameObject[] cars;
	float dist;
	public GameObject Max;
	GameObject car;
		
	public GameObject controls;
	public GameObject joustick;
	bool startDrive;
	bool sitting;
	public GameObject sitButton;
	public GameObject leaveButton;
	string TrailerName;
	GameObject trailer;
	public GameObject camSwitch0;
	public GameObject camSwitch1;

	// Use this for initialization
	void Start ()
	{
		TrailerName = PlayerPrefs.GetString ("TrailerName");

		// Trucks and the trailer named in preferences are looked up once here, so objects spawned
		// later are not seen.
		cars = GameObject.FindGameObjectsWithTag ("Truck");
		trailer = GameObject.Find (TrailerName);
		startDrive = false;
		sitting = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Max.activeSelf && !GameController.IsGamePaused && !GameController.IsGameOver) {
			foreach (GameObject obj in cars) {
		
				dist = Vector3.Distance (Max.transform.position, obj.transform.position);
		
				// Net effect each frame: the button ends up visible exactly when some truck is
				// within 2 units, and car holds the first such truck in array order.
				if (dist < 2 && !sitting) {
					car = obj;
					sitButton.SetActive (true);
					break;
		
				} else {
					sitButton.SetActive (false);
				}
		
			}
		}
	}

	public void isNear ()
	{
		startDrive = true;
		if (car != null && !GameController.IsGamePaused && !GameController.IsGameOver) {
			
			car.rigidbody.velocity = new Vector3 (0, 0, 0);
			car.GetComponent<Rotation> ().enabled = true;
			controls.SetActive (true);
			joustick.SetActive (false);
			sitButton.SetActive (false);
			leaveButton.SetActive (true);
			GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().distance = 10.0f;
			GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().height = 4.0f;
			GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().SetTarget (trailer.transform);

			Max.SetActive (false);
			sitting = true;
			Max.transform.parent = car.transform;

			// The offset is set after parenting, so it is in the truck's local space and moves
			// with the truck.
			Max.transform.localPosition = new Vector3 (1.3f, 0.5f, 0);
		
		}
	}

	public void setFalse ()
	{
		startDrive = false;
	}

	public void leaveCar ()
	{
		if (sitting && !GameController.IsGamePaused && !GameController.IsGameOver) {
			
			
			car.rigidbody.velocity = Vector3.zero;
			car.GetComponent<Rotation> ().enabled = false;
			if (camSwitch0.activeSelf) {
				
				camSwitch0.SetActive (false);
			}

			if (camSwitch1.activeSelf) {
				
				camSwitch1.SetActive (false);
			}
			controls.SetActive (false);
		
			joustick.SetActive (true);
			sitButton.SetActive (true);
			leaveButton.SetActive (false);
			// Restores the close on-foot camera, compared with 10 and 4 while driving.
			GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().distance = 3.25f;
			GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().height = 0.75f;
			GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().SetTarget (Max.transform);
			Max.SetActive (true);
			sitting = false;
			Max.transform.parent = null;
			Max.transform.localRotation = Quaternion.Euler (0, 90, 0);
			car = null;
		}

	}
}
