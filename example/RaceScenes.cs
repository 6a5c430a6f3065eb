using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the editor's race and training scenes hold, built in code: the in-game menu, the race
/// manager, the sound bank, the ground map, a rectangular circuit with its lap line, countdown
/// lights, booster, jump and puddle zones, the player's kart and two AI karts; and LevelDesign, the
/// debug menu that loads them.
/// </summary>
public static class RaceScenes
{
	/// <summary>
	/// The circuit's corners, the first one on the lap line.
	/// </summary>
	static readonly Vector3[] tVWaypoints = { new Vector3(-40, 0, -10), new Vector3(-40, 0, 30), new Vector3(40, 0, 30), new Vector3(40, 0, -30), new Vector3(-40, 0, -30) };

	public static void Register()
	{
		foreach (string sCircuit in new string[] { "Monaco", "Abu Dhabi", "Spa", "Shangai", "Singapour", "MoonRace" })
		{
			foreach (string sDifficulty in new string[] { "B", "P", "E" })
			{
				foreach (string sScene in new string[] { sCircuit + sDifficulty, sCircuit + " Training" + sDifficulty })
				{
					UnityHost.RegisterScene(sScene, () => BuildRace(sScene));
				}
			}
		}
		UnityHost.RegisterScene("LevelDesign", () => new GameObject("LevelDesignSwitcher").AddComponent<LevelDesignSwitcher>());
	}

	static void BuildRace(string _sScene)
	{
		// Started without the Main scene (LevelDesign, the host's command line): its launcher comes too.
		if (LANROREX_StaticData.GetCurSelectedDifficulty() == null)
		{
			ServiceScenes.AddLauncher();
		}
		new GameObject("RaceSelection").AddComponent<RaceSelection>().sScene = _sScene;

		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		foreach (FieldInfo field in typeof(SoundManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			field.SetValue(sound, new AudioClip { name = field.Name, length = 1f });
		}
		MenuScenes.AddInGameMenu();
		AddGroundManager();

		WaypointCircuit circuit = new GameObject("Circuit").AddComponent<WaypointCircuit>();
		circuit.waypoints = new Transform[tVWaypoints.Length];
		for (int i = 0; i < tVWaypoints.Length; i++)
		{
			circuit.waypoints[i] = Place(circuit.gameObject, "Waypoint" + i, tVWaypoints[i]).transform;
		}
		// The kart's collider reaches the line before its centre does: a lap counts a little before
		// the whole route is driven.
		Trigger<LineLap>("LineLap", tVWaypoints[0], new Vector3(20, 4, 1)).lapLength = circuit.Length - 10f;
		Trigger<Booster>("Booster", new Vector3(40, 0, 0), new Vector3(6, 4, 2)).transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
		Trigger<Jump>("Jump", new Vector3(-40, 0, 15), new Vector3(6, 4, 2));

		CountDown countDown = Place(null, "CountDown", new Vector3(0, 5, 0)).AddComponent<CountDown>();
		countDown.lgts = new SpriteRenderer[4];
		for (int i = 0; i < countDown.lgts.Length; i++)
		{
			countDown.lgts[i] = Place(countDown.gameObject, "Light" + i, new Vector3(2 * i - 3, 0, 0)).AddComponent<SpriteRenderer>();
		}
		countDown.redLgt = new Sprite { name = "red" };
		countDown.greenLgt = new Sprite { name = "green" };

		LapAccelerator lapAccelerator = new GameObject("LapAccelerator").AddComponent<LapAccelerator>();
		lapAccelerator.speeds = new float[] { 20f, 22f, 24f };
		lapAccelerator.displayMaxSpeed = new GameObject("MaxSpeed").AddComponent<GUIText>();

		// Two zones of three puddles, on the straights the karts drive along the top and bottom.
		GameObject goFlaques = new GameObject("Flaques");
		Material matBlueTrail = new Material { name = "BlueTrail", color = Color.blue };
		foreach (float fZ in new float[] { 30f, -30f })
		{
			GameObject goZone = Place(goFlaques, "Zone" + fZ, Vector3.zero);
			for (int i = 0; i < 3; i++)
			{
				Flaque flaque = Trigger<Flaque>("Flaque" + i, new Vector3(15 * i - 15, 0, fZ), new Vector3(3, 4, 3));
				flaque.transform.parent = goZone.transform;
				flaque.blueTrail = matBlueTrail;
			}
		}
		FlaqueGenerator flaqueGenerator = goFlaques.AddComponent<FlaqueGenerator>();
		flaqueGenerator.flaques = goFlaques;
		flaqueGenerator.flaquesInZone = 3;

		CarController player = AddKart("Player", new Vector3(-42, 0, -14), circuit, "PlayerMainCollider");
		player.gameObject.AddComponent<KartController>();
		GameObject goSpeed = new GameObject("Speed");
		goSpeed.AddComponent<GUIText>();
		goSpeed.AddComponent<DisplaySpeed>().car = player;
		CarController[] tIACars = { AddKart("Hugo", new Vector3(-38, 0, -14), circuit, "IAMainCollider"), AddKart("Ann", new Vector3(-40, 0, -18), circuit, "IAMainCollider") };
		tIACars[0].MaxSpeed = 19f;
		tIACars[1].MaxSpeed = 17f;
		GameObject goMinimap = new GameObject("Minimap");
		foreach (CarController car in new CarController[] { player, tIACars[0], tIACars[1] })
		{
			Place(goMinimap, "Pastille" + car.name, Vector3.zero).AddComponent<Pastille>().car = car.transform;
		}

		RaceManager raceManager = new GameObject("RaceManager").AddComponent<RaceManager>();
		raceManager.scrptPlayerCar = player;
		raceManager.tScrptIACars = tIACars;
		raceManager.scrptCountDown = countDown;
		raceManager.scrptLapAccelerator = lapAccelerator;
		raceManager.scrptFlaqueGenerator = flaqueGenerator;
	}

	/// <summary>
	/// One ground type a colour of the map, in the order of GroundManager.groundIds; the map is
	/// blank, all track.
	/// </summary>
	static void AddGroundManager()
	{
		GroundManager ground = new GameObject("GroundManager").AddComponent<GroundManager>();
		ground.mapGround = new Texture2D(64, 64);
		ground.groundColors = new Color[] { Color.white, Color.blue, Color.green, new Color(1, 1, 0), new Color(1, 0, 1), Color.red, new Color(0, 1, 1), Color.black };
		Type[] tGroundTypes = { typeof(TrackGround), typeof(WaterGround), typeof(GrassGround), typeof(SandGround), typeof(SandGround), typeof(MudGround), typeof(SandGround), typeof(SpaceGround) };
		float[] tFGrips = { 1f, 1f, 0.5f, 0.4f, 0.6f, 0.3f, 0.7f, 1f };
		ground.groundTypes = new GroundType[tGroundTypes.Length];
		for (int i = 0; i < tGroundTypes.Length; i++)
		{
			GroundType groundType = (GroundType)ground.gameObject.AddComponent(tGroundTypes[i]);
			groundType.matTrail = new Material { name = (GroundManager.groundIds)i + "Trail" };
			groundType.matSmoke = new Material { name = (GroundManager.groundIds)i + "Smoke" };
			groundType.sideStifness = tFGrips[i];
			groundType.forwardStifness = tFGrips[i];
			ground.groundTypes[i] = groundType;
		}
	}

	/// <summary>
	/// A kart with every component the gameplay scripts look up: four wheels reading the ground, the
	/// sprite ("gamecar") and its splash, falls, respawn, stuck detection, puddle and jump handling, the
	/// main collider with its tag and a name tag. The player's kart adds
	/// KartController to it, an AI kart IALapCount.
	/// </summary>
	static CarController AddKart(string _sName, Vector3 _vPos, WaypointCircuit _circuit, string _sColliderTag)
	{
		GameObject goKart = Place(null, _sName, _vPos);
		goKart.layer = LayerMask.NameToLayer("Cars");
		CarController car = goKart.AddComponent<CarController>();
		goKart.AddComponent<WaypointProgressTrackerRace>().circuit = _circuit;
		goKart.AddComponent<Jumping>();
		goKart.AddComponent<BlockSteering>().sideStifness = 0.1f;
		GetWheels getWheels = goKart.AddComponent<GetWheels>();
		getWheels.wheels = new WheelPixelDetection[4];
		for (int i = 0; i < getWheels.wheels.Length; i++)
		{
			GameObject goWheel = Place(goKart, "Wheel" + i, new Vector3(i % 2 == 0 ? -0.6f : 0.6f, 0, i < 2 ? 0.9f : -0.9f));
			goWheel.AddComponent<WheelCollider>().radius = 0.3f;
			Wheel wheel = goWheel.AddComponent<Wheel>();
			wheel.trailRenderer = Place(goWheel, "Trail", Vector3.zero).AddComponent<Renderer>();
			wheel.smokeRenderer = Place(goWheel, "Smoke", Vector3.zero).AddComponent<Renderer>();
			wheel.trailRenderer.enabled = wheel.smokeRenderer.enabled = false;
			getWheels.wheels[i] = goWheel.AddComponent<WheelPixelDetection>();
			getWheels.wheels[i].getWheels = getWheels;
		}

		SpriteRenderer sprtCar = Place(goKart, "gamecar", Vector3.zero).AddComponent<SpriteRenderer>();
		sprtCar.sprite = new Sprite { name = _sName };
		GameObject goSplash = Place(goKart, "Splash", Vector3.zero);
		goSplash.AddComponent<SpriteRenderer>().enabled = false;
		SpriteAnimator splash = goSplash.AddComponent<SpriteAnimator>();
		splash.tSprtFrames = new Sprite[] { new Sprite { name = "splash0" }, new Sprite { name = "splash1" }, new Sprite { name = "splash2" } };
		FallInWater fallInWater = goKart.AddComponent<FallInWater>();
		fallInWater.waterAnimation = splash;
		fallInWater.carRenderer = sprtCar;
		goKart.AddComponent<FallInSpace>();

		GameObject goCollider = Place(goKart, "MainCollider", Vector3.zero);
		goCollider.tag = _sColliderTag;
		goCollider.layer = goKart.layer;
		BoxCollider box = goCollider.AddComponent<BoxCollider>();
		box.size = new Vector3(1.5f, 1f, 2.5f);
		goCollider.AddComponent<GetCar>().car = goKart;
		ResPawn resPawn = goKart.AddComponent<ResPawn>();
		resPawn.carRenderer = sprtCar;
		resPawn.colliders = new Collider[] { box };
		goKart.AddComponent<StuckDetection>();
		if (_sColliderTag == "IAMainCollider")
		{
			goKart.AddComponent<IALapCount>();
		}

		CarName carName = Place(goKart, "NameTag", new Vector3(0, 0, 2)).AddComponent<CarName>();
		carName.carTransform = goKart.transform;
		GameObject goName = Place(carName.gameObject, "Name", Vector3.zero);
		goName.AddComponent<Renderer>();
		carName.displayCarName = goName.AddComponent<TextMesh>();
		carName.fleche = Place(carName.gameObject, "Arrow", Vector3.zero).AddComponent<Renderer>();
		return car;
	}

	static T Trigger<T>(string _sName, Vector3 _vPos, Vector3 _vSize) where T : Component
	{
		GameObject go = Place(null, _sName, _vPos);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = _vSize;
		return go.AddComponent<T>();
	}

	static GameObject Place(GameObject _goParent, string _sName, Vector3 _vLocalPos)
	{
		GameObject go = _goParent == null ? new GameObject(_sName) : MenuScenes.Child(_goParent, _sName);
		go.transform.localPosition = _vLocalPos;
		return go;
	}
}

/// <summary>
/// What the menu has selected by the time a race scene loads, set from the scene's name (a scene
/// loaded from LevelDesign or the command line has had no menu): its track, difficulty and mode;
/// and the save, which the Main scene loads, loaded if it has not been.
/// </summary>
public class RaceSelection : MonoBehaviour
{
	public string sScene;

	private void OnEnable()
	{
		foreach (StaticDataCollection.Difficulty difficulty in LANROREX_StaticData.GetAllDifficulties())
		{
			foreach (string sMode in new string[] { "race", "training" })
			{
				foreach (StaticDataCollection.Track track in LANROREX_StaticData.GetAllTracks().Values)
				{
					if (LANROREX_StaticData.GetSceneName(difficulty.sDifficulty, sMode, track.sTrackId) == sScene)
					{
						LANROREX_StaticData.SetCurSelectedDifficulty(difficulty);
						LANROREX_StaticData.curSelectedMode = sMode;
						LANROREX_StaticData.SetCurSelectectedTrack(track);
					}
				}
			}
		}
		if (SaveDataManager.TrackResults == null)
		{
			SaveDataManager.LoadFromPlayerPrefs();
		}
	}
}
