/*
 * Plays Stage1 after reaching it through the menu with Play.Level, and checks driving, the road
 * and traffic kept around the bike, scoring, fuel, the timer, level completion, crashes, pause and
 * revive. MenuScript.menu is the stage's UI and PlayerMovement.pvm the bike. Both are read on each
 * use, because every load and every Play.Start replaces them. The stub's Time.deltaTime is a fixed
 * 0.02 s a step, which is what lets the asserts below expect exact speeds, positions and fuel
 * levels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Stage1, started from the menu as a player starts it.
public class StageTests
{
	static MenuScript Menu { get { return MenuScript.menu; } }

	static float Fuel { get { return PlayerMovement.pvm.slider.value; } }

	static List<GameObject> Cars { get { return PlayerMovement.pvm.hrlbody.GetComponent<TrafficGenerator> ().objects; } }

	/// <summary>
	/// True only when the object and every parent are active.
	/// </summary>
	static bool Open (Component c)
	{
		return c.gameObject.activeInHierarchy;
	}

	// The chosen car, the mission panel holding the game, the level's time, the environment.
	[Fact]
	public void RunStartsOnTheMissionPanel ()
	{
		// Car 1 is owned and selected, then time mode, environment 3 and level 10 are chosen.
		Play.Start (("carss1", 1));
		StartGame.sg.butons_strng ("next");
		StartGame.sg.butons_strng ("select");
		StartGame.sg.ModeTime ();
		Engine.Frame ();
		StartGame.sg.PatchSelection (3);
		StartGame.sg.LevelSelection (10);
		Engine.Run (3.6f);
		PlayerMovement pm = PlayerMovement.pvm;
		GroundController ground = pm.GetComponent<GroundController> ();
		Assert.True (pm.cars [1].activeSelf && !pm.cars [0].activeSelf);
		// Level 10 sets a 10 KM target and 180 s, and environment 3 is snow down to the terrain's
		// first texture.
		Assert.Equal ("10 KM", pm.MissionDist.text);
		Assert.Equal (180, pm.TimeCal);
		Assert.True (ground.Snow.activeSelf && !ground.Desert.activeSelf);
		Assert.Equal ("Snow1", ground.terrain.terrainData.splatPrototypes [0].texture.name);
		// Until the mission panel is dismissed, the clock holds at 180 and the traffic parent
		// hrlbody stays off.
		Engine.Run (1);
		Assert.Equal (180, pm.TimeCal);
		Assert.False (pm.hrlbody.activeSelf);

		// Dismissing the panel starts the run, and after 1 s the clock is near 179.
		Menu.buttons ("missionstatus");
		Engine.Run (1);
		Assert.False (pm.Missionstatus.activeSelf);
		Assert.True (pm.hrlbody.activeSelf);
		Assert.InRange (pm.TimeCal, 178.9f, 179.1f);

		// Traffic mode skips the mission panel and starts the traffic at once.
		pm = Play.Level ("traffic");
		Assert.True (pm.hrlbody.activeSelf);
		Assert.False (pm.Missionstatus.activeSelf);
	}

	// Speed, steering, lean, camera, light and horn.
	[Fact]
	public void DrivingChangesSpeedAndSteers ()
	{
		PlayerMovement pm = Play.Level ("traffic");
		Rigidbody body = pm.GetComponent<Rigidbody> ();
		pm.Accelerate ();
		Engine.Run (2);
		// The speed text is sqrMagnitude / 20 with no decimals. At 14 this is 196 / 20 = 9.8,
		// shown as "10".
		Assert.Equal (14, body.velocity.z, 3);
		Assert.Equal ((body.velocity.sqrMagnitude / 20f).ToString ("F0"), pm.Speed.text);
		// 1 s of braking leaves 0.3, and one frame of normal acceleration raises it to 4.
		pm.NormalAcceleration ();
		pm.brake ();
		Engine.Run (1);
		Assert.Equal (0.3f, body.velocity.z, 3);
		pm.NormalAcceleration ();
		Engine.Frame ();
		Assert.Equal (4, body.velocity.z, 3);

		// One frame at tilt 0.5 gives a sideways speed of 1, a wheel steer of 40 and a body lean
		// of -30 degrees.
		Play.Tilt (0.5f);
		Engine.Frame ();
		Play.Tilt (0);
		Assert.Equal (1, body.velocity.x, 3);
		BikeRotation lean = pm.transform.Find ("body").GetComponent<BikeRotation> ();
		Assert.Equal (40, lean.wheel.steerAngle, 3);
		Assert.Equal (-30, lean.body.localEulerAngles.z, 3);
		Transform camera = Menu.maincamera2.transform;
		// The camera trails the bike, between z 0.01 and the bike's z.
		Assert.InRange (camera.position.z, 0.01f, pm.transform.position.z);
		// The distance text is in km from the start point (0, 0, 0.3), to one decimal.
		Assert.Equal ((Vector3.Distance (new Vector3 (0, 0, 0.3f), pm.transform.position) / 1000f).ToString ("F1"), pm.DistText.GetComponent<Text> ().text);

		pm.light ();
		Assert.True (pm.lightObj.activeSelf);
		pm.light ();
		Assert.False (pm.lightObj.activeSelf);
		pm.Horn ();
		Assert.True (pm.hornSound.isPlaying);
	}

	// Ground pieces of the environment ahead, none far behind; fuel pickups in fuel mode.
	[Fact]
	public void RoadIsAddedAheadAndRemovedBehind ()
	{
		// Fuel mode, level 2, environment 2, which is grass.
		PlayerMovement pm = Play.Level ("fuel", 2, 2);
		GroundController ground = pm.GetComponent<GroundController> ();
		Menu.buttons ("missionstatus");
		pm.Accelerate ();
		// 25 s of acceleration puts the bike between z 1000 and 2000.
		Engine.Run (25);
		float z = pm.transform.position.z;
		Assert.InRange (z, 1000, 2000);
		Assert.True (ground.Grass.activeSelf && !ground.Desert.activeSelf);
		// Every piece is the ground2 clone of environment 2. All lie within 400 of the bike, and
		// one lies more than 250 ahead.
		Assert.All (ground.currentRooms, room => Assert.Equal ("ground2(Clone)", room.name));
		Assert.All (ground.currentRooms, room => Assert.InRange (room.transform.position.z, z - 400, z + 400));
		Assert.Contains (ground.currentRooms, room => room.transform.position.z > z + 250);
		List<GameObject> pickups = pm.GetComponent<FuelController> ().objects;
		// Fuel mode also spawns pickups, each tagged "Fuel".
		Assert.NotEmpty (pickups);
		Assert.All (pickups, p => Assert.Equal ("Fuel", p.tag));
	}

	// Cars in the lanes ahead, oncoming ones turned round, moving at 20 a second.
	[Fact]
	public void TrafficIsPlacedAheadAndMoves ()
	{
		PlayerMovement pm = Play.Level ("traffic");
		Engine.Run (1);
		Assert.NotEmpty (Cars);
		Dictionary<GameObject, float> before = new Dictionary<GameObject, float> ();
		foreach (GameObject car in Cars) {
			float x = car.transform.position.x;
			// Every car sits on one of the generator's lanes. Cars at x > 0 face 180 degrees, as
			// oncoming traffic.
			Assert.Contains (x, pm.hrlbody.GetComponent<TrafficGenerator> ().lanes);
			Assert.Equal (x > 0 ? 180 : 0, car.transform.localEulerAngles.y);
			before [car] = car.transform.position.z;
		}
		// At 20 a second, 0.5 s moves oncoming cars 10 back and the others 10 forward.
		Engine.Run (0.5f);
		foreach (var pair in before)
			Assert.Equal (pair.Value + (pair.Key.transform.position.x > 0 ? -10 : 10), pair.Key.transform.position.z, 2);

		pm.Accelerate ();
		Engine.Run (30);
		float z = pm.transform.position.z;
		// After 30 s the cars stay between 300 behind and 400 ahead, with one more than 250 ahead.
		Assert.All (Cars, car => Assert.InRange (car.transform.position.z, z - 300, z + 400));
		Assert.Contains (Cars, car => car.transform.position.z > z + 250);
	}

	// Each vehicle passed adds 100, each one left behind a near miss and 5 s; the best score is saved.
	[Fact]
	public void OvertakesAndNearMissesScore ()
	{
		PlayerMovement pm = Play.Level ("traffic");
		pm.Accelerate ();
		Engine.Run (2);
		Play.Tilt (0.3f);
		// frames starts at 100 to count the 2 s already driven, at 0.02 s a step.
		int frames = 100;
		for (; pm.transform.position.x < 1.5f; frames++)
			Engine.Frame ();
		Play.Tilt (0);
		float time = pm.TimeCal;
		Engine.Run (10);
		// The 10 s run adds 500 steps.
		frames += 500;
		Assert.False (PlayerMovement.Isdead);
		Assert.True (PlayerMovement.NearMiss >= 1);
		// The score is 0.25 a step plus 100 per overtake. For 700 steps and a score of 475: (475 -
		// 175) / 100 = 3 overtakes.
		float overtakes = (pm.ScoreToCal - 0.25f * frames) / 100;
		Assert.Equal (System.Math.Round (overtakes), overtakes);
		Assert.InRange (overtakes, PlayerMovement.NearMiss, PlayerMovement.NearMiss + 1);
		// The clock lost 10 s and gained 5 s per near miss.
		Assert.Equal (time - 10 + 5 * PlayerMovement.NearMiss, pm.TimeCal, 1);
		Assert.Equal (pm.ScoreToCal, PlayerPrefs.GetFloat ("score"));
	}

	// Fuel burns, runs low and red, and an empty tank ends the run.
	[Fact]
	public void FuelBurnsRunsLowAndEndsTheRun ()
	{
		// Fuel level 1 burns 1.25 a second, so 100 falls to 98.75 in 1 s.
		PlayerMovement pm = Play.Level ("fuel", 1);
		Menu.buttons ("missionstatus");
		Engine.Run (1);
		Assert.Equal (98.75f, Fuel, 2);
		// At 72 s in, 90 has burned and at most 10 is left, so the bar is red and LowFuel is set.
		pm.brake ();
		Engine.Run (71);
		Assert.InRange (Fuel, 0.1f, 10);
		Assert.Equal (Color.red, pm.Fill.color);
		Assert.Equal (true, pm.lowFuel.GetComponent<Animator> ().parameters ["LowFuel"]);
		Assert.False (Open (Menu.gameover));
		// By 81 s the tank is past the 80 s that 100 / 1.25 allows, so the game is over and the
		// bike is frozen.
		Engine.Run (9);
		Assert.True (Open (Menu.gameover));
		Assert.True (pm.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void PickupAddsTwentyOnlyUpToAHundred ()
	{
		PlayerMovement pm = Play.Level ("fuel", 10);
		Menu.buttons ("missionstatus");
		pm.Accelerate ();
		// rise keeps the largest gain in one step, which only a pickup can give. most keeps the
		// highest level seen.
		float most = 0, rise = 0, last = 100;
		for (int i = 0; i < 2000; i++) {
			Engine.Frame ();
			rise = Mathf.Max (rise, Fuel - last);
			most = Mathf.Max (most, last = Fuel);
		}
		Assert.InRange (rise, 19.9f, 20);
		Assert.InRange (most, 100, 120);
	}

	// The timer counts down, warns at 10 s and ends the run at 0.
	[Fact]
	public void TimerWarnsAndEndsTheRun ()
	{
		PlayerMovement pm = Play.Level ("time", 1);
		Animator warning = pm.timeup.GetComponent<Animator> ();
		Menu.buttons ("missionstatus");
		// At 24 s the display reads 11 with no warning. The TimeUp flag is set 1.2 s later, and 10
		// s more ends the run.
		Engine.Run (24);
		Assert.Equal ("11", pm.TimeText.GetComponent<Text> ().text);
		Assert.Equal (false, warning.parameters ["TimeUp"]);
		Engine.Run (1.2f);
		Assert.Equal (true, warning.parameters ["TimeUp"]);
		Assert.False (Open (Menu.gameover));
		Engine.Run (10);
		Assert.True (Open (Menu.gameover));
		// The run ends there: the bike stands, so the level cannot complete behind the game-over screen.
		Vector3 at = pm.transform.position;
		Engine.Run (1);
		Assert.Equal (at, pm.transform.position);
	}

	// The target distance completes the level, saves it, and next opens the menu's level panel.
	[Fact]
	public void LevelCompleteSavesAndReturnsToLevels ()
	{
		PlayerMovement pm = Play.Level ("fuel", 1);
		Menu.buttons ("missionstatus");
		pm.Accelerate ();
		// Completion is checked on the captured output, where it prints "showCompleteApi True".
		string output = Play.Printed (() => Engine.Run (21));
		// The completion runs once, not again on every later step.
		Assert.Single (System.Text.RegularExpressions.Regex.Matches (output, "showCompleteApi True"));
		// Level 1 is saved as completed.
		Assert.Equal (1, PlayerPrefs.GetInt ("levels"));
		Assert.True (Menu.levelComplete.activeSelf);
		// Completion hides the game canvas and the traffic and disables the bike's collider.
		Assert.False (Open (Menu.Gamecanvas) || pm.hrlbody.activeSelf || pm.GetComponent<BoxCollider> ().enabled);
		// "next" loads scene 2, and the menu opens on the fuel level panel.
		Menu.buttons ("next");
		Engine.Run (0.1f);
		Assert.Equal (2, Application.loadedLevel);
		Assert.True (Open (StartGame.sg.CanvasPrefab) && StartGame.sg.FuelLevel.activeInHierarchy);
	}

	[Fact]
	public void SavedProgressOnlyGrows ()
	{
		// With 5 levels already saved, completing level 1 leaves "levels" at 5.
		PlayerMovement pm = Play.Level ("fuel", 1, 0, ("levels", 5));
		Menu.buttons ("missionstatus");
		pm.Accelerate ();
		Engine.Run (21);
		Assert.True (Menu.levelComplete.activeSelf);
		Assert.Equal (5, PlayerPrefs.GetInt ("levels"));
	}

	// A crash kills the rider, the traffic stops, and after 1 s the game-over screen adds the coins.
	[Fact]
	public void CrashEndsTheRunAndPaysCoins ()
	{
		Play.Level ("traffic", 1, 0, ("coins", 1000));
		Play.Crash ();
		PlayerMovement pm = PlayerMovement.pvm;
		Assert.True (PlayerMovement.Isdead && pm.img.gameObject.activeSelf);
		// The first active car is taken to check that the traffic stops.
		GameObject car = Cars.Find (c => c.activeInHierarchy);
		float z = car.transform.position.z;
		// At 0.5 s the crash screen shows and the car has not moved. At 1.1 s the game-over screen
		// has replaced it.
		Engine.Run (0.5f);
		Assert.True (Open (Menu.oncrash));
		Assert.False (Open (Menu.gameover));
		Assert.Equal (z, car.transform.position.z);
		Engine.Run (0.6f);
		Assert.True (Open (Menu.gameover));
		Assert.False (Open (Menu.oncrash));
		Assert.Equal (PlayerMovement.speedCoin.ToString ("F0"), Menu.speed.text);
		Assert.Equal (PlayerMovement.distCoin.ToString ("F1"), Menu.dist.text);
		// The int casts truncate each part before it is multiplied. For 1 near miss, 0.4 km, speed
		// 12 and score 300 the total is 20 + 0 + 120 + 30 = 170.
		int coins = (int)PlayerMovement.NearMiss * 20 + (int)PlayerMovement.distCoin * 100 + (int)PlayerMovement.speedCoin * 10
			+ (int)PlayerMovement.ScrCoin / 10;
		Assert.True (coins > 0);
		Assert.Equal (coins.ToString (), Menu.total.text);
		// The total is added to the 1000 seeded coins.
		Assert.Equal (1000 + coins, PlayerPrefs.GetInt ("coins"));
	}

	// Pause stops the bike and the traffic, resume goes on, restart and main menu load.
	[Fact]
	public void PauseResumeRestartAndMainMenu ()
	{
		PlayerMovement pm = Play.Level ("traffic");
		pm.Accelerate ();
		Engine.Run (1);
		// While paused, 1 s moves neither the bike nor the car.
		Menu.pause ();
		Assert.True (Open (Menu.pausecanvas));
		Assert.False (Open (Menu.Gamecanvas));
		GameObject car = Cars [0];
		float bikeZ = pm.transform.position.z, carZ = car.transform.position.z;
		Engine.Run (1);
		Assert.Equal (bikeZ, pm.transform.position.z);
		Assert.Equal (carZ, car.transform.position.z);

		// Resuming brings back the game canvas and the traffic, and both move again.
		Menu.resumefun ();
		Engine.Run (0.5f);
		Assert.True (Open (Menu.Gamecanvas) && pm.hrlbody.activeSelf);
		Assert.True (pm.transform.position.z > bikeZ && car.transform.position.z != carZ);

		// Restart loads scene 3 anew, with a new bike in pvm. Main menu loads scene 1.
		Menu.RestartLevel ();
		Engine.Run (0.6f);
		Assert.Equal (3, Application.loadedLevel);
		Assert.NotSame (pm, PlayerMovement.pvm);
		Menu.MainMenu ();
		Engine.Frame ();
		Assert.Equal (1, Application.loadedLevel);
	}

	// The revive clears the crash and the run goes on, up to the next crash.
	[Fact]
	public void ReviveResumesTheRun ()
	{
		// 1.1 s after the crash the revive offer is up. CrossPanel trades it for the game-over
		// panel. Reward_Clikced hides both.
		Play.Level ("traffic");
		Play.Crash ();
		Engine.Run (1.1f);
		Rewarded_Panel offer = Menu.Rewarded_Panel.GetComponent<Rewarded_Panel> ();
		offer.CrossPanel ();
		Assert.True (offer.GameOverPanel.activeSelf && !offer.gameObject.activeSelf);
		offer.gameObject.SetActive (true);
		offer.Reward_Clikced ();
		Assert.False (offer.GameOverPanel.activeSelf || offer.gameObject.activeSelf);

		// Give_Reward is called directly, as the ad's reward would call it.
		PlayerMovement pm = PlayerMovement.pvm;
		((RewardScript)Object.FindObjectOfType (typeof (RewardScript))).Give_Reward ();
		Assert.True (Open (Menu.Gamecanvas));
		Assert.False (PlayerMovement.Isdead || Open (Menu.gameover));
		// A second after the revive the bike moves again and the clock is near 59.
		float z = pm.transform.position.z;
		Engine.Run (1);
		Assert.True (pm.transform.position.z > z);
		Assert.InRange (pm.TimeCal, 58.9f, 59.1f);

		// The revive does not outlast the run: a second crash ends the game again.
		Play.Crash ();
		Engine.Run (1.1f);
		Assert.True (Open (Menu.gameover));
	}
}
