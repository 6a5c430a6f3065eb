///--------
/// File: Assets/Scripts/Tweaks/TWEAK_InGameFakeEvents.cs
/// Summary: Émule les événements de la bdd static data provenant de l'extérieur de l'application en général sur la page InGame
using UnityEngine;
using System.Collections;

/// <summary>
/// Stands in for the game that drives the in-game menu through LANROREX_StaticData: it seeds player
/// data on enable, answers each menu request by setting Time.timeScale and confirming it, and
/// counts the race time itself.
/// </summary>
public class TWEAK_InGameFakeEvents : MonoBehaviour 
{
	private void OnInGameMenuReady()
	{
		// The in-game menu is shown half a second after it reports ready, the opponents and the
		// pause button a second after; brake presses are only logged.
		StartCoroutine(DelayShowInGameMenu(0.5f));
		StartCoroutine(DelayAddPlayer(1.0f));
		// This handler is removed again in OnDisable along with the others.
		LANROREX_StaticData.evtBtnBrake += OnBtnBrake;
	}

	private void OnBtnBrake(bool _b)
	{
		Debug.Log (_b);
	}

	private IEnumerator DelayAddPlayer(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		// Registers five opponents on TRACK_0 with fixed values, then allows the pause button, so
		// pause becomes available only after the opponents exist.
		LANROREX_StaticData.AddPlayer("TRACK_0", 1542.0f, 1548.0f, "IA0", "Hugo Qwer qwerq qw qwerqwerqwer", "http://graph.facebook.com/0000000000/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_0", 1245.0f, 1004.0f, "IA1", "Tom K", "http://graph.facebook.com/0000000000/picture?type=square", 1, 1, 1, 1);
		LANROREX_StaticData.AddPlayer("TRACK_0", 768.0f, 457.0f, "IA2", "Ann L", "http://graph.facebook.com/0000000000/picture?type=square", 2, 2, 2, 2);
		LANROREX_StaticData.AddPlayer("TRACK_0", 1456.0f, 1574.0f, "IA3", "Max B", "http://graph.facebook.com/0000000000/picture?type=square", 3, 3, 3, 3);
		LANROREX_StaticData.AddPlayer("TRACK_0", 1456.0f, 1574.0f, "IA4", "Lea M", "http://graph.facebook.com/0000000000/picture?type=square", 4, 4, 4, 4);
		LANROREX_StaticData.MenuCanShowButtonPause(true);
	}

	/// <summary>
	/// Shows the in-game menu after the delay in scaled time; the 0.5 s passed from
	/// OnInGameMenuReady puts it before the opponents, which arrive at 1 s.
	/// </summary>
	private IEnumerator DelayShowInGameMenu(float _fDelay)
	{
		yield return new WaitForSeconds (_fDelay);
		LANROREX_StaticData.ShowInGameMenu();
	}

	private IEnumerator DelayShowEndMenu(float _fDelay)
	{
		yield return new WaitForSeconds (_fDelay);
		LANROREX_StaticData.ShowMenuEnd();
	}

	/// <summary>
	/// Restart, end, unpause and race-mode requests all reset Time.timeScale to 1 before
	/// confirming, which undoes any pause set by OnMenuAskForPause.
	/// </summary>
	private void OnMenuAskForRestart()
	{
		// menu restart demandé
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanRestart();
	}
	
	private void OnMenuAskForEnd()
	{
		// menu end demandé
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanEnd();
	}
	
	/// <summary>
	/// A time scale of 0 also makes Time.deltaTime 0, so the race time counted in Update stops
	/// while paused.
	/// </summary>
	private void OnMenuAskForPause()
	{
		// demande de pause
		Time.timeScale = 0.0f;
		LANROREX_StaticData.MenuCanPause();
	}
	
	private void OnMenuAskForUnPause()
	{
		// demande d'unPause
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanUnPause();
	}
	
	private void OnMenuAskForGoToRaceMode()
	{
		
		// demande d'accès au mode course
		Time.timeScale = 1.0f;
		LANROREX_StaticData.MenuCanGoToRaceMode();
	}	
	
	/// <summary>
	/// Confirms a share for any share type without sharing anything.
	/// </summary>
	private void OnAskForShare(StaticDataCollection.ShareType _shareType)
	{
		LANROREX_StaticData.PlayerHasShareOnFb();
	}

	/// <summary>
	/// Runs before any menu event can arrive: it registers a "player" entry on six tracks and sets
	/// the current in-game info, then subscribes to the menu events.
	/// </summary>
	private void OnEnable()
	{
		// écoute des events venant castagner l'état du jeu
		StaticDataCollection.PlayerInGameInfo playerInfo = new StaticDataCollection.PlayerInGameInfo(3, 0, 0.0f, 6, 6, "player", "Alex Sample", true);
		// The same player entry is added for TRACK_0 through TRACK_5 with equal time values, each
		// track with its own repeated integer.
		LANROREX_StaticData.AddPlayer("TRACK_0", 15.1f, 15.1f, "player", "Moi", "http://graph.facebook.com/0000000000/picture?type=square", 3, 3, 3, 3);
		LANROREX_StaticData.AddPlayer("TRACK_1", 15.1f, 15.1f, "player", "Moi", "http://graph.facebook.com/0000000000/picture?type=square", 1, 1, 1, 1);
		LANROREX_StaticData.AddPlayer("TRACK_2", 15.1f, 15.1f, "player", "Moi", "http://graph.facebook.com/0000000000/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_3", 15.1f, 15.1f, "player", "Moi", "http://graph.facebook.com/0000000000/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_4", 15.1f, 15.1f, "player", "Moi", "http://graph.facebook.com/0000000000/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_5", 15.1f, 15.1f, "player", "Moi", "http://graph.facebook.com/0000000000/picture?type=square", 0, 0, 0, 0);
		// Three laps, the fastest in the middle; a results page with three lap labels shows
		// 14.9999 as the best lap.
		playerInfo.lTimeLaps = new System.Collections.Generic.List<float>();
		playerInfo.lTimeLaps.Add(15.1f);
		playerInfo.lTimeLaps.Add(14.9999f);
		playerInfo.lTimeLaps.Add(16.0f);
		LANROREX_StaticData.SetCurPlayerInGameInfo(playerInfo);
		LANROREX_StaticData.evtMenuInGameReady += OnInGameMenuReady;
		LANROREX_StaticData.evtMenuAskForRestart += OnMenuAskForRestart;
		LANROREX_StaticData.evtMenuAskForEnd += OnMenuAskForEnd;
		LANROREX_StaticData.evtMenuAskForPause += OnMenuAskForPause;
		LANROREX_StaticData.evtMenuAskForUnPause += OnMenuAskForUnPause;
		LANROREX_StaticData.evtMenuAskForGoToRaceMode += OnMenuAskForGoToRaceMode;
		LANROREX_StaticData.evtMenuAskForShare += OnAskForShare;
	}
    

    private void Update()
    {
		// on écoute le chrono pendant le jeu
		StaticDataCollection.PlayerInGameInfo playerInfo = LANROREX_StaticData.GetCurPlayerInGameInfo();
		// The info is read, advanced by this frame's scaled time and written back, so the stored
		// race time grows every frame while this is enabled.
		playerInfo.fCurTime += Time.deltaTime;
		LANROREX_StaticData.SetCurPlayerInGameInfo(playerInfo);

		// Keys A and B press and release the brake button for testing.
		if (Input.GetKeyDown(KeyCode.A))
		{
			LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Brake, true);
		}
		if (Input.GetKeyDown(KeyCode.B))
		{
			LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Brake, false);
		}
    }

	/// <summary>
	/// Unsubscribes every handler added in OnEnable and in OnInGameMenuReady.
	/// </summary>
	private void OnDisable()
	{
		LANROREX_StaticData.evtMenuInGameReady -= OnInGameMenuReady;
		LANROREX_StaticData.evtMenuAskForRestart -= OnMenuAskForRestart;
		LANROREX_StaticData.evtMenuAskForEnd -= OnMenuAskForEnd;
		LANROREX_StaticData.evtMenuAskForPause -= OnMenuAskForPause;
		LANROREX_StaticData.evtMenuAskForUnPause -= OnMenuAskForUnPause;
		LANROREX_StaticData.evtMenuAskForGoToRaceMode -= OnMenuAskForGoToRaceMode;
		LANROREX_StaticData.evtMenuAskForShare -= OnAskForShare;
		LANROREX_StaticData.evtBtnBrake -= OnBtnBrake;
	}
}
