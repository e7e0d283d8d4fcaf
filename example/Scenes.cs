/*
 * Builds each scene's objects in code, for Engine.Load to call through buildList when a level
 * index is loaded. Menu and Stage1 each empty the shared shown list, create objects with Obj and
 * Add, fill the scripts' fields with them and register visible screens in shown, which
 * Program.Show walks. No Awake runs during a build, because Engine.Load wakes the active objects
 * only after the builder returns. Engine.objects keeps creation order, and that order decides
 * which scripts get Start and their updates first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The scenes built in code the way Unity's scene files hold them: one object per serialized field
// that the scripts use, wired where the code reaches through it. Prefabs are inactive objects.
public static class Scenes
{
	// Menu at 0, 1 and 2, Stage1 at 3.
	public static (string name, System.Action build)[] buildList = {
		("Menu", Menu), ("Menu", Menu), ("Menu", Menu), ("Stage1", Stage1)
	};

	// The panels, canvases and models a player can see when they are active.
	public static List<GameObject> shown = new List<GameObject> ();

	/// <summary>
	/// activeSelf is set directly, not through SetActive. Nothing could be woken here anyway,
	/// because Engine.Wake returns early while a scene is being built.
	/// </summary>
	static GameObject Obj (string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent);
		go.activeSelf = active;
		return go;
	}

	static T Add<T> (string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Obj (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Adds to shown without checking for duplicates. Show prints each active entry in the order it
	/// was added.
	/// </summary>
	static GameObject Seen (GameObject go)
	{
		shown.Add (go);
		return go;
	}

	static T Seen<T> (T c) where T : Component
	{
		Seen (c.gameObject);
		return c;
	}

	static GameObject Panel (string name, Transform parent = null, bool active = false)
	{
		return Seen (Obj (name, parent, active));
	}

	static Canvas Canvas (string name, bool active = false)
	{
		return Seen (Add<Canvas> (name, null, active));
	}

	static void Menu ()
	{
		// shown is static and survives a load. Without this line the list would grow by the last
		// scene's dead objects on every load.
		shown.Clear ();
		StartGame sg = Add<StartGame> ("StartGame");
		sg.myListener = sg.gameObject.AddComponent<AudioListener> ();
		sg.mycolor = Color.white;

		sg.MainCanvas = Canvas ("MainCanvas", true);
		Transform main = sg.MainCanvas.transform;
		sg.coins = Add<Text> ("coins", main);
		sg.muteButton = Panel ("muteButton", main, true);
		sg.enableButton = Panel ("enableButton", main, true);
		sg.set = Seen (Add<Animator> ("set", main).gameObject);
		sg.settingMenu = Seen (Add<Image> ("settingMenu", sg.set.transform, false));
		sg.helpImg = Seen (Add<Image> ("helpImg", main, false));
		sg.extraimage = Panel ("extraimage", main);
		sg.quitepanel = Panel ("quitepanel", main);
		sg.BGMusic = Obj ("BGMusic");

		sg.Garage = Canvas ("Garage");
		sg.slecetbtn = Panel ("slecetbtn", sg.Garage.transform);
		sg.cargarage = Panel ("cargarage");
		sg.cars = new GameObject[3];
		// car0 to car2 start inactive under cargarage, which also starts inactive, so a car shows
		// only once both it and cargarage are activated.
		for (int i = 0; i < 3; i++)
			sg.cars [i] = Panel ("car" + i, sg.cargarage.transform);
		sg.GameModes = Canvas ("GameModes");

		// The level panel: environments with their locks, and ten level buttons per mode, locked.
		sg.CanvasPrefab = Canvas ("CanvasPrefab");
		Transform levels = sg.CanvasPrefab.transform;
		sg.levelsPanel = Panel ("levelsPanel", levels, true);
		sg.FuelLevel = Panel ("FuelLevel", sg.levelsPanel.transform, true);
		sg.TimeLevel = Panel ("TimeLevel", levels);
		foreach (GameObject panel in new[] { sg.FuelLevel, sg.TimeLevel })
			for (int i = 0; i < 10; i++) {
				GameObject level = Obj ("level" + (i + 1), panel.transform);
				level.AddComponent<Button> ().interactable = false;
				level.AddComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f);
			}
		sg.japanUnlock = Panel ("japanUnlock", levels, true);
		sg.BeachUnlock = Panel ("BeachUnlock", levels, true);
		sg.nocoins = Panel ("nocoins", levels);

		sg.Loading = Canvas ("Loading");
		// The Loading canvas starts inactive, so Loadunganim's Awake runs only when the canvas is
		// first activated, through Engine.Wake.
		Loadunganim anim = sg.Loading.gameObject.AddComponent<Loadunganim> ();
		anim.loadingtext = Obj ("loadingtext", sg.Loading.transform);
		Add<Image> ("bar", anim.loadingtext.transform).fillAmount = 0;
		Add<Text> ("percent", anim.loadingtext.transform);
		anim.im = Obj ("im", sg.Loading.transform);
		Add<Image> ("wheel", anim.im.transform).fillAmount = 0;
		anim.light1 = Panel ("light1", sg.Loading.transform);
		anim.light2 = Panel ("light2", sg.Loading.transform);
	}

	static void Stage1 ()
	{
		shown.Clear ();
		// The camera is made first, so that its MenuScript starts before PlayerMovement.
		GameObject die = Obj ("die");
		die.tag = "MainCamera";
		die.AddComponent<Camera> ();
		die.AddComponent<AudioSource> ();
		MenuScript menu = die.AddComponent<MenuScript> ();

		GameObject bike = Obj ("Bike");
		// Parenting after creation keeps the camera first in Engine.objects while making it follow
		// the bike, since Transform.position adds the parent's position.
		die.transform.SetParent (bike.transform);
		bike.AddComponent<Rigidbody> ();
		// The solid box is 1×1×2 and the trigger around it is 5×1×6. Against a 2×1×4 car level
		// with the bike, the boxes overlap sideways when the gap is under 1.5 for the body but
		// under 3.5 for the trigger. A car 2 units to the side therefore gives OnTriggerEnter and
		// no OnCollisionEnter.
		bike.AddComponent<BoxCollider> ().size = new Vector3 (1, 1, 2);
		BoxCollider near = bike.AddComponent<BoxCollider> ();
		near.size = new Vector3 (5, 1, 6);
		near.isTrigger = true;
		bike.AddComponent<Animator> ();
		PlayerMovement pm = bike.AddComponent<PlayerMovement> ();
		pm.AudioBikeRace = bike.AddComponent<AudioSource> ();
		pm.die = die;
		pm.dead = bike.GetComponent<Animator> ();
		pm.RightHand = Add<Animator> ("RightHand", bike.transform);
		pm.LeftHand = Add<Animator> ("LeftHand", bike.transform);
		pm.BikeFR = Add<Animator> ("BikeFR", bike.transform);
		pm.lightObj = Panel ("headlight", bike.transform);
		pm.AudioBikeCrash = Add<AudioSource> ("crash", bike.transform);
		pm.hornSound = Add<AudioSource> ("horn", bike.transform);
		pm.cars = new[] { Panel ("bike0", bike.transform), Panel ("bike1", bike.transform) };
		BikeRotation lean = Add<BikeRotation> ("body", bike.transform);
		// A WheelCollider is not a BoxCollider, so Engine.Physics never puts it in a contact.
		lean.wheel = lean.gameObject.AddComponent<WheelCollider> ();
		lean.body = lean.transform;

		// Traffic: cars in two lanes each way.
		TrafficGenerator traffic = Add<TrafficGenerator> ("hrlbody", bike.transform, false);
		// Being inactive, the generator gets no FixedUpdate until hrlbody is activated. As a child
		// at local origin, its transform.position is the bike's, which it reads as the player's
		// position.
		pm.hrlbody = traffic.gameObject;
		traffic.availableObjects = new[] { Vehicle ("car"), Vehicle ("truck") };
		traffic.objects = new List<GameObject> ();
		// Worked: with the bike at z 0 and no cars, the first car lands between z 20 and 40. One
		// more is added per fixed step until the farthest passes z 300.
		traffic.objectsMinDistance = 20;
		traffic.objectsMaxDistance = 40;
		traffic.lanes = new[] { -7f, -4f, 4f, 7f };

		// Fuel pickups.
		FuelController fuel = bike.AddComponent<FuelController> ();
		// The pickup has no Rigidbody, yet its trigger still reports contacts because the bike
		// carries one.
		GameObject pickup = Obj ("fuel", null, false);
		pickup.tag = "Fuel";
		pickup.AddComponent<BoxCollider> ().isTrigger = true;
		fuel.availableObjects = new[] { pickup };
		fuel.objects = new List<GameObject> ();
		fuel.objectsMinDistance = 100;
		fuel.objectsMaxDistance = 200;

		// The road: six environments, one ground prefab each, and the terrain.
		GroundController ground = bike.AddComponent<GroundController> ();
		ground.Desert = Panel ("Desert");
		ground.Bridge = Panel ("Bridge");
		ground.Grass = Panel ("Grass");
		ground.Snow = Panel ("Snow");
		ground.japan = Panel ("japan");
		ground.Beach = Panel ("Beach");
		ground.availableRooms = new GameObject[6];
		// Each ground prefab is an inactive root with a floor child scaled 10×1×100. The floor has
		// no collider, so it takes no part in contacts.
		for (int i = 0; i < 6; i++) {
			ground.availableRooms [i] = Obj ("ground" + i, null, false);
			Obj ("floor", ground.availableRooms [i].transform).transform.localScale = new Vector3 (10, 1, 100);
		}
		ground.currentRooms = new List<GameObject> ();
		ground.terrain = Add<Terrain> ("Terrain");
		ground.terrain.terrainData = new TerrainData ();

		GameObject camera2 = Obj ("maincamera2");
		camera2.AddComponent<Camera> ();
		camera2.AddComponent<AudioSource> ();
		camera2.AddComponent<CameraFollowSimple> ().target = bike.transform;

		// The game canvas: distance, time, speed, score, fuel and the mission panel.
		menu.Gamecanvas = Canvas ("Gamecanvas", true);
		Transform game = menu.Gamecanvas.transform;
		pm.DistText = Add<Text> ("DistText", game).gameObject;
		pm.TimeText = Add<Text> ("TimeText", game).gameObject;
		pm.Speed = Add<Text> ("Speed", game);
		pm.Score = Add<Text> ("Score", game);
		pm.slider = Seen (Add<Slider> ("fuelbar", game));
		pm.Fill = Add<Image> ("Fill", pm.slider.transform);
		// Made with Add, this image starts active, unlike the screens made with Panel or Canvas.
		pm.img = Seen (Add<Image> ("crashed", game));
		pm.overtake = Add<Animator> ("overtake", game).gameObject;
		pm.overtake2 = Add<Animator> ("overtake2", game).gameObject;
		pm.lowFuel = Add<Animator> ("lowFuel", game).gameObject;
		pm.timeup = Add<Animator> ("timeup", game).gameObject;
		pm.Missionstatus = Panel ("Missionstatus", game);
		pm.MissionDist = Add<Text> ("MissionDist", pm.Missionstatus.transform);

		// The pause menu, the crash screen, the game-over screen with its revive offer, level complete.
		menu.maincamera = die;
		menu.maincamera2 = camera2;
		menu.player = bike;
		menu.pausecanvas = Canvas ("pausecanvas");
		menu.resume = Add<Button> ("resume", menu.pausecanvas.transform);
		menu.restart = Add<Button> ("restart", menu.pausecanvas.transform);
		menu.mainMenu = Add<Button> ("mainMenu", menu.pausecanvas.transform);
		menu.oncrash = Seen (Add<Image> ("oncrash", null, false));
		menu.gameover = Canvas ("gameover");
		// The results panel is active itself but sits under the inactive gameover canvas, so it
		// stays hidden until gameover is shown.
		GameObject results = Panel ("GameOverPanel", menu.gameover.transform, true);
		Transform r = results.transform;
		menu._speed = Add<Text> ("coinsSpeed", r);
		menu.c_s = Add<Text> ("coinsScore", r);
		menu.c_d = Add<Text> ("coinsDistance", r);
		menu.c_n = Add<Text> ("coinsNearMiss", r);
		menu.NearMiss = Add<Text> ("NearMiss", r);
		menu.dist = Add<Text> ("dist", r);
		menu.speed = Add<Text> ("speed", r);
		menu.total = Add<Text> ("total", r);
		pm.ScoreToDisp = Add<Text> ("score", r);
		pm.H_ScoreToDisp = Add<Text> ("bestScore", r);
		// Registered in shown but hidden with its parent. Its Awake waits until the gameover
		// canvas is first activated.
		Rewarded_Panel offer = Seen (Add<Rewarded_Panel> ("Rewarded_Panel", menu.gameover.transform));
		offer.GameOverPanel = results;
		menu.Rewarded_Panel = offer.gameObject;
		menu.levelComplete = Panel ("levelComplete");

		RewardScript reward = Add<RewardScript> ("Reward");
		reward.coins = Add<Text> ("rewardCoins", reward.transform);
		reward.maincamera = die;
		reward.maincamera2 = camera2;
		reward.oncrash = menu.oncrash.gameObject;
		reward.gameover = menu.gameover.gameObject;
		reward.Gamecanvas = menu.Gamecanvas.gameObject;
		reward.Rewarded_Panel_obj = offer.gameObject;
		reward.PLayerBike = bike;
	}

	// A vehicle prefab: tagged "Vehicles", a BoxCollider and traffic.
	static GameObject Vehicle (string name)
	{
		// An inactive root with no Rigidbody, so its traffic Awake runs only on active copies. Two
		// cars never report a contact with each other, since neither has a Rigidbody.
		GameObject car = Obj (name, null, false);
		car.tag = "Vehicles";
		car.AddComponent<BoxCollider> ().size = new Vector3 (2, 1, 4);
		car.AddComponent<traffic> ();
		return car;
	}
}
