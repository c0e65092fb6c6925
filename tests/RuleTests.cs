/*
 * Checks the game's rule scripts one behaviour per test, inside scenes that the SceneTest helpers
 * build from bare GameObjects. Each test sets positions, tags, settings or input, advances the
 * engine with Engine.Step, then calls handlers directly or sends collision messages built by
 * Contact, and asserts on the visible state that results. Tests run one at a time and each starts
 * from a fresh level 4 scene, so static state such as GameController.IsGameOver and PlayerPrefs
 * does not carry over between them.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void SitButtonAndCameraDoNothingWhenFarPausedOrOver ()
	{
		GameController game = Level ();
		Truck ("Truck0");
		// The player starts 5 units from the truck at the origin, too far to be offered the sit
		// button. Moving it to 1 unit makes it near, so only the pause and game-over states keep
		// the controls hidden after that.
		CarGrab grab = MaxBeside (new Vector3 (5, 0, 0));
		CameraSwitch camSwitch = Add<CameraSwitch> ("CamSwitch");
		camSwitch.innerCam = Hidden ("InnerCam");
		Engine.Step (1);
		grab.isNear ();
		Assert.False (grab.sitButton.activeSelf || grab.controls.activeSelf);
		grab.Max.transform.position = new Vector3 (1, 0, 0);
		Engine.Step (1);
		game.PauseButton ();
		grab.isNear ();
		camSwitch.cameraChange ();
		Assert.False (grab.controls.activeSelf || camSwitch.innerCam.activeSelf);
		game.ResumeButton ();
		// Resuming first shows that the game-over state on its own, not a leftover pause, is what
		// blocks the controls and the camera switch.
		game.GameOverMessage (3);
		grab.isNear ();
		camSwitch.cameraChange ();
		Assert.False (grab.controls.activeSelf || camSwitch.innerCam.activeSelf);
	}

	[Fact]
	public void AmbulanceEndsTheGameOnlyWithItsBodyAgainstStopOrTerrain ()
	{
		Level ();
		AudioSource audio = Add<AudioSource> ("Ambulance");
		audio.gameObject.AddComponent<CarCollision> ();
		Collider body = Add<Collider> ("ambulancebody"), wheel = Add<Collider> ("wheel");
		Collider wall = Add<Collider> ("Wall"), ground = Add<Collider> ("Ground");
		ground.tag = "terrain";
		Engine.Step (1);
		// The wall is untagged, so hitting it with the body must not end the game; only the body
		// touching the "terrain"-tagged ground does.
		audio.SendMessage ("OnCollisionEnter", Contact (body, wall));
		audio.SendMessage ("OnCollisionStay", Contact (wheel, ground));
		Assert.False (GameController.IsGameOver);
		audio.SendMessage ("OnCollisionStay", Contact (body, ground));
		Assert.True (GameController.IsGameOver);
	}

	[Fact]
	public void TruckBodyEndsTheGameOnlyAgainstAnUntaggedCollider ()
	{
		Level ();
		CarController car = Truck ("Truck0");
		Collider body = Add<Collider> ("Body"), wall = Add<Collider> ("Wall");
		body.tag = "body";
		wall.tag = "stop";
		Engine.Step (1);
		// A "stop"-tagged wall is ignored, and the same contact ends the game once the wall's tag
		// is "Untagged".
		car.SendMessage ("OnCollisionStay", Contact (body, wall));
		Assert.False (GameController.IsGameOver);
		wall.tag = "Untagged";
		car.SendMessage ("OnCollisionStay", Contact (body, wall));
		Assert.True (GameController.IsGameOver);
	}

	[Fact]
	public void TruckIdlesTwoSecondsAfterLoadAndTurnsItsWheelMeshesByRpm ()
	{
		CarController car = Truck ("Truck0");
		car.ExtraRearWheels = Objects (1);
		car.wheels [1].GetComponent<WheelCollider> ().rpm = 10;
		Engine.Step (1);
		// A wheel turning at 10 rpm for one second turns 10 × 360 / 60 = 60°, which moves its up
		// vector to (0, cos 60°, sin 60°). The wheel at index 0 has no rpm, so its up vector stays
		// put.
		AssertNear (new Vector3 (0, 0.5f, 0.866f), car.tyre [1].up);
		AssertNear (new Vector3 (0, 0.5f, 0.866f), car.ExtraRearWheels [0].up);
		AssertNear (Vector3.up, car.tyre [0].up);
		Assert.Equal ("carSound", car.carIdle_audio.clip.name);
		Assert.False (car.carIdle_audio.isPlaying);
		// Two more seconds, three in all, pass the two-second delay before the idle sound starts.
		Engine.Step (2);
		Assert.True (car.carIdle_audio.isPlaying);
		car.stopAllSounds ();
		Assert.False (car.carIdle_audio.isPlaying);
	}

	[Fact]
	public void SteerSettingAndLockBoundTheTilt ()
	{
		PlayerPrefs.SetInt ("steer", 34);
		CarController car = Truck ("Truck0");
		car.GetComponent<Rotation> ().enabled = true;
		Input.acceleration = new Vector3 (0.4f, 0, 0);
		Engine.Step (1);
		// With steer setting 34, a tilt of 0.4 is expected to give 24, while a full tilt of -1 is
		// held at -30.
		Assert.Equal (24f, car.steer, 4);
		Input.acceleration = new Vector3 (-1, 0, 0);
		Engine.Step (1);
		Assert.Equal (-30f, car.steer);
	}

	[Fact]
	public void PedestrianTakesTheNextTargetAndWrapsToTheFirst ()
	{
		CharactersScript walker = Pedestrian (At (0, 0, 1), At (10, 0, 0));
		// The walker starts 1 unit from the first target, and after one step it faces the second
		// target, (10, 0, 0).
		Engine.Step (1);
		AssertNear (new Vector3 (1, 0, 0), walker.transform.forward);
		walker.transform.position = new Vector3 (9, 0, 0);
		// At (9, 0, 0), 1 unit from the last target, it wraps back to the first target, so it
		// faces along (-9, 0, 1) normalised.
		Engine.Step (1);
		Vector3 back = new Vector3 (-9, 0, 1);
		AssertNear (back / back.magnitude, walker.transform.forward);
	}

	[Fact]
	public void TrafficTakesTheNextWaypointWrapsAndTurnsTrailerTyres ()
	{
		TrafficCarController traffic = Traffic ();
		traffic.isTruck = true;
		traffic.wheels [0].GetComponent<WheelCollider> ().rpm = 10;
		// The car is 3 units from the first waypoint, (0, 0, 50), which is inside
		// AreaforChangePAth of 5. At (48, 0, 50) it is 2 units from the last waypoint, so the
		// waypoint wraps back to 0.
		traffic.transform.position = new Vector3 (0, 0, 47);
		Engine.Step (1);
		Assert.Equal (1, traffic.waypoint);
		AssertNear (new Vector3 (0, 0.5f, 0.866f), traffic.TrailerTyre [2].up);
		traffic.transform.position = new Vector3 (48, 0, 50);
		Engine.Step (1);
		Assert.Equal (0, traffic.waypoint);
	}

	[Fact]
	public void TrafficSideSensorSeesStopsOnlyWithinItsShortRange ()
	{
		TrafficCarController traffic = Traffic ();
		traffic.RightAngle = 90;
		Collider obstacle = Add<Collider> ("Barrier");
		obstacle.tag = "stop";
		// With the side sensor turned 90° towards +x, the barrier is not seen at 8 units and the
		// wheel keeps its drive torque of 18. At 4 units it is seen, and the wheel brakes with
		// 1000.
		obstacle.transform.position = new Vector3 (8, 0, 0);
		Engine.Step (1);
		Assert.Equal (18f, traffic.wheels [1].GetComponent<WheelCollider> ().motorTorque);
		obstacle.transform.position = new Vector3 (4, 0, 0);
		Engine.Step (1);
		Assert.Equal (1000f, traffic.wheels [1].GetComponent<WheelCollider> ().brakeTorque);
	}

	[Fact]
	public void TrafficEndsTheGameOnceWhenItTouchesTheTrailerOrChassis ()
	{
		Level ();
		TrafficCarController traffic = Traffic ();
		Collider self = traffic.wheels [0].GetComponent<Collider> (), lamp = Add<Collider> ("Lamp");
		Engine.Step (1);
		// A collider named "Lamp" does not end the game, but one named "Chassis" does, and it also
		// hides both camera switches.
		traffic.SendMessage ("OnCollisionStay", Contact (self, lamp));
		Assert.False (GameController.IsGameOver);
		traffic.SendMessage ("OnCollisionStay", Contact (self, Add<Collider> ("Chassis")));
		Assert.False (traffic.camSwitch0.activeSelf || traffic.camSwitch1.activeSelf);
		Assert.True (GameController.IsGameOver);
	}

	[Fact]
	public void LockedLevelsOnlyPlayTheTouchSound ()
	{
		int loaded = -1;
		PlayerPrefs.SetInt ("levels", 2);
		LevelSelectionScript selection = LevelMenu (4);
		Engine.Step (1);
		Application.levelLoader = n => loaded = n;
		// With "levels" set to 2, the locks are shown only on levels at index 2 and up.
		Assert.Equal (new[] { false, false, true, true }, System.Array.ConvertAll (selection.locks, l => l.gameObject.activeSelf));
		// Level index 2 is locked, so this call loads nothing and plays just one touch sound. The
		// next two calls each load a scene, and selectLevel adds two more sounds.
		selection.CheckLevelIslocked (2);
		Assert.Equal (-1, loaded);
		Assert.Single (selection.audio.oneShots);
		selection.selectLevel ();
		Assert.Equal (4, loaded);
		Assert.Equal (3, selection.audio.oneShots.Count);
		selection.backButton ();
		Assert.Equal (0, loaded);
	}

	[Fact]
	public void VehicleSelectionWrapsBothWaysAndBackLoadsThePreviousScene ()
	{
		VehicleSelection selection = Garage ();
		Engine.Step (1);
		// Going left from the first vehicle wraps to the last one, and going right from the last
		// wraps back to the first.
		selection.Leftbutton ();
		Assert.True (selection.Vehicles [2].gameObject.activeSelf);
		selection.Rightbutton ();
		Assert.True (selection.Vehicles [0].gameObject.activeSelf);
		Assert.False (selection.Vehicles [2].gameObject.activeSelf);
		selection.BackButton ();
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void OnlyAndroidAsksForAdsAndSteersByTilt ()
	{
		int asked = AdsTest.interstitialsAsked;
		Inputmanager input = Controls ();
		Input.acceleration = new Vector3 (1, 0, 0);
		LevelMenu (1);
		Garage ();
		Engine.Step (0.25f);
		Assert.Equal (0f, input.car.steerInput);
		Assert.Equal (asked, AdsTest.interstitialsAsked);
		// Reloading scene 4 clears the first half's objects before the Android run is built.
		Application.LoadLevel (4);
		Application.platform = RuntimePlatform.Android;
		input = Controls ();
		LevelMenu (1);
		Garage ();
		Engine.Step (0.25f);
		Assert.Equal (0.75f, input.car.steerInput);
		// On Android, building the level menu and the garage again raises the count of
		// interstitials asked for by two, and tilt now drives the steering input.
		Assert.Equal (asked + 2, AdsTest.interstitialsAsked);
	}

	[Fact]
	public void TimerRestartsWhenMovedPastNowOrBelowZero ()
	{
		Timer timer = Level ().GetComponent<Timer> ();
		Engine.Step (0);
		// The first step sets the start time, and the second puts elapsed time at 5.5 seconds,
		// which GetElapsedTime reports as the whole number 5.
		Engine.Step (5.5f);
		Assert.Equal (5, timer.GetElapsedTime ());
		timer.Increment (2);
		Assert.Equal (3.5f, timer.GetElapsedSeconds ());
		// Adding 4 more would push the start past now, and subtracting 10 would push the elapsed
		// time below zero; either way the timer restarts at 0.
		timer.Increment (4);
		Assert.Equal (0f, timer.GetElapsedSeconds ());
		timer.Decrement (1);
		Assert.Equal (1f, timer.GetElapsedSeconds ());
		timer.Decrement (10);
		Assert.Equal (0f, timer.GetElapsedSeconds ());
	}

	[Fact]
	public void ColourFallsBackToTheLightAndAClickIsOpaque ()
	{
		Light light = Add<Light> ("Lamp");
		ChangeColor change = light.gameObject.AddComponent<ChangeColor> ();
		// Each setter changes only its own channel, so green and alpha keep the light's value of
		// 1. A click then picks a different colour, but alpha stays at 1.
		change.SetBlue (0.5f);
		change.SetRed (0.25f);
		Assert.Equal (new Color (0.25f, 1, 0.5f, 1), light.color);
		change.OnPointerClick (new UnityEngine.EventSystems.PointerEventData ());
		Assert.Equal (1f, light.color.a);
		Assert.NotEqual (new Color (0.25f, 1, 0.5f, 1), light.color);
	}
}
