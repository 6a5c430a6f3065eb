/*
 * Exercises the gameplay scenes through the host. Each test loads a scene, or builds objects and
 * components by hand, pushes input with UnityHost.SetTouch and SetKey between steps, and asserts
 * on game components, saved data and the text Show returns. StartRace fills the race and player
 * fields that DriveToTheEnd and most tests then rely on. Paint writes colours into the ground
 * manager's map under a world point, which is how tests put a kart on grass, sand, water or space.
 * Since SetTouch holds a finger down until it is lifted, tests lift it before moving on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The race and training scenes as the host runs them: the player's finger on the screen, the
/// karts, the circuit and its pieces, the race manager and the end pages.
/// </summary>
public class GameplayTests : GameTest
{
	/// <summary>
	/// Filled by StartRace or set directly in a test; DriveToTheEnd reads both, so a test must set
	/// them first.
	/// </summary>
	RaceManager race;
	CarController player;

	/// <summary>
	/// A race scene started from the command line, run to the green light.
	/// </summary>
	void StartRace(string _sScene = "SpaB")
	{
		Load(_sScene);
		// Six seconds covers the countdown: the full-race test sees the green light, and
		// stopTheCar cleared, only at 1.6 + 4.4 = 6 seconds.
		Run(6f);
		race = Find<RaceManager>();
		player = race.scrptPlayerCar;
		Assert.False(player.stopTheCar);
	}

	/// <summary>
	/// The host's finger keeps the player on the route (right or left third of the screen while
	/// the route ahead bends that way) until the last lap is done.
	/// </summary>
	void DriveToTheEnd()
	{
		WaypointCircuit circuit = Find<WaypointCircuit>();
		WaypointProgressTrackerRace tracker = player.GetComponent<WaypointProgressTrackerRace>();
		// The 5000-step cap stops the loop if the race never ends, and the assertion below then
		// fails.
		for (int i = 0; i < 5000 && !race._isOver; i++)
		{
			// The route point 8 units ahead is taken in the kart's local frame, so positive x
			// means it lies to the right: at local x = 3 the finger goes down at 1000 (right),
			// while within ±1 the finger is lifted and the kart runs straight.
			Vector3 vAim = player.transform.InverseTransformPoint(circuit.GetRoutePoint(tracker.ProgressDistance + 8f).position);
			UnityHost.SetTouch(new Vector2(vAim.x > 0f ? 1000f : 100f, 300f), Mathf.Abs(vAim.x) > 1f);
			UnityHost.Step();
		}
		UnityHost.SetTouch(new Vector2(0f, 0f), false);
		Assert.True(race._isOver);
	}

	/// <summary>
	/// Paints the ground map around a world point (GroundManager's mapping of a 64 pixel map).
	/// </summary>
	static void Paint(Vector3 _vPos, Color _color)
	{
		Texture2D map = GameObject.Find("GroundManager").GetComponent<GroundManager>().mapGround;
		// Maps world -80..80 onto pixels 0..64: x = -40 gives (40 / 160) * 64 = 16, and the loops
		// below paint the 9 by 9 block from 12 to 20.
		int x = (int)((_vPos.x + 80f) / 160f * 64f), y = (int)((_vPos.z + 80f) / 160f * 64f);
		for (int i = -4; i <= 4; i++)
		{
			for (int j = -4; j <= 4; j++)
			{
				map.SetPixel(x + i, y + j, _color);
			}
		}
	}

	static float Yaw(Transform _trsf)
	{
		// Heading in degrees about the up axis: forward (0, 0, 1) gives 0 and forward (1, 0, 0)
		// gives 90, so turning right raises it and turning left lowers it.
		return (float)(Math.Atan2(_trsf.forward.x, _trsf.forward.z) * 180.0 / Math.PI);
	}

	static float Achievement(string _sId)
	{
		return SaveDataManager.Achievements[_sId].progression;
	}

	void TouchZone(StaticDataCollection.ButtonType _buttonType, bool _bDown)
	{
		// Near the zone's bottom edge, below the screen thirds that steer too.
		Rect rect = Find<GUI_InGame>().GetButtonBounds(_buttonType);
		// The zone's centre must lie across the screen, or the touch below would fall outside it.
		Assert.InRange(rect.x + rect.width / 2f, 0f, Screen.width);
		// The rectangle's y runs down from the top while the touch's runs up from the bottom: with
		// a screen 480 high, y 400 and height 60, the touch lands at 480 - 460 + 5 = 25, just
		// inside the zone.
		UnityHost.SetTouch(new Vector2(rect.x + rect.width / 2f, Screen.height - (rect.y + rect.height) + 5f), _bDown);
	}

	static T Piece<T>(Vector3 _vPos) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = _vPos;
		// A 4-unit trigger box, so a kart within 2 units of the position overlaps it; it exists
		// before T is added.
		go.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
		go.collider.isTrigger = true;
		return go.AddComponent<T>();
	}

	[Fact]
	public void TouchesSteerAndBrakeWhileTheKartSpeedsUpByItself()
	{
		StartRace();
		Run(1f);
		Assert.True(player.CurrentSpeed > 5f);

		// Left third of the screen: a short press turns at half the rate of a long one.
		UnityHost.SetTouch(new Vector2(100f, 300f), true);
		// The turn of one step is measured after 0.04 s of pressing, then again after 0.3 s more;
		// a positive drop in yaw means the kart turned left.
		Run(0.04f);
		float fYaw = Yaw(player.transform);
		UnityHost.Step();
		float fShortTurn = fYaw - Yaw(player.transform);
		Run(0.3f);
		fYaw = Yaw(player.transform);
		UnityHost.Step();
		Assert.True(fShortTurn > 0f);
		// The later one-step turn must be twice the early one, to two decimals.
		Assert.Equal(2f * fShortTurn, fYaw - Yaw(player.transform), 2);
		UnityHost.SetTouch(new Vector2(1000f, 300f), true);
		Run(0.3f);
		fYaw = Yaw(player.transform);
		Run(0.1f);
		Assert.True(Yaw(player.transform) > fYaw);
		UnityHost.SetTouch(new Vector2(0f, 0f), false);
		Run(0.1f);

		// The HUD's buttons reported their zones: the left one steers, the brake one brakes, then reverses.
		fYaw = Yaw(player.transform);
		TouchZone(StaticDataCollection.ButtonType.Left, true);
		Run(0.2f);
		Assert.True(Yaw(player.transform) < fYaw);
		TouchZone(StaticDataCollection.ButtonType.Left, false);
		Run(0.1f);
		float fSpeed = player.CurrentSpeed;
		TouchZone(StaticDataCollection.ButtonType.Brake, true);
		Run(0.3f);
		// Braking takes more than 3 off the speed within 0.3 s; two seconds later the velocity
		// points backwards, so the brake zone ends up reversing.
		Assert.True(player.CurrentSpeed < fSpeed - 3f);
		Run(2f);
		Assert.True(Vector3.Dot(player.rigidbody.velocity, player.transform.forward) < 0f);
	}

	[Fact]
	public void RaceRunsFromTheCountdownThroughTheLapsToTheEndPagesAndAgain()
	{
		Load("SpaB");
		Run(1.6f);
		CountDown countDown = Find<CountDown>();
		race = Find<RaceManager>();
		// At 1.6 s the first light shows red and the second none, the kart is held and the pause
		// button is hidden.
		Assert.Equal("red", countDown.lgts[0].sprite.name);
		Assert.Null(countDown.lgts[1].sprite);
		Assert.True(race.scrptPlayerCar.stopTheCar);
		Assert.False(Find<GUI_InGame>().goBtnPause.activeSelf);
		Run(4.4f);
		Assert.Equal("green", countDown.lgts[3].sprite.name);
		player = race.scrptPlayerCar;
		Assert.False(player.stopTheCar);
		Assert.True(Find<GUI_InGame>().goBtnPause.activeSelf);
		// The lap counter reads 0 of 3, with colour tags around the count.
		Assert.Contains("[FF0000]0[FFFFFF]/3", Show());

		DriveToTheEnd();
		StaticDataCollection.PlayerInGameInfo info = LANROREX_StaticData.GetCurPlayerInGameInfo();
		Assert.Equal(3, info.iNbRoundDone);
		// The race time must equal the sum of the lap times to three decimals.
		Assert.Equal(info.fCurTime, info.lTimeLaps.Sum(), 3);
		Assert.Equal(1, info.iRank);
		Assert.True(info.bNewRecord);
		Assert.True(player.stopTheCar);
		SaveDataManager.TrackResult result = SaveDataManager.TrackResults["TRACK_5"];
		Assert.Equal(info.fCurTime, result.bestTime);
		Assert.Equal(info.lTimeLaps.Min(), result.bestLap);
		// 0 for this first place; the second place in
		// FinishedAIKartsRankAheadOnceEachAndThePodiumIsSaved saves 1.
		Assert.Equal(0, result.podiumBeginer);

		// Win, then new record, then the results with the AI karts as they finish.
		Run(2f);
		Assert.Contains("[GUI_PopupWin]", Show());
		Click("GUI_PopupWin", "BtnShareClicked");
		// Sharing from the win page unlocks the expert difficulty.
		Assert.True(LANROREX_StaticData.GetDifficultyByName("expert").bIsUnlocked);
		Click("GUI_PopupWin", "BtnNextClicked");
		Run(2f);
		Assert.Contains("lblBestTime: " + LANROREX_StaticFunctions.SecondsToFormatedString(info.fCurTime), Show());
		Click("GUI_PopupNewRecord", "BtnNextClicked");
		// Twenty seconds gives the AI karts Hugo and Ann time to finish and appear on the results
		// page.
		Run(20f);
		string sShow = Show();
		Assert.Contains("[GUI_RaceEnd]", sShow);
		Assert.Contains("Hugo", sShow);
		Assert.Contains("Ann", sShow);

		Click("GUI_RaceEnd", "BtnTryAgainClicked");
		Run(3f);
		Assert.Equal("SpaB", Application.loadedLevelName);
		// Try Again reloads the scene, so a new RaceManager replaces the old one and the race is
		// not over.
		Assert.NotSame(race, Find<RaceManager>());
		Assert.False(Find<RaceManager>()._isOver);
	}

	[Fact]
	public void TrainingPausesEndsOnItsOwnPageAndItsRaceButtonLoadsTheRace()
	{
		StartRace("Spa TrainingB");
		// Escape is held for exactly one step, then released, to open the pause page.
		UnityHost.SetKey(KeyCode.Escape, true);
		UnityHost.Step();
		UnityHost.SetKey(KeyCode.Escape, false);
		Run(1f);
		float fTime = LANROREX_StaticData.GetCurPlayerInGameInfo().fCurTime;
		Run(1f);
		// Paused: time is stopped and the race clock has not moved over the last second.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(fTime, LANROREX_StaticData.GetCurPlayerInGameInfo().fCurTime);
		Click("GUI_Pause", "Resume");
		Assert.Equal(1f, Time.timeScale);

		DriveToTheEnd();
		// A training run saves no track result.
		Assert.False(SaveDataManager.TrackResults.ContainsKey("TRACK_5"));
		Run(2f);
		Assert.Contains("[GUI_TrainingEnd]", Show());
		Click("GUI_TrainingEnd", "BtnRaceClicked");
		Run(3f);
		Assert.Equal("SpaB", Application.loadedLevelName);
		Assert.Equal("race", LANROREX_StaticData.curSelectedMode);

		// End, from the pause page, goes back to the main menu.
		Run(6f);
		// The six seconds before this let the new race's countdown finish before pausing again.
		UnityHost.SetKey(KeyCode.Escape, true);
		UnityHost.Step();
		UnityHost.SetKey(KeyCode.Escape, false);
		Run(1f);
		Click("GUI_Pause", "End");
		Run(4f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Contains("[GUI_Home]", Show());
	}

	[Fact]
	public void GroundMapSetsEachWheelsGripTrailAndSmoke()
	{
		Load("SpaB");
		player = Find<KartController>().GetComponent<CarController>();
		// Paints under the kart, steps once, then checks every wheel: green gives grip 0.5 with a
		// trail, yellow gives 0.4 with trail and smoke, and white gives full grip.
		Action<Color, float, bool, bool> check = (_color, _fGrip, _bTrail, _bSmoke) =>
		{
			Paint(player.transform.position, _color);
			UnityHost.Step();
			foreach (WheelPixelDetection wheel in player.GetComponent<GetWheels>().wheels)
			{
				Assert.Equal(_fGrip, wheel.wheelCollider.sidewaysFriction.stiffness);
				Assert.Equal(_fGrip, wheel.wheelCollider.forwardFriction.stiffness);
				Assert.Equal(_bTrail, wheel.wheel.trailRenderer.enabled);
				Assert.Equal(_bSmoke, wheel.wheel.smokeRenderer.enabled);
			}
		};
		check(Color.green, 0.5f, true, false);
		Assert.Equal("GRASSTrail", player.GetComponentInChildren<Wheel>().trailRenderer.material.name);
		check(new Color(1f, 1f, 0f), 0.4f, true, true);
		Assert.Equal("SANDSmoke", player.GetComponentInChildren<Wheel>().smokeRenderer.material.name);
		// Back on the track the trail fades out a little later.
		check(Color.white, 1f, true, false);
		// Right after returning to white the trail is still on; 0.6 s later it is off.
		Run(0.6f);
		Assert.False(player.GetComponentInChildren<Wheel>().trailRenderer.enabled);
	}

	[Fact]
	public void WaterAndSpaceDropTheKartWhichComesBackBlinkingOnTheRoute()
	{
		StartRace();
		Run(1f);
		ResPawn resPawn = player.GetComponent<ResPawn>();
		SpriteRenderer sprtCar = player.transform.Find("gamecar").GetComponent<SpriteRenderer>();
		// Blue stops the kart at once: it starts respawning, its sprite is hidden, the splash is
		// shown and the frogman achievement is complete.
		Paint(player.transform.position, Color.blue);
		UnityHost.Step();
		Assert.True(player.stopTheCar);
		Assert.True(resPawn.IsRespawning);
		Assert.False(sprtCar.enabled);
		Assert.True(player.transform.Find("Splash").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(1f, Achievement("frogman"));
		Paint(player.transform.position, Color.white);
		// The respawn takes a little over 3 seconds; painting white first keeps the kart from
		// falling again where it fell.
		Run(3.1f);
		// Back on the route at its progress (the lap line, as it fell before it), facing along it.
		Assert.Equal(-40f, player.transform.position.x, 3);
		Assert.Equal(Vector3.forward, player.transform.forward);
		Assert.False(player.stopTheCar);
		// Blinking on its own layer just after the respawn, and back on Cars 1.2 s later.
		Assert.Equal(LayerMask.NameToLayer("Blink"), player.gameObject.layer);
		Run(1.2f);
		Assert.Equal(LayerMask.NameToLayer("Cars"), player.gameObject.layer);
		Assert.True(sprtCar.enabled);
		Assert.False(resPawn.IsRespawning);

		// Space: the kart stays where it is and shrinks, then it is gone until the respawn.
		Paint(player.transform.position, Color.black);
		UnityHost.Step();
		Vector3 vFall = player.transform.position;
		Run(0.3f);
		Assert.True(player.transform.localScale.x < 1f);
		// Falling into space leaves the kart in place (z unchanged to one decimal) while it
		// shrinks.
		Assert.Equal(vFall.z, player.transform.position.z, 1);
		Run(0.4f);
		Assert.Equal(1f, player.transform.localScale.x);
		Assert.False(sprtCar.enabled);
		Assert.True(resPawn.IsRespawning);
	}

	[Fact]
	public void TrackPiecesBoostJumpBlockAndLiftTheKartAndCountWhileTheRaceRuns()
	{
		StartRace();
		Run(1f);
		Transform trsfBooster = GameObject.Find("Booster").transform;
		// Rotation is set before position and the velocity is cleared, so the single step
		// afterwards sees the kart at rest on the piece.
		Action<Vector3, Quaternion> put = (_vPos, _rot) =>
		{
			player.transform.rotation = _rot;
			player.transform.position = _vPos;
			player.rigidbody.velocity = Vector3.zero;
			UnityHost.Step();
		};
		put(trsfBooster.position, trsfBooster.rotation);
		// One more step lets the booster's push reach the top speed.
		UnityHost.Step();
		Assert.Equal(player.MaxSpeed, player.CurrentSpeed, 3);
		Assert.Equal(1f, Achievement("boosterpro"));

		put(GameObject.Find("Jump").transform.position, Quaternion.identity);
		Assert.True(player.GetComponent<Jumping>().isJumping);
		Assert.Equal(1f, Achievement("stuntman"));
		Run(0.5f);
		Assert.True(player.transform.localScale.x > 1.1f);
		Run(0.6f);
		Assert.False(player.GetComponent<Jumping>().isJumping);

		// A puddle (shown as after a lap): no side grip and a blue trail for a while.
		Transform trsfFlaque = GameObject.Find("Flaques").transform.Find("Zone30/Flaque0");
		// Puddles are normally shown only after a lap, so this one is switched on by hand.
		trsfFlaque.gameObject.SetActive(true);
		put(trsfFlaque.position, Quaternion.Euler(0f, 90f, 0f));
		Assert.True(player.GetComponent<BlockSteering>().bloque);
		Assert.All(player.GetComponent<GetWheels>().wheels, w => Assert.Equal(0.1f, w.wheelCollider.sidewaysFriction.stiffness));
		Assert.Equal("BlueTrail", player.GetComponentInChildren<Wheel>().trailRenderer.material.name);
		Assert.Equal(1f, Achievement("championglide"));
		Run(0.6f);
		Assert.False(player.GetComponent<BlockSteering>().bloque);
		Assert.All(player.GetComponent<GetWheels>().wheels, w => Assert.Equal(1f, w.wheelCollider.sidewaysFriction.stiffness));

		// The race accelerator pushes along the kart; a wall is hit; the elevator lifts.
		float fSpeed = player.CurrentSpeed;
		// Placed 2 units ahead, so the 4-unit box already overlaps the kart; with power 250 one
		// step adds more than 4 to the speed.
		Piece<RaceAccel>(player.transform.position + player.transform.forward * 2f).power = 250f;
		UnityHost.Step();
		Assert.True(player.CurrentSpeed > fSpeed + 4f);
		GameObject goLost = new GameObject("Lost");
		// Starts hidden, so its activation proves that HitWalls saw the wall placed one unit
		// ahead.
		goLost.SetActive(false);
		player.gameObject.AddComponent<HitWalls>().displayPerdu = goLost;
		GameObject goWall = new GameObject("Wall") { tag = "Wall", layer = LayerMask.NameToLayer("Walls") };
		goWall.transform.position = player.transform.position + player.transform.forward;
		goWall.AddComponent<BoxCollider>();
		UnityHost.Step();
		Assert.True(player.GetComponent<KartController>().hadCollision);
		Assert.True(goLost.activeSelf);
		Piece<Elevator>(player.transform.position).targetY = 2f;
		UnityHost.Step();
		Assert.Equal(2f, player.transform.position.y);

		// Once the race is over the pieces still work but count no more.
		race._isOver = true;
		put(trsfBooster.position, trsfBooster.rotation);
		Assert.Equal(1f, Achievement("boosterpro"));
	}

	[Fact]
	public void AKartStuckTooLongRespawnsAtItsProgressOnTheRoute()
	{
		// Held on the grid through the countdown, it did not count as stuck.
		StartRace();
		ResPawn resPawn = player.GetComponent<ResPawn>();
		Assert.False(resPawn.IsRespawning);
		// At 0.1 the kart barely moves: it is not respawning 1.8 s after the green light but is by
		// 2.2 s, so the countdown spent on the grid did not count as stuck time.
		player.MaxSpeed = 0.1f;
		Run(1.8f);
		Assert.False(resPawn.IsRespawning);
		Run(0.4f);
		Assert.True(resPawn.IsRespawning);
		Run(3.1f);
		// After the 3.1 s respawn it stands at the lap line, (-40, 0, -10), within 0.1.
		Assert.True(Vector3.Distance(new Vector3(-40f, 0f, -10f), player.transform.position) < 0.1f);
	}

	[Fact]
	public void PuddlesComeEachLapAndTheNameTagMarkerAndSpeedFollowTheKart()
	{
		StartRace();
		Transform trsfFlaques = GameObject.Find("Flaques").transform;
		Assert.Empty(trsfFlaques.GetComponentsInChildren<Flaque>());
		// Crossing the line for lap 1 adds exactly one puddle to each zone within half a second
		// and raises the top speed to 22.
		race.PlayerPassLine(1);
		Run(0.5f);
		foreach (Transform trsfZone in trsfFlaques)
		{
			Assert.Single(trsfZone.GetComponentsInChildren<Flaque>());
		}
		Assert.Equal(22f, player.MaxSpeed);
		Assert.Equal("22", GameObject.Find("MaxSpeed").GetComponent<GUIText>().text);
		Assert.Equal(player.CurrentSpeed.ToString(), GameObject.Find("Speed").GetComponent<GUIText>().text);

		CarName carName = player.GetComponentInChildren<CarName>();
		Assert.Equal("Player", carName.displayCarName.text);
		player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		UnityHost.Step();
		// With the kart turned to 90 degrees, the name tag's local yaw of 270 cancels the turn and
		// keeps the tag level in the world.
		Assert.Equal(270f, carName.transform.localRotation.eulerAngles.y, 1);
		Vector3 vPos = player.transform.position;
		Vector3 vMarker = GameObject.Find("PastillePlayer").transform.localPosition;
		// The minimap marker maps world -80..80 onto -0.65..0.65: x = -40 gives -0.65 + 0.25 * 1.3
		// = -0.325.
		Assert.Equal(-0.65f + (vPos.x + 80f) / 160f * 1.3f, vMarker.x, 3);
		Assert.Equal(-0.65f + (vPos.z + 80f) / 160f * 1.3f, vMarker.y, 3);
	}

	[Fact]
	public void WheelScriptsSetTheGripOfWhatTheyTouchOrRead()
	{
		Func<string, float, WheelCollider> wheel = (_sName, _fX) =>
		{
			GameObject go = new GameObject(_sName);
			go.transform.position = new Vector3(_fX, 0f, 0f);
			return go.AddComponent<WheelCollider>();
		};
		WheelCollider wheelOnGrass = wheel("WheelEffect", 0f);
		wheelOnGrass.gameObject.AddComponent<WheelEffect>().wheel = wheelOnGrass;
		// A trigger box at the origin tagged Grass, around the first wheel; each wheel stands 10
		// units from the next, so each touches only its own ground.
		new GameObject("Grass") { tag = "Grass" }.AddComponent<BoxCollider>().isTrigger = true;

		WheelCollider wheelOnGround = wheel("WheelFriction", 10f);
		wheelOnGround.gameObject.AddComponent<WheelFriction>();
		GameObject goGround = new GameObject("Ground");
		goGround.transform.position = new Vector3(10f, -1f, 0f);
		// The ground sits 1 unit under the second wheel, and the wheel takes its static friction
		// of 0.3 as forward grip.
		goGround.AddComponent<BoxCollider>().material.staticFriction = 0.3f;

		WheelCollider wheelOnMap = wheel("WheelPixelDetection2", 20f);
		Texture2D navMap = new Texture2D(4, 4);
		WheelPixelDetection2 pixelDetection = wheelOnMap.gameObject.AddComponent<WheelPixelDetection2>();
		pixelDetection.navMap = navMap;
		// A wide screen limit keeps the wheel at x = 20 within the map's range; all 16 pixels are
		// painted, so any lookup reads the same colour.
		pixelDetection.screenLimit = new Rect(-100f, -100f, 200f, 200f);
		Action<Color> paintMap = _color =>
		{
			for (int i = 0; i < 16; i++)
			{
				navMap.SetPixel(i % 4, i / 4, _color);
			}
			UnityHost.Step();
		};
		paintMap(pixelDetection.grassColor);

		Assert.Equal(0.5f, wheelOnGrass.sidewaysFriction.stiffness);
		Assert.Equal(0.3f, wheelOnGround.forwardFriction.stiffness);
		// Grass read from the map gives 0.2, while the grass trigger above gives 0.5.
		Assert.Equal(0.2f, wheelOnMap.sidewaysFriction.stiffness);
		paintMap(Color.white);
		Assert.Equal(1f, wheelOnMap.sidewaysFriction.stiffness);
	}

	[Fact]
	public void LevelDesignButtonsLoadTheirScenes()
	{
		Load("LevelDesign");
		// Third column (Spa), first training button: 260-360 across, 270-320 from the top.
		UnityHost.SetTouch(new Vector2(300f, Screen.height - 290f), true);
		UnityHost.Step();
		UnityHost.SetTouch(new Vector2(0f, 0f), false);
		UnityHost.Step();
		Assert.Equal("Spa TrainingB", Application.loadedLevelName);
		Assert.Equal("training", LANROREX_StaticData.curSelectedMode);
		Assert.Equal("TRACK_5", LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
		Assert.NotNull(Find<RaceManager>());
	}

	[Fact]
	public void FinishedAIKartsRankAheadOnceEachAndThePodiumIsSaved()
	{
		StartRace();
		GameObject goHugo = race.tScrptIACars[0].gameObject;
		// The same AI kart crosses the end line twice; the assertions below check that it is
		// stopped and registered only once.
		race.IAPassEndLine(goHugo);
		race.IAPassEndLine(goHugo);
		Assert.True(race.tScrptIACars[0].stopTheCar);
		Assert.Single(LANROREX_StaticData.GetAllPlayers("TRACK_5").Keys, k => k.StartsWith("IA"));
		// Laps one second apart finish the race in about three seconds, behind Hugo, who has
		// already finished.
		for (int iLap = 1; iLap <= 3; iLap++)
		{
			Run(1f);
			race.PlayerPassLine(iLap);
		}
		StaticDataCollection.PlayerInGameInfo info = LANROREX_StaticData.GetCurPlayerInGameInfo();
		Assert.Equal(2, info.iRank);
		Assert.True(info.bNewRecord);
		Assert.Equal(1, SaveDataManager.TrackResults["TRACK_5"].podiumBeginer);
		Run(2f);
		Assert.Contains("[GUI_PopupNewRecord]", Show());
		Assert.DoesNotContain("[GUI_PopupWin]", Show());
	}

	[Fact]
	public void ASlowerRaceIsNoRecordAndShowsTheResultsStraightAway()
	{
		StartRace();
		// A saved best of 1 s with a best lap of 0.5 s, so this three-second race is slower and
		// sets no record.
		SaveDataManager.SaveResult("TRACK_5", 1f, 0.5f, 0);
		for (int iLap = 1; iLap <= 3; iLap++)
		{
			Run(1f);
			race.PlayerPassLine(iLap);
		}
		StaticDataCollection.PlayerInGameInfo info = LANROREX_StaticData.GetCurPlayerInGameInfo();
		Assert.False(info.bNewRecord);
		Assert.Equal(1f, info.lTimeLaps[2], 1);
		Assert.Equal(1f, SaveDataManager.TrackResults["TRACK_5"].bestTime);
		Assert.Equal(0, SaveDataManager.TrackResults["TRACK_5"].podiumBeginer);
		Run(2f);
		Assert.Contains("[GUI_RaceEnd]", Show());
	}

	[Fact]
	public void CarSpeedsUpToMaxSpeedBrakesToAStopThenReversesAndHolds()
	{
		// A bare kart outside any scene: each Move call is one physics tick, applied without
		// stepping the host.
		CarController car = new GameObject("Kart").AddComponent<CarController>();
		Func<float> speed = () => Vector3.Dot(car.rigidbody.velocity, car.transform.forward);
		for (int i = 0; i < 200; i++)
		{
			car.Move(0f, 1f);
		}
		// Two hundred full-throttle ticks reach exactly MaxSpeed.
		Assert.Equal(car.MaxSpeed, speed());
		// A booster's push is cut back to the top speed.
		car.rigidbody.AddForce(car.transform.forward * 1000f);
		car.Move(0f, 1f);
		Assert.Equal(car.MaxSpeed, speed());
		car.Move(0f, -1f);
		// One brake tick takes fBrake * fixedDeltaTime off the forward speed.
		Assert.Equal(car.MaxSpeed - car.fBrake * Time.fixedDeltaTime, speed(), 4);
		while (speed() > 0f)
		{
			car.Move(0f, -1f);
		}
		float fStopped = speed();
		car.Move(0f, -1f);
		// Once the kart is stopped, reverse builds speed at the acceleration rate rather than the
		// brake rate.
		Assert.Equal(fStopped - car.fAcceleration * Time.fixedDeltaTime, speed(), 4);
		for (int i = 0; i < 200; i++)
		{
			car.Move(0f, -1f);
		}
		Assert.Equal(-car.MaxSpeed, speed());
		car.Move(1f, -1f);
		// Starting from a heading of 0, one tick of full right steer turns by fSteerSpeed *
		// fixedDeltaTime degrees, even while reversing.
		Assert.Equal(car.fSteerSpeed * Time.fixedDeltaTime, Yaw(car.transform), 3);
		car.stopTheCar = true;
		car.Move(0f, 1f);
		// stopTheCar zeroes the speed even under full throttle.
		Assert.Equal(0f, car.CurrentSpeed);
	}

	[Fact]
	public void ProgressFollowsAnAIKartLapAfterLapAndGivesItsRespawnPoint()
	{
		StartRace();
		CarController hugo = race.tScrptIACars[0];
		WaypointProgressTrackerRace tracker = hugo.GetComponent<WaypointProgressTrackerRace>();
		IALapCount lapCount = hugo.GetComponent<IALapCount>();
		WaypointCircuit circuit = Find<WaypointCircuit>();
		// Twenty seconds give one AI lap of 14 to 18 s; progress keeps counting past the circuit's
		// length instead of wrapping.
		Run(20f);
		Assert.Equal(1, lapCount.lapCount);
		Assert.InRange(lapCount.BestTimeLap, 14f, 18f);
		Assert.True(tracker.ProgressDistance > circuit.Length);
		WaypointCircuit.RoutePoint point = tracker.getRespawnPoint();
		Assert.True(Vector3.Distance(point.position, hugo.transform.position) < 3f);
		Assert.Equal(circuit.GetRoutePoint(tracker.ProgressDistance).direction, point.direction);
		// Touching the line again within the lap counts nothing.
		GameObject.Find("LineLap").SendMessage("OnTriggerEnter", hugo.transform.Find("MainCollider").GetComponent<Collider>());
		// A second trigger from the lap line within the same lap leaves the count at 1.
		Assert.Equal(1, lapCount.lapCount);
	}
}
