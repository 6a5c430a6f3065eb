using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The race that the in-game menu talks to (TWEAK_InGameFakeEvents stands in for it in the InGame
/// harness): it shows the menu, runs the countdown, releases the karts, times the player's laps and
/// ranks the player by progress; after the last lap it holds the player, saves a race result and
/// shows the end pages.
/// </summary>
public class RaceManager : MonoBehaviour
{
	#region Public Members
	public int totalLaps = 3;
	public CarController scrptPlayerCar;
	public CarController[] tScrptIACars;
	public CountDown scrptCountDown;
	public LapAccelerator scrptLapAccelerator;
	public FlaqueGenerator scrptFlaqueGenerator;

	/// <summary>
	/// Set once the player has done the last lap: the track pieces then give no more achievements.
	/// </summary>
	public bool _isOver = false;
	#endregion

	#region Private Members
	private StaticDataCollection.PlayerInGameInfo playerInfo;
	private bool bStarted = false;
	private float fStartTime = 0f;
	private float fLastLineTime = 0f;
	/// <summary>
	/// The AI karts that have done all their laps, in their order of arrival.
	/// </summary>
	private List<GameObject> lGoIAFinished = new List<GameObject>();
	#endregion

	/// <summary>
	/// Time.time when the karts were released.
	/// </summary>
	public float StartTime
	{
		get { return fStartTime; }
	}

	#region MonoBehaviour Methods
	/// <summary>
	/// The menu gets the player's info before it shows, and the karts wait on the grid until the
	/// countdown ends.
	/// </summary>
	private void OnEnable()
	{
		string sPlayerName = SaveDataManager.ProfileFacebook != null ? SaveDataManager.ProfileFacebook.first_name + " " + SaveDataManager.ProfileFacebook.last_name : "Player";
		playerInfo = new StaticDataCollection.PlayerInGameInfo(totalLaps, 0, 0f, 1 + tScrptIACars.Length, 1, "player", sPlayerName, false);
		LANROREX_StaticData.SetCurPlayerInGameInfo(playerInfo);
		HoldKarts(true);
		LANROREX_StaticData.evtMenuInGameReady += OnInGameMenuReady;
		LANROREX_StaticData.evtMenuAskForRestart += OnMenuAskForRestart;
		LANROREX_StaticData.evtMenuAskForEnd += OnMenuAskForEnd;
		LANROREX_StaticData.evtMenuAskForPause += OnMenuAskForPause;
		LANROREX_StaticData.evtMenuAskForUnPause += OnMenuAskForUnPause;
		LANROREX_StaticData.evtMenuAskForGoToRaceMode += OnMenuAskForGoToRaceMode;
	}

	private void OnDisable()
	{
		LANROREX_StaticData.evtMenuInGameReady -= OnInGameMenuReady;
		LANROREX_StaticData.evtMenuAskForRestart -= OnMenuAskForRestart;
		LANROREX_StaticData.evtMenuAskForEnd -= OnMenuAskForEnd;
		LANROREX_StaticData.evtMenuAskForPause -= OnMenuAskForPause;
		LANROREX_StaticData.evtMenuAskForUnPause -= OnMenuAskForUnPause;
		LANROREX_StaticData.evtMenuAskForGoToRaceMode -= OnMenuAskForGoToRaceMode;
	}

	/// <summary>
	/// Green light releases the karts and starts the clock; from then on the menu gets the time and
	/// the rank each frame until the player finishes.
	/// </summary>
	private void Update()
	{
		if (!bStarted && scrptCountDown.finished)
		{
			bStarted = true;
			fStartTime = Time.time;
			HoldKarts(false);
			LANROREX_StaticData.MenuCanShowButtonPause(true);
		}
		if (bStarted && !_isOver)
		{
			playerInfo.fCurTime = Time.time - fStartTime;
			playerInfo.iRank = GetRank();
			LANROREX_StaticData.SetCurPlayerInGameInfo(playerInfo);
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// The player has done lap _iLap: its time goes to the lap list, the karts may go faster and new
	/// puddles appear; the last lap ends the race.
	/// </summary>
	public void PlayerPassLine(int _iLap)
	{
		float fTime = Time.time - fStartTime;
		playerInfo.lTimeLaps.Add(fTime - fLastLineTime);
		fLastLineTime = fTime;
		playerInfo.iNbRoundDone = _iLap;
		scrptLapAccelerator.applyNewSpeed(scrptPlayerCar, _iLap);
		scrptFlaqueGenerator.generateFlaque(_iLap);
		if (_iLap >= totalLaps)
		{
			EndRace(fTime);
		}
	}

	/// <summary>
	/// An AI kart has done all its laps: it stops past the line and its result joins the track's
	/// players, once per kart.
	/// </summary>
	public void IAPassEndLine(GameObject _goIA)
	{
		if (lGoIAFinished.Contains(_goIA))
		{
			return;
		}
		lGoIAFinished.Add(_goIA);
		_goIA.GetComponent<CarController>().stopTheCar = true;
		LANROREX_StaticData.AddPlayer(LANROREX_StaticData.GetCurSelectectedTrack().sTrackId, _goIA.GetComponent<IALapCount>().BestTimeLap, Time.time - fStartTime, "IA" + _goIA.name, _goIA.name, string.Empty, lGoIAFinished.Count, 0, 0, 0);
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// In race mode the result is saved (podium 0 is a win) and is a new record when the track had
	/// no saved time yet or a slower one.
	/// </summary>
	private void EndRace(float _fTime)
	{
		_isOver = true;
		scrptPlayerCar.stopTheCar = true;
		playerInfo.fCurTime = _fTime;
		playerInfo.iRank = GetRank();
		if (LANROREX_StaticData.curSelectedMode == "race")
		{
			string sTrackId = LANROREX_StaticData.GetCurSelectectedTrack().sTrackId;
			playerInfo.bNewRecord = !SaveDataManager.TrackResults.ContainsKey(sTrackId) || _fTime < SaveDataManager.TrackResults[sTrackId].bestTime;
			SaveDataManager.SaveResult(sTrackId, _fTime, LANROREX_StaticFunctions.GetMinValueInList(playerInfo.lTimeLaps), playerInfo.iRank - 1);
		}
		LANROREX_StaticData.SetCurPlayerInGameInfo(playerInfo);
		LANROREX_StaticData.ShowMenuEnd();
	}

	/// <summary>
	/// 1 plus the AI karts that have finished or are further along the route than the player.
	/// </summary>
	private int GetRank()
	{
		float fPlayerProgress = scrptPlayerCar.GetComponent<WaypointProgressTrackerRace>().ProgressDistance;
		int iRank = 1;
		foreach (CarController scrptIACar in tScrptIACars)
		{
			if (lGoIAFinished.Contains(scrptIACar.gameObject) || scrptIACar.GetComponent<WaypointProgressTrackerRace>().ProgressDistance > fPlayerProgress)
			{
				iRank++;
			}
		}
		return iRank;
	}

	private void HoldKarts(bool _bHold)
	{
		scrptPlayerCar.stopTheCar = _bHold;
		foreach (CarController scrptIACar in tScrptIACars)
		{
			scrptIACar.stopTheCar = _bHold;
		}
	}
	#endregion

	#region Handler
	private void OnInGameMenuReady()
	{
		StartCoroutine(DelayShowInGameMenu(0.5f));
	}

	/// <summary>
	/// The menu's screens hide themselves 0.2 s after they are set up, so the in-game screen is
	/// shown after that, and the countdown lights up with it.
	/// </summary>
	private IEnumerator DelayShowInGameMenu(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		LANROREX_StaticData.ShowInGameMenu();
		scrptCountDown.StartCount();
	}

	/// <summary>
	/// Each request sets the time scale first and then confirms to the menu: pause stops the time,
	/// every other request lets it run again.
	/// </summary>
	private void OnMenuAskForRestart()
	{
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanRestart();
	}

	private void OnMenuAskForEnd()
	{
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanEnd();
	}

	private void OnMenuAskForPause()
	{
		Time.timeScale = 0.0f;
		LANROREX_StaticData.MenuCanPause();
	}

	private void OnMenuAskForUnPause()
	{
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanUnPause();
	}

	private void OnMenuAskForGoToRaceMode()
	{
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanGoToRaceMode();
	}
	#endregion
}
