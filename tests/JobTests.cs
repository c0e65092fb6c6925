/*
 * Each test builds only the objects one game script needs, through the helpers of SceneTest, then
 * plays it forward with Engine.Step and calls the handlers a player's buttons or the engine's
 * messages would call. The assertions read what the script left behind: component fields,
 * PlayerPrefs, the static flags of GameController and the records the engine's media classes keep,
 * such as AudioSource.oneShots and Animation.plays. State carries over between frames of one test
 * through Time.time and static fields. Several tests check that a value changes only on a later
 * frame, so the number and length of the steps are part of what is tested.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test for each job of shared/jobs.md, started as the engine starts it.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void AnimationLoopReplaysTheDefaultAnimationEachFrame ()
	{
		// With no clip named, Play is called without a clip, so lastClip stays null; two frames
		// give two plays.
		GameObject flag = new GameObject ("Flag");
		Animation animation = flag.AddComponent<Animation> ();
		flag.AddComponent<AnimationLoop> ();
		Engine.Step (1);
		Engine.Step (1);
		Assert.Equal (2, animation.plays);
		Assert.Null (animation.lastClip);
	}

	[Fact]
	public void QuitClosesTheApplication ()
	{
		// In the stub, Quit only raises Application.isQuitting, which is what the assertion reads.
		Add<ApplicationManager> ("Manager").Quit ();
		Assert.True (Application.isQuitting);
	}

	[Fact]
	public void CameraChangeTurnsTheInnerCameraOnThenOff ()
	{
		Level ();
		CameraSwitch camSwitch = Add<CameraSwitch> ("CamSwitch");
		camSwitch.innerCam = Hidden ("InnerCam");
		// Set true beforehand so the assertion shows that the first frame resets it.
		CameraSwitch.isInnerCamActive = true;
		Engine.Step (1);
		Assert.False (CameraSwitch.isInnerCamActive);
		camSwitch.cameraChange ();
		Assert.True (camSwitch.innerCam.activeSelf);
		camSwitch.cameraChange ();
		Assert.False (camSwitch.innerCam.activeSelf);
	}

	[Fact]
	public void AmbulanceCrashPlaysTheCrashOnceAndEndsTheGame ()
	{
		GameController game = Level ();
		AudioSource audio = Add<AudioSource> ("Ambulance");
		audio.gameObject.AddComponent<CarCollision> ();
		// The collision counts as the ambulance's because of the collider's name and the stop tag
		// on the wall; the second contact adds no second HardCrash, which shows the crash plays
		// once.
		Collider body = Add<Collider> ("ambulancebody");
		Collider wall = Add<Collider> ("Wall");
		wall.tag = "stop";
		Engine.Step (1);
		audio.SendMessage ("OnCollisionEnter", Contact (body, wall));
		audio.SendMessage ("OnCollisionEnter", Contact (body, wall));
		Assert.Equal ("HardCrash", Assert.Single (audio.oneShots).name);
		Assert.True (GameController.IsGameOver);
		Assert.Equal ("You crashed!", game.GameOverText.text);
	}

	[Fact]
	public void PedalsGearAndSteerDriveTheFourWheels ()
	{
		Level ();
		CarController car = Truck ("Truck0");
		Engine.Step (1);
		// steer is set directly because the truck's Rotation is disabled; 12 reaches the front
		// wheels unchanged.
		car.steer = 12;
		car.raceDown ();
		Engine.Step (1);
		// A rear-wheel-drive truck gets 18 on wheels 2 and 3 only; with isFourWheelDrive set,
		// every wheel gets 18.
		Assert.Equal (new[] { 0f, 0f, 18f, 18f }, car.wheels.Select (w => w.GetComponent<WheelCollider> ().motorTorque));
		car.isFourWheelDrive = true;
		Engine.Step (1);
		Assert.All (car.wheels, w => Assert.Equal (18f, w.GetComponent<WheelCollider> ().motorTorque));
		Assert.Equal (12f, car.wheels [1].GetComponent<WheelCollider> ().steerAngle);
		// The engine pitch rises above its idle 1 while the pedal is held and returns to 1 once it
		// is lifted.
		Assert.Equal (1.04f, car.carIdle_audio.pitch, 4);
		Assert.True (car.heavyExhaustGas.activeSelf);
		car.breakDown ();
		Engine.Step (1);
		// Braking sets 50 on every wheel and takes all motor torque away.
		Assert.All (car.wheels, w => Assert.Equal (50f, w.GetComponent<WheelCollider> ().brakeTorque));
		Assert.All (car.wheels, w => Assert.Equal (0f, w.GetComponent<WheelCollider> ().motorTorque));
		car.breakUp ();
		car.GearPressed ();
		Engine.Step (1);
		Assert.Same (car.ReverseGear, car.GearRenderer.sprite);
		// Reverse gear negates the torque, 18 to -18, on the next frame.
		Assert.Equal (-18f, car.wheels [2].GetComponent<WheelCollider> ().motorTorque);
		car.raceUp ();
		Engine.Step (1);
		Assert.Equal (0f, car.wheels [2].GetComponent<WheelCollider> ().motorTorque);
		Assert.Equal (1f, car.carIdle_audio.pitch);
		Assert.True (car.normalExhaustGas.activeSelf);
	}

	[Fact]
	public void SittingInTheTruckHandsItTheControlsAndLeavingUndoesIt ()
	{
		// The trailer object is named as the saved TrailerName, which is how sitting in finds what
		// the camera should follow.
		PlayerPrefs.SetString ("TrailerName", "Trailer1");
		SmoothFollow follow = Level ().GetComponent<SmoothFollow> ();
		CarController truck = Truck ("Truck1");
		GameObject trailer = new GameObject ("Trailer1");
		CarGrab grab = MaxBeside (new Vector3 (1, 0, 0));
		Engine.Step (1);
		Assert.True (grab.sitButton.activeSelf);
		grab.isNear ();
		Assert.True (truck.GetComponent<Rotation> ().enabled);
		Assert.True (grab.controls.activeSelf && grab.leaveButton.activeSelf);
		Assert.False (grab.joustick.activeSelf || grab.sitButton.activeSelf || grab.Max.activeSelf);
		Assert.Same (trailer.transform, follow.target);
		Assert.Equal (new[] { 10f, 4f }, new[] { follow.distance, follow.height });
		// Sitting in parents MAX to the truck at local (1.3, 0.5, 0).
		Assert.Same (truck.transform, grab.Max.transform.parent);
		AssertNear (new Vector3 (1.3f, 0.5f, 0), grab.Max.transform.localPosition);
		// Shown first so the test proves that leaveCar hides it.
		grab.camSwitch1.SetActive (true);
		grab.leaveCar ();
		Assert.False (truck.GetComponent<Rotation> ().enabled);
		Assert.False (grab.camSwitch0.activeSelf || grab.camSwitch1.activeSelf || grab.controls.activeSelf);
		Assert.True (grab.Max.activeSelf && grab.sitButton.activeSelf && grab.joustick.activeSelf);
		Assert.Same (grab.Max.transform, follow.target);
		// Leaving unparents MAX, turns the camera back to him at distance 3.25 and height 0.75,
		// and leaves him facing +x.
		Assert.Equal (new[] { 3.25f, 0.75f }, new[] { follow.distance, follow.height });
		Assert.Null (grab.Max.transform.parent);
		AssertNear (new Vector3 (1, 0, 0), grab.Max.transform.forward);
	}

	[Fact]
	public void SlidersSetOneChannelOfTheMaterialColour ()
	{
		Renderer renderer = Add<Renderer> ("Cube");
		ChangeColor change = renderer.gameObject.AddComponent<ChangeColor> ();
		// The material starts white, (1, 1, 1, 1), so only channel 1, green, changes.
		change.SetGreen (0.25f);
		Assert.Equal (new Color (1, 0.25f, 1, 1), renderer.material.color);
	}

	[Fact]
	public void PedestrianWalksTowardItsTargetAndEndsTheGameWhenHit ()
	{
		Level ();
		CharactersScript walker = Pedestrian (At (0, 0, 10), At (10, 0, 10));
		PlayerPrefs.SetString ("TrailerName", "Trailer0");
		Collider trailer = Add<Collider> ("Trailer0");
		// One 1-second frame brings the walker to (0, 0, 2) playing walk; a contact with the
		// collider named as the saved trailer then ends the game.
		Engine.Step (1);
		AssertNear (new Vector3 (0, 0, 2), walker.transform.position);
		Assert.Equal ("walk", walker.animation.lastClip);
		walker.SendMessage ("OnCollisionStay", Contact (walker.GetComponent<Collider> (), trailer));
		Assert.True (GameController.IsGameOver);
	}

	[Fact]
	public void WhatDrownsSinksAndTheGameEndsTwoSecondsLater ()
	{
		GameController game = Level ();
		Drowned water = Add<Drowned> ("Water");
		water.transform.localPosition = new Vector3 (5, -1, 5);
		Collider truck = Add<Collider> ("Truck0");
		Engine.Step (1);
		// The truck sinks from 0 to -9 at once and the camera stops following; the game ends only
		// through an Invoke due two seconds later, so it is still running after one frame and over
		// after the second.
		water.SendMessage ("OnTriggerEnter", truck);
		AssertNear (new Vector3 (5, -9, 5), truck.transform.localPosition);
		Assert.False (game.GetComponent<SmoothFollow> ().enabled);
		Engine.Step (1);
		Assert.False (GameController.IsGameOver);
		Engine.Step (1);
		Assert.True (GameController.IsGameOver);
	}

	[Fact]
	public void AlternativeControlsDriveTheSecondController ()
	{
		// The 30s come from CarControllerV2: full motor input times enginePower 30, and full steer
		// input times maxSteer 30.
		Inputmanager input = Controls ();
		input.RacePressed ();
		input.HandBrakePressed ();
		input.RightPressed ();
		Engine.Step (1);
		Transform[] wheels = input.car.wheels;
		Assert.All (wheels, w => Assert.Equal (30f, w.GetComponent<WheelCollider> ().motorTorque));
		// Only the rear wheels brake: mass times breakValue 0.025 gives 25, which a mass of 1000
		// yields.
		Assert.Equal (25f, wheels [3].GetComponent<WheelCollider> ().brakeTorque);
		Assert.Equal (30f, wheels [0].GetComponent<WheelCollider> ().steerAngle);
		input.GearPressed ();
		input.RacePressed ();
		input.HandBrakeUp ();
		input.RightUp ();
		Engine.Step (1);
		Assert.Same (input.ReverseGear, input.GearRenderer.sprite);
		// Reverse with the pedal down gives -30; releasing the handbrake and steering sets both
		// back to 0 on the same frame.
		Assert.Equal (-30f, wheels [1].GetComponent<WheelCollider> ().motorTorque);
		Assert.Equal (0f, wheels [2].GetComponent<WheelCollider> ().brakeTorque);
		Assert.Equal (0f, wheels [1].GetComponent<WheelCollider> ().steerAngle);
		input.RaceUp ();
		Engine.Step (1);
		Assert.Equal (0f, wheels [0].GetComponent<WheelCollider> ().motorTorque);
	}

	[Fact]
	public void AnUnlockedLevelLoadsItsScene ()
	{
		int loaded = -1;
		LevelSelectionScript selection = LevelMenu (3);
		Engine.Step (1);
		// Replaced after the first frame so the load is recorded instead of building a scene;
		// level 0 loads scene 4.
		Application.levelLoader = n => loaded = n;
		selection.CheckLevelIslocked (0);
		Assert.True (selection.Loading.activeSelf);
		Assert.Equal (4, loaded);
	}

	[Fact]
	public void TimerCountsDownAndEndsTheLevelWhenTimeIsUp ()
	{
		GameController game = Level ();
		Engine.Step (1);
		Engine.Step (1);
		Engine.Step (1);
		// Three 1-second frames leave 119 on the text and 1 saved second; 117 more seconds stop
		// just short, and the next second ends the level with reason 2 and 120 saved.
		Assert.Equal ("119", GameObject.Find ("TimerText").GetComponent<Text> ().text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Seconds"));
		Engine.Step (117);
		Assert.False (GameController.IsGameOver);
		Engine.Step (1);
		Assert.Equal ("Time is up!", game.GameOverText.text);
		Assert.Equal (120, PlayerPrefs.GetInt ("Seconds"));
	}

	[Fact]
	public void TrafficStopsForAStopObstacleAndGoesOnOnceClear ()
	{
		TrafficCarController traffic = Traffic ();
		WheelCollider front = traffic.wheels [0].GetComponent<WheelCollider> ();
		Engine.Step (1);
		Assert.Equal (18f, front.motorTorque);
		Collider obstacle = Add<Collider> ("Barrier");
		obstacle.tag = "stop";
		obstacle.transform.position = new Vector3 (0, 0, 10);
		Engine.Step (1);
		// A stop-tagged collider 10 ahead makes the car cut torque and brake with 1000.
		Assert.Equal (new[] { 0f, 1000f }, new[] { front.motorTorque, front.brakeTorque });
		// Raycast skips inactive objects, so hiding the barrier clears the way; the car drives on
		// two frames later.
		obstacle.gameObject.SetActive (false);
		Engine.Step (1);
		Engine.Step (1);
		Assert.Equal (new[] { 18f, 0f }, new[] { front.motorTorque, front.brakeTorque });
	}

	[Fact]
	public void UtilsMapsTheLayoutOntoTheScreenAndTellsTheBackKey ()
	{
		Screen.width = 1600;
		Screen.height = 960;
		// The screen is twice the 800 by 480 default, so each layout value doubles: 400 to 800,
		// 240 to 480, 100 to 200, 60 to 120.
		Assert.Equal (new[] { 800f, 480f, 200f, 120f }, new[] { Utils.getX (400), Utils.getY (240), Utils.percX (100), Utils.percY (60) });
		Input.Press (KeyCode.Escape);
		Assert.True (new Utils ().isBackKeyPressed ());
		// Input.pressed is emptied at the end of every frame, so the key counts only until this
		// step.
		Engine.Step (1);
		Assert.False (new Utils ().isBackKeyPressed ());
	}

	[Fact]
	public void SelectingTheSecondVehicleSavesItsNamesAndLoadsTheSavedLevel ()
	{
		int loaded = -1;
		PlayerPrefs.SetInt ("level", 3);
		VehicleSelection selection = Garage ();
		Engine.Step (1);
		selection.Rightbutton ();
		Assert.True (selection.Vehicles [1].gameObject.activeSelf);
		Assert.False (selection.Vehicles [0].gameObject.activeSelf);
		Application.levelLoader = n => loaded = n;
		selection.SelectButton ();
		Assert.Equal ("Truck1 Trailer1", PlayerPrefs.GetString ("TruckName") + " " + PlayerPrefs.GetString ("TrailerName"));
		Assert.True (selection.Loading.activeSelf);
		Assert.Equal (3, loaded);
		// One button sound for Rightbutton and one for SelectButton.
		Assert.Equal (2, selection.GetComponent<AudioSource> ().oneShots.Count);
	}

	[Fact]
	public void WaterScrollsItsTextureWithTime ()
	{
		Renderer water = Add<Renderer> ("River");
		water.gameObject.AddComponent<WaterEffects> ().speed = 0.5f;
		Engine.Step (1);
		Vector2 offset = water.material.GetTextureOffset ("_MainTex");
		// Time.time keeps growing across all frames run so far, so the expected offset is read
		// from it rather than fixed.
		Assert.Equal (new[] { 0f, Time.time * 0.5f }, new[] { offset.x, offset.y });
	}

	[Fact]
	public void GameOverShowsTheFirstReasonOnly ()
	{
		GameController game = Level ();
		Engine.Step (1);
		Assert.False (game.GameOverPanel.activeSelf);
		// Reason 3 comes first and wins; the later 2 is ignored because IsGameOver is already set.
		game.SendMessage ("GameOverMessage", 3);
		game.SendMessage ("GameOverMessage", 2);
		Assert.True (game.GameOverPanel.activeSelf);
		Assert.Equal ("You crashed!", game.GameOverText.text);
	}

	[Fact]
	public void PauseStopsTheTimerAndResumeGoesOn ()
	{
		GameController game = Level ();
		Timer timer = game.GetComponent<Timer> ();
		Engine.Step (1);
		Engine.Step (1);
		game.PauseButton ();
		Assert.True (GameController.IsGamePaused);
		Engine.Step (10);
		// The 10 paused seconds are not counted, so elapsed stays 1 and goes on to 1.5 half a
		// second after resuming.
		Assert.Equal (1, timer.GetElapsedTime ());
		game.ResumeButton ();
		Assert.False (GameController.IsGamePaused);
		Engine.Step (0.5f);
		Assert.Equal (1.5f, timer.GetElapsedSeconds ());
	}

	[Fact]
	public void CameraFollowsBehindAndAboveItsTarget ()
	{
		SmoothFollow follow = Level ().GetComponent<SmoothFollow> ();
		Transform target = new GameObject ("Target").transform;
		target.position = new Vector3 (2, 0, 0);
		// Turned 90 degrees about y, the target faces +x, so the camera stands at (2, 0, 0) - 3 *
		// (1, 0, 0) + (0, 4, 0) = (-1, 4, 0) and looks along (3, -4, 0) / 5 = (0.6, -0.8, 0).
		target.localRotation = Quaternion.Euler (0, 90, 0);
		follow.SetTarget (target);
		follow.distance = 3;
		follow.height = 4;
		Engine.Step (1);
		AssertNear (new Vector3 (-1, 4, 0), follow.transform.position);
		AssertNear (new Vector3 (0.6f, -0.8f, 0), follow.transform.forward);
	}

	[Fact]
	public void TiltSteersTheTruckWhileRotationIsEnabled ()
	{
		CarController car = Truck ("Truck0");
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		Engine.Step (1);
		// Steer stays 0 while Rotation is disabled; once it is enabled, a 0.5 tilt gives half of
		// full lock, 15, and the wheel angle is checked one frame later.
		Assert.Equal (0f, car.steer);
		car.GetComponent<Rotation> ().enabled = true;
		Engine.Step (1);
		Assert.Equal (15f, car.steer);
		Engine.Step (1);
		Assert.Equal (15f, car.wheels [0].GetComponent<WheelCollider> ().steerAngle);
	}
}
