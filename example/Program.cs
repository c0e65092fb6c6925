// Does the engine's part for one short play-through: builds the scenes the scripts sit in, steps frames
// and calls the handlers that a player's buttons would call, printing what the scripts computed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Handles to the scripts Build creates; each scene load replaces them, so Main reads one only
	/// after loading the scene that fills it.
	/// </summary>
	static VehicleSelection vehicles;
	static LevelSelectionScript levels;
	static GameController game;
	static CarController car;
	static CarGrab grab;
	static CameraSwitch camSwitch;
	/// <summary>
	/// The truck's collider tagged body, given as thisCollider when Main fakes a crash.
	/// </summary>
	static Collider body;

	static void Main ()
	{
		// LoadLevel clears every object and pending Invoke and then calls this with the scene
		// number, so each scene the scripts load is built here.
		Application.levelLoader = Build;
		// The main menu saves the scene that SelectButton goes on to: the level selection.
		PlayerPrefs.SetInt ("level", 3);
		// Scene 2 is the vehicle selection; the step after it runs the Start of its behaviours
		// before any button is pressed.
		Application.LoadLevel (2);
		Engine.Step (0.5f);
		// Shows the next vehicle, Truck1, and hides Truck0, so SelectButton saves Truck1 and
		// Trailer1.
		vehicles.Rightbutton ();
		Console.WriteLine ("Rightbutton: shown vehicle " + vehicles.Vehicles.First (v => v.gameObject.activeSelf).name);
		// Saves the names and loads the scene saved under level, 3, which Build turns into the
		// level selection held in levels.
		vehicles.SelectButton ();
		Console.WriteLine ("SelectButton saved TruckName " + PlayerPrefs.GetString ("TruckName") + ", TrailerName " + PlayerPrefs.GetString ("TrailerName"));
		Engine.Step (0.5f);
		// Level 0 loads scene 4, so the next step starts the GameController, which sets a
		// 120-second timer from TimerPerlevel[4 - 4], together with the CarGrab.
		levels.CheckLevelIslocked (0);
		Engine.Step (0.5f);
		Console.WriteLine ("MAX beside the truck: sit button shown " + grab.sitButton.activeSelf);
		// Sitting in enables the truck's Rotation, so the tilt below steers, and turns the camera
		// toward the trailer.
		grab.isNear ();
		Engine.Step (0.5f);
		Console.WriteLine ("isNear: controls " + grab.controls.activeSelf + ", camera follows " + Follow ());
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		// Behaviours are called in the order they were added, so CarController's Update runs
		// before Rotation's: the first frame only sets steer, and the second passes it to the
		// front wheels.
		Engine.Step (0.5f);
		Engine.Step (0.5f);
		Console.WriteLine ("Tilt 0.5: steer " + car.steer + ", front steer angle " + Wheel (0).steerAngle);
		car.raceDown ();
		// Four frames with the pedal held; only the rear wheels get torque, since the truck is not
		// four-wheel drive.
		for (int i = 0; i < 4; i++)
			Engine.Step (0.5f);
		Console.WriteLine ("raceDown: wheel torques " + string.Join (", ", car.wheels.Select (w => w.GetComponent<WheelCollider> ().motorTorque)) + ", engine pitch " + car.carIdle_audio.pitch.ToString ("F2"));
		car.breakDown ();
		Engine.Step (0.5f);
		Console.WriteLine ("breakDown: brake torque " + Wheel (0).brakeTorque + ", rear motor torque " + Wheel (3).motorTorque);
		// The brake is released before the gear changes, so the next frame shows the reverse
		// torque rather than the brake's zero.
		car.breakUp ();
		car.GearPressed ();
		Engine.Step (0.5f);
		Console.WriteLine ("GearPressed: gear " + car.GearRenderer.sprite.name + ", rear wheel torque " + Wheel (3).motorTorque);
		// Lifts the pedal so no torque runs while the cameras change and MAX gets out.
		car.raceUp ();
		camSwitch.cameraChange ();
		Console.WriteLine ("cameraChange: inner camera on " + camSwitch.innerCam.activeSelf);
		// Brings MAX out, hides the camera switch and sends the camera back to MAX at a smaller
		// distance and height.
		grab.leaveCar ();
		Engine.Step (0.5f);
		Console.WriteLine ("leaveCar: camera switch shown " + camSwitch.gameObject.activeSelf + ", camera follows " + Follow ());
		Console.WriteLine ("Countdown: " + GameObject.Find ("TimerText").GetComponent<Text> ().text);
		Collider wall = new GameObject ("Wall").AddComponent<Collider> ();
		// A contact between the body collider and an untagged collider counts as a crash;
		// SendMessage reaches every behaviour on the truck, enabled or not.
		car.SendMessage ("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { thisCollider = body, otherCollider = wall } } });
		Engine.Step (0.5f);
		Console.WriteLine ("Crash into an untagged wall: game over panel shown " + game.GameOverPanel.activeSelf + ": " + game.GameOverText.text);
	}

	/// <summary>
	/// Inactive from the start, like the UI and models the scripts show later; GameObject.Find
	/// cannot see such an object until it is shown.
	/// </summary>
	static GameObject Hidden (string name)
	{
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}

	/// <summary>
	/// The parent is set first because its setter keeps the world position by rewriting
	/// localPosition, so the offset given must be written after it.
	/// </summary>
	static Transform Part (GameObject parent, string name, Vector3 localPosition)
	{
		Transform part = new GameObject (name).transform;
		part.parent = parent.transform;
		part.localPosition = localPosition;
		return part;
	}

	/// <summary>
	/// Wheels 0 and 1 are the front pair and 2 and 3 the rear, as Build lays them out.
	/// </summary>
	static WheelCollider Wheel (int n)
	{
		return car.wheels [n].GetComponent<WheelCollider> ();
	}

	/// <summary>
	/// Describes what the camera's SmoothFollow is aimed at and how far back and up it stands.
	/// </summary>
	static string Follow ()
	{
		SmoothFollow follow = game.GetComponent<SmoothFollow> ();
		return follow.target.name + " at distance " + follow.distance + ", height " + follow.height;
	}

	/// <summary>
	/// Builds scene n as it would hold the scripts: 2 the vehicle selection, 3 the level selection, 4 the first level.
	/// </summary>
	static void Build (int scene)
	{
		Console.WriteLine ("Loaded scene " + scene);
		if (scene == 2) {
			vehicles = new GameObject ("VehicleSelection").AddComponent<VehicleSelection> ();
			// The selection plays its button sounds through an AudioSource on its own object;
			// after SelectButton it holds two one-shots.
			vehicles.gameObject.AddComponent<AudioSource> ();
			// Only Truck0 starts shown, so Rightbutton has a shown vehicle to move on from.
			vehicles.Vehicles = new[] { new GameObject ("Truck0").transform, Hidden ("Truck1").transform, Hidden ("Truck2").transform };
			vehicles.Loading = Hidden ("Loading");
		} else if (scene == 3) {
			levels = new GameObject ("LevelSelection").AddComponent<LevelSelectionScript> ();
			levels.gameObject.AddComponent<AudioSource> ();
			levels.Levels = new[] { new GameObject ("Level1").transform, new GameObject ("Level2").transform };
			levels.locks = new[] { Hidden ("Lock1").transform, Hidden ("Lock2").transform };
			levels.Loading = Hidden ("Loading");
		} else if (scene == 4) {
			// Named TimerText because GameObject.Find looks objects up by name.
			new GameObject ("TimerText").AddComponent<Text> ();
			GameObject camera = new GameObject ("Main Camera");
			// GameController.Start calls GetComponent<Timer> on its own object, so the Timer must
			// sit on the camera with it.
			camera.AddComponent<Timer> ();
			game = camera.AddComponent<GameController> ();
			game.GameOverPanel = Hidden ("GameOverPanel");
			game.GameOverText = game.GameOverPanel.AddComponent<Text> ();

			// The truck takes the name SelectButton saved and the Truck tag.
			GameObject truck = new GameObject (PlayerPrefs.GetString ("TruckName")) { tag = "Truck" };
			truck.AddComponent<Rigidbody> ().mass = 2000;
			car = truck.AddComponent<CarController> ();
			car.wheels = new Transform[4];
			car.tyre = new Transform[4];
			for (int i = 0; i < 4; i++) {
				// i % 2 picks the side (even at x -1, odd at x 1) and i < 2 the end (z 2 front, z
				// -2 rear): 0 is front left, 1 front right, 2 rear left, 3 rear right.
				car.wheels [i] = Part (truck, "Wheel" + i, new Vector3 (i % 2 == 0 ? -1 : 1, 0, i < 2 ? 2 : -2));
				car.wheels [i].gameObject.AddComponent<WheelCollider> ();
				car.tyre [i] = Part (car.wheels [i].gameObject, "Tyre" + i, Vector3.zero);
			}
			car.frdisks = new[] { Part (car.wheels [0].gameObject, "Disk0", Vector3.zero), Part (car.wheels [1].gameObject, "Disk1", Vector3.zero) };
			car.ExtraRearWheels = new Transform[0];
			car.normalExhaustGas = Part (truck, "NormalExhaust", new Vector3 (0, 2, 1)).gameObject;
			car.heavyExhaustGas = Part (truck, "HeavyExhaust", new Vector3 (0, 2, 1)).gameObject;
			car.heavyExhaustGas.SetActive (false);
			car.GearRenderer = new GameObject ("GearButton").AddComponent<Image> ();
			car.ForwardGear = new Sprite { name = "ForwardGear" };
			car.ReverseGear = new Sprite { name = "ReverseGear" };
			// Disabled so the tilt does not steer until MAX sits in.
			truck.AddComponent<Rotation> ().enabled = false;
			// Tagged body, and named as the truck's own collider in Main's crash contact.
			body = Part (truck, "Body", Vector3.zero).gameObject.AddComponent<Collider> ();
			body.tag = "body";
			// A child named after the saved trailer, 6 behind the truck; once MAX sits in, the
			// camera follows the object with that name.
			Part (truck, PlayerPrefs.GetString ("TrailerName"), new Vector3 (0, 0, -6));

			grab = new GameObject ("Player").AddComponent<CarGrab> ();
			grab.Max = new GameObject ("MAX");
			// Stands 1.5 to the right of the truck's origin.
			grab.Max.transform.position = new Vector3 (1.5f, 0, 0);
			grab.controls = Hidden ("Controls");
			grab.joustick = new GameObject ("Joystick");
			grab.sitButton = Hidden ("SitButton");
			grab.leaveButton = Hidden ("LeaveButton");
			camSwitch = new GameObject ("CamSwitch0").AddComponent<CameraSwitch> ();
			camSwitch.innerCam = Hidden ("InnerCam");
			// camSwitch0 is the CameraSwitch's own object, so leaveCar hiding it shows in
			// camSwitch.gameObject.activeSelf.
			grab.camSwitch0 = camSwitch.gameObject;
			grab.camSwitch1 = new GameObject ("CamSwitch1");
			SmoothFollow follow = camera.AddComponent<SmoothFollow> ();
			// The camera follows MAX until he sits in the truck.
			follow.SetTarget (grab.Max.transform);
		}
	}
}
