/*
 * Drives a wheeled vehicle from UI button events: raceDown/raceUp and breakDown/breakUp set pedal
 * flags, and GearPressed flips direction and its sprite. Each frame, Update turns these flags into
 * motor and brake torques on the WheelColliders found through wheels, where indices 0 and 1 are
 * steered and 2 and 3 are rear. It also raises the engine loop's pitch under throttle, swaps the
 * exhaust effects, and spins the tyre meshes from collider rpm.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour
{

	public Sprite ForwardGear;
	public Sprite ReverseGear;
	public Image GearRenderer;
	public Transform[] wheels;
	public Transform[] frdisks;
	public Transform[] tyre;
	public Transform[] TrailerTyre;
	public Transform[] ExtraRearWheels;
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_tgrailer;
	public float power;
	public float brake;
	public float steer;
	public bool isForwardGear;
	bool apply_gas;
	bool apply_brakes;
	public GameObject trailer;
	public bool isFourWheelDrive;
	public bool isTrailerAttached;
	public AudioClip sound_carIdle;
	public AudioSource carIdle_audio;
	
	public float enginePower = 30f;
	public float maxSteer = 30f;
	Sprite BreakPressed;
	Sprite RacePressed;
	Sprite GearChanged;
	
	Sprite BreakImage;
	Sprite RaceImage;
	Sprite GearImage;
	
	public float divider = 30f;
	double oldangle;

	public GameObject normalExhaustGas;
	public GameObject heavyExhaustGas;
	public float breakValue = 0.025f;
	bool touchDown;

	// Use this for initialization
	void Start ()
	{
		isForwardGear = true;
		apply_gas = false;
		apply_brakes = false;
		// Steering sensitivity comes from saved settings: the default of 17 gives a divider of 10,
		// and a saved 34 gives 5.
		divider = 170f / PlayerPrefs.GetInt ("steer", 17);
		
		isFourWheelDrive = PlayerPrefs.GetInt ("fourwheeldrive") == 1;
		sound_carIdle = Resources.Load<AudioClip> ("Sounds/carSound");
		// The engine source is created at runtime, so it exists only after Start, and Update and
		// stopAllSounds depend on it.
		carIdle_audio = gameObject.AddComponent<AudioSource> ();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 0.6f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (2f);
	}
	
	// Update is called once per frame
	void Update ()
	{

		///Setting up Center of mass
		rigidbody.centerOfMass = Center_of_Mass;
		if (isTrailerAttached) {
		
		}

		if (!apply_gas && !apply_brakes) 
		{
			power = 0;
			carIdle_audio.pitch=1f;
			heavyExhaustGas.SetActive(false);
			normalExhaustGas.SetActive(true);

		} 
		// Pitch rises by 0.02 per frame while the throttle is held and stops once it passes 1.7,
		// so from idle it tops out near 1.72 after about 35 frames.
		if (apply_gas && isForwardGear) 
		{
			if (carIdle_audio.pitch <= 1.7f) {
				carIdle_audio.pitch += 0.02f;
			}
			power = 0.6f; 
			heavyExhaustGas.SetActive(true);
			normalExhaustGas.SetActive(false);
		}


		if (apply_gas && !isForwardGear) 
		{
			power = -0.6f; 
			heavyExhaustGas.SetActive(true);
			normalExhaustGas.SetActive(false);
			if (carIdle_audio.pitch <= 1.7f) {
				carIdle_audio.pitch += 0.02f;
			}
		}
		//Apllying brakes
		if (apply_brakes) {
			// Brake torque scales with body mass: a 1500 kg rigidbody with the default 0.025 gives
			// 37.5.
			brake = rigidbody.mass * breakValue;
			
		} else {
			brake = 0;
			
		}
		// A throttle of 0.6 times the default enginePower of 30 gives 18 units of motor torque,
		// negative in reverse.
		power = power * enginePower;
		
			
		// Steer is written directly as the front colliders' angle in degrees and is copied onto
		// the front disk meshes below.
		GetCollider (0).steerAngle = steer;
		GetCollider (1).steerAngle = steer;
		// While braking, no wheel gets motor torque so braking is not fought by drive.
		if (brake > 0) {
			GetCollider (0).brakeTorque = brake;
			GetCollider (1).brakeTorque = brake;
			
			GetCollider (2).brakeTorque = brake;
			GetCollider (3).brakeTorque = brake;
			
			GetCollider (0).motorTorque = 0;
			GetCollider (1).motorTorque = 0;
			GetCollider (2).motorTorque = 0;
			GetCollider (3).motorTorque = 0;
		} else {
			
			
			GetCollider (0).brakeTorque = 0;
			GetCollider (1).brakeTorque = 0;
			
			GetCollider (2).brakeTorque = 0;
			GetCollider (3).brakeTorque = 0;
			
			
			// The rear colliders are always driven; the front ones only with four-wheel drive.
			GetCollider (2).motorTorque = power;
			GetCollider (3).motorTorque = power;
			if (isFourWheelDrive) {
				GetCollider (0).motorTorque = power;
				GetCollider (1).motorTorque = power;
				
			} else {
				GetCollider (0).motorTorque = 0;
				GetCollider (1).motorTorque = 0;
			}
			
			
				
		}
		
		//Rotating Chassis for as per wheel
		frdisks [0].localRotation = Quaternion.Euler (0, GetCollider (0).steerAngle, 0);
		frdisks [1].localRotation = Quaternion.Euler (0, GetCollider (1).steerAngle, 0);

		//Rotating WheelMeshes
		tyre [0].Rotate (GetCollider (0).rpm * 6 * Time.deltaTime, 0, 0);
		tyre [1].Rotate (GetCollider (1).rpm * 6 * Time.deltaTime, 0, 0);
		tyre [2].Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
		tyre [3].Rotate (GetCollider (3).rpm * 6 * Time.deltaTime, 0, 0);
		
		
		
		

		if (ExtraRearWheels.Length > 0) {
			foreach(Transform tyre in ExtraRearWheels){
				// Every extra rear mesh copies collider 1's rpm.
				tyre.Rotate(GetCollider(1).rpm * 6 * Time.deltaTime,0,0);
			}
			
		}
	}
	/// <summary>
	/// The component is looked up on each call, and wheels must hold at least four entries.
	/// </summary>
	WheelCollider GetCollider(int n) {
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	/// <summary>
	/// While the game isn't over, a contact between a collider tagged body and an untagged object
	/// sends GameOverMessage 3, once per contact list because the loop breaks.
	/// </summary>
	void OnCollisionStay(Collision collision) {
		if (GameController.IsGameOver == false) {
			for (int i = 0; i < collision.contacts.Length; i++) {
				ContactPoint contact = collision.contacts[i];
				
				if (contact.thisCollider.tag == "body" && contact.otherCollider.tag == "Untagged") {
					Debug.DrawRay(contact.point, contact.normal, Color.red);
					GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 3);
					break;
				}
			}
		}
	}
	
	public void raceDown ()
	{
		
		apply_gas = true;
	}
	
	public void raceUp ()
	{
		apply_gas = false;
	}
	
	public void breakDown ()
	{
		apply_brakes = true;
	}
	
	public void breakUp ()
	{
		apply_brakes = false;
	}
	
	public void GearPressed ()
	{
		if (isForwardGear) {
			GearRenderer.sprite = ReverseGear;
			isForwardGear = false;
			
		} else {
			GearRenderer.sprite = ForwardGear;
			isForwardGear = true;
			
		}
	}

	public void stopAllSounds ()
	{
		
		carIdle_audio.Stop ();
	}

}
