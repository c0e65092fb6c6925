using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty settings and a clean level scene 4, and builds what a scene would hold.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		Application.levelLoader = null;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.acceleration = Vector3.zero;
		Application.LoadLevel (4);
	}

	protected static T Add<T> (string name) where T : Component, new()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	protected static GameObject Hidden (string name)
	{
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}

	protected static Transform Child (GameObject parent, string name, Vector3 localPosition)
	{
		Transform child = new GameObject (name).transform;
		child.parent = parent.transform;
		child.localPosition = localPosition;
		return child;
	}

	protected static void AssertNear (Vector3 expected, Vector3 actual)
	{
		Assert.True (Vector3.Distance (expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
	}

	protected static Collision Contact (Collider self, Collider other)
	{
		return new Collision { contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
	}

	/// <summary>
	/// Main Camera with GameController, SmoothFollow and Timer, the timer's text and the hidden game-over panel.
	/// </summary>
	protected static GameController Level ()
	{
		Add<Text> ("TimerText");
		GameObject camera = new GameObject ("Main Camera");
		camera.AddComponent<Timer> ();
		camera.AddComponent<SmoothFollow> ();
		GameController game = camera.AddComponent<GameController> ();
		game.GameOverPanel = Hidden ("GameOverPanel");
		game.GameOverText = game.GameOverPanel.AddComponent<Text> ();
		return game;
	}

	/// <summary>
	/// Four wheels with WheelColliders off the centre line: 0 and 1 front, 2 and 3 rear.
	/// </summary>
	protected static Transform[] Wheels (GameObject car)
	{
		Transform[] wheels = new Transform[4];
		for (int i = 0; i < 4; i++) {
			wheels [i] = Child (car, "Wheel" + i, new Vector3 (i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f));
			wheels [i].gameObject.AddComponent<WheelCollider> ();
		}
		return wheels;
	}

	protected static Transform[] Objects (int count, bool active = true)
	{
		Transform[] objects = new Transform[count];
		for (int i = 0; i < count; i++) {
			objects [i] = new GameObject ("Object" + i).transform;
			objects [i].gameObject.SetActive (active);
		}
		return objects;
	}

	protected static Transform At (float x, float y, float z)
	{
		Transform point = new GameObject ("Point").transform;
		point.position = new Vector3 (x, y, z);
		return point;
	}

	/// <summary>
	/// A "Truck"-tagged truck at the origin with mass 2000, its CarController and a disabled Rotation.
	/// </summary>
	protected static CarController Truck (string name)
	{
		GameObject truck = new GameObject (name) { tag = "Truck" };
		truck.AddComponent<Rigidbody> ().mass = 2000;
		CarController car = truck.AddComponent<CarController> ();
		car.wheels = Wheels (truck);
		car.frdisks = Objects (2);
		car.tyre = Objects (4);
		car.ExtraRearWheels = new Transform[0];
		car.normalExhaustGas = new GameObject ("NormalExhaust");
		car.heavyExhaustGas = Hidden ("HeavyExhaust");
		car.GearRenderer = Add<UnityEngine.UI.Image> ("Gear");
		car.ForwardGear = new Sprite ();
		car.ReverseGear = new Sprite ();
		truck.AddComponent<Rotation> ().enabled = false;
		return car;
	}

	/// <summary>
	/// MAX at the given place, with CarGrab and its hidden controls, leave and sit buttons.
	/// </summary>
	protected static CarGrab MaxBeside (Vector3 position)
	{
		CarGrab grab = Add<CarGrab> ("Player");
		grab.Max = new GameObject ("MAX");
		grab.Max.transform.position = position;
		grab.controls = Hidden ("Controls");
		grab.joustick = new GameObject ("Joystick");
		grab.sitButton = Hidden ("SitButton");
		grab.leaveButton = Hidden ("LeaveButton");
		grab.camSwitch0 = new GameObject ("CamSwitch0");
		grab.camSwitch1 = new GameObject ("CamSwitch1");
		return grab;
	}

	/// <summary>
	/// A walker at the origin, facing +z, with speed 2.
	/// </summary>
	protected static CharactersScript Pedestrian (params Transform[] targets)
	{
		GameObject walker = new GameObject ("Walker");
		walker.AddComponent<CharacterController> ();
		walker.AddComponent<Animation> ();
		CharactersScript script = walker.AddComponent<CharactersScript> ();
		script.charcterTargets = Array.ConvertAll (targets, t => t.gameObject);
		typeof(CharactersScript).GetField ("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (script, 2f);
		return script;
	}

	/// <summary>
	/// Inputmanager driving a CarControllerV2 of mass 1000.
	/// </summary>
	protected static Inputmanager Controls ()
	{
		GameObject car = new GameObject ("Car");
		car.AddComponent<Rigidbody> ().mass = 1000;
		Inputmanager input = Add<Inputmanager> ("Input");
		input.car = car.AddComponent<CarControllerV2> ();
		input.car.wheels = Wheels (car);
		input.GearRenderer = Add<Image> ("Gear");
		input.ForwardGear = new Sprite ();
		input.ReverseGear = new Sprite ();
		return input;
	}

	protected static LevelSelectionScript LevelMenu (int levels)
	{
		LevelSelectionScript selection = Add<LevelSelectionScript> ("LevelSelection");
		selection.gameObject.AddComponent<AudioSource> ();
		selection.Levels = Objects (levels);
		selection.locks = Objects (levels, false);
		selection.Loading = Hidden ("Loading");
		selection.touch = new AudioClip ();
		return selection;
	}

	/// <summary>
	/// Three vehicles, the first one shown.
	/// </summary>
	protected static VehicleSelection Garage ()
	{
		VehicleSelection selection = Add<VehicleSelection> ("VehicleSelection");
		selection.gameObject.AddComponent<AudioSource> ();
		selection.Vehicles = Objects (3, false);
		selection.Vehicles [0].gameObject.SetActive (true);
		selection.Loading = Hidden ("Loading");
		selection.click = new AudioClip ();
		return selection;
	}

	/// <summary>
	/// A traffic truck of mass 2000 at the origin, facing its first waypoint (0, 0, 50), then (50, 0, 50).
	/// </summary>
	protected static TrafficCarController Traffic ()
	{
		GameObject car = new GameObject ("Traffic");
		car.AddComponent<Rigidbody> ().mass = 2000;
		TrafficCarController traffic = car.AddComponent<TrafficCarController> ();
		traffic.wheels = Wheels (car);
		traffic.tyre = Objects (4);
		traffic.TrailerTyre = Objects (3);
		traffic.enginePower = 30;
		traffic.AreaforChangePAth = 5;
		traffic.target = new[] { At (0, 0, 50), At (50, 0, 50) };
		traffic.camSwitch0 = new GameObject ("CamSwitch0");
		traffic.camSwitch1 = new GameObject ("CamSwitch1");
		return traffic;
	}
}
