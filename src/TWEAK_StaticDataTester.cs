/*
 * Seeds the shared static data store with test content and fakes the menu's platform calls, so the
 * menus can run without a real backend. On its first enable, the object is kept across scene
 * loads, subscribes to the store's menu events and fills in three difficulties, six tracks, their
 * scenes, a local player result and a selected track and difficulty. Any later copy finds a
 * difficulty already selected and destroys itself. The main menu and connect requests are answered
 * after short coroutine delays, and share requests are answered at once.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using StaticDataCollection;

/// <summary>
/// Fills LANROREX_StaticData with test difficulties, tracks, scenes and players, and answers the menu's
/// requests for connect, share and main menu with simulated results.
/// </summary>
public class TWEAK_StaticDataTester : MonoBehaviour {

	// Update is called once per frame
	private void Update () {
		// Unity also reports the Android back button as Escape, so this quits from that button
		// too.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	private void OnEnable() {
		// The object survives scene loads so that its event handlers and delayed coroutines stay
		// alive after the menu switches to the "InGame" scene.
		DontDestroyOnLoad(gameObject);
		//if already created by gameflow when access main menu in game
		if(LANROREX_StaticData.GetCurSelectedDifficulty() == null) {
            // The store keeps this scene name for the main menu.
            LANROREX_StaticData.sMainMenuSceneName = "MainMenu";


            // These handlers are added only on the first instance. A duplicate's OnDisable removes
            // nothing, because a delegate matches only the same method on the same target object.
            LANROREX_StaticData.evtMenuAskForFbConnect += OnAskForFacebookConnect;
			LANROREX_StaticData.evtMenuMainReady += OnMainMenuReady;
			LANROREX_StaticData.evtMenuAskForShare += OnAskForShare;

			//difficulties
			LANROREX_StaticData.AddDifficulty("beginner", true);
			LANROREX_StaticData.AddDifficulty("professional", true);
			LANROREX_StaticData.AddDifficulty("expert", false);
			LANROREX_StaticData.updateAvailable = true;
			// The list is read after all three difficulties are added, so the scene loop below
			// sees all three of them.
			List<StaticDataCollection.Difficulty> lAllDifficulties = LANROREX_StaticData.GetAllDifficulties();

			//tracks
			int iNbTrack = 6;
			// This builds track names TRACK_0 to TRACK_5, with the loop index as the third
			// argument. The same strings are looked up by getTrack, AddScene and the AddPlayer
			// calls, so renaming one breaks those lookups.
			for(int iTrack = 0; iTrack < iNbTrack; ++iTrack) {
				LANROREX_StaticData.AddTrack("TRACK_" + iTrack, true, iTrack);
			}

			//scenes
			for (int iDif = 0; iDif < lAllDifficulties.Count; ++iDif) {
				// The loops add 3 difficulties × 6 tracks × 2 modes = 36 entries. Every entry
				// points to the single scene "InGame".
				for (int iTrack = 0; iTrack < iNbTrack; ++iTrack) {
					LANROREX_StaticData.AddScene(lAllDifficulties[iDif].sDifficulty, "training", "TRACK_" + iTrack, "InGame");
					LANROREX_StaticData.AddScene(lAllDifficulties[iDif].sDifficulty, "race", "TRACK_" + iTrack, "InGame");
				}
			}

			//no fb contact
			LANROREX_StaticData.SetFacebookConnectStatus(false);

			// The id "player" is the key the connect coroutine reuses for the local player's
			// leaderboard rows.
			PlayerInGameInfo lInfo = new PlayerInGameInfo(3, 0, 1757f, 5, 5, "player", "Alex Martin", true);
			// A new list replaces whatever the constructor put in lTimeLaps, leaving exactly three
			// lap times.
			lInfo.lTimeLaps = new List<float>();
			lInfo.lTimeLaps.Add(2547f);
			lInfo.lTimeLaps.Add(2247f);
			lInfo.lTimeLaps.Add(2112f);
			LANROREX_StaticData.SetCurPlayerInGameInfo(lInfo);

			// The track is selected before the difficulty on purpose. The selected difficulty is
			// the marker that the null check above reads, so it has to be set last, after all
			// other seeding is done.
			LANROREX_StaticData.SetCurSelectectedTrack (LANROREX_StaticData.getTrack ("TRACK_0"));
			LANROREX_StaticData.SetCurSelectedDifficulty(LANROREX_StaticData.GetDifficultyByName("beginner"));
		}
		else {
			// A scene that holds another copy of this object, for example the main menu reached
			// from in game, lands here. That copy is removed, so the data is never seeded twice.
			// Re-enabling the surviving object after a disable also takes this branch.
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The handlers are removed so that the static store keeps no delegates pointing at a destroyed
	/// object.
	/// </summary>
	private void OnDisable() {
		LANROREX_StaticData.evtMenuAskForFbConnect -= OnAskForFacebookConnect;
		LANROREX_StaticData.evtMenuMainReady -= OnMainMenuReady;
		LANROREX_StaticData.evtMenuAskForShare -= OnAskForShare;
	}

	private void OnMainMenuReady() {
		// The half-second wait holds back ShowMainMenu until after the ready notification has
		// returned.
		StartCoroutine(DelayShowMainMenu(0.5f));
	}

	private IEnumerator DelayShowMainMenu(float _fDelay) {
		// WaitForSeconds counts scaled time, so this call waits forever if Time.timeScale is 0.
		// The same applies to the connect delay.
		yield return new WaitForSeconds(_fDelay);
		LANROREX_StaticData.ShowMainMenu();
	}

	private void OnAskForShare(ShareType _shareType) {
		// The share type is ignored. Every request is reported as a completed share right away.
		LANROREX_StaticData.PlayerHasShareOnFb();
	}

	private void OnAskForFacebookConnect() {
		// The two-second delay stands in for a network round trip before the connect result
		// arrives.
		StartCoroutine(DelayFbConnect(2f));
	}

	private IEnumerator DelayFbConnect(float _fDelay){
		yield return new WaitForSeconds(_fDelay);
		// The "player" id matches the one given to PlayerInGameInfo, so these rows belong to the
		// local player. Each id gets one friends' row (AddPlayer) per track.
		LANROREX_StaticData.AddPlayer("TRACK_0", 1542f, 1548f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 4, 5);
		LANROREX_StaticData.AddPlayer("TRACK_1", 1245f, 1004f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 1, 1, 1, 1);
		LANROREX_StaticData.AddPlayer("TRACK_2", 768f, 457f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_3", 1456f, 1574f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_4", 1456f, 1574f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_5", 1456f, 1574f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);

		// Each of the five ids covers all six tracks here, which gives 30 friends' rows in total.
		LANROREX_StaticData.AddPlayer("TRACK_0", 1552f, 1558f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 1, 1, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_1", 1255f, 1014f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_2", 778f, 467f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_3", 1466f, 1584f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 1, 1, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_4", 1466f, 1584f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 1, 1, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_5", 1466f, 1584f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 1, 1, 0, 0);
		
		LANROREX_StaticData.AddPlayer("TRACK_0", 1552f, 1558f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_1", 1255f, 1014f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_2", 778f, 467f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_3", 1466f, 1584f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_4", 1466f, 1584f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_5", 1466f, 1584f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 4, 4, 0, 0);
		
		LANROREX_StaticData.AddPlayer("TRACK_0", 1562f, 1568f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_1", 1265f, 1024f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_2", 788f, 477f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_3", 1476f, 1594f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_4", 1476f, 1594f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_5", 1476f, 1594f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		
		LANROREX_StaticData.AddPlayer("TRACK_0", 1652f, 1658f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_1", 1355f, 1114f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_2", 878f, 567f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 1, 1, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_3", 1566f, 1684f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_4", 1566f, 1684f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayer("TRACK_5", 1566f, 1684f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 2, 2, 0, 0);
		
		// AddPlayerGeneral fills a second, separate list. The local player's rows copy the values
		// used above for its AddPlayer rows, except that the last two numbers are zero on every
		// track.
		LANROREX_StaticData.AddPlayerGeneral("TRACK_0", 1542f, 1548f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_1", 1245f, 1004f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 1, 1, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_2", 768f, 457f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_3", 1456f, 1574f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_4", 1456f, 1574f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_5", 1456f, 1574f, "player", "Moi", "http://avatars.example/user1/picture?type=square", 0, 0, 0, 0);
		
		// Only TRACK_0 and TRACK_1 get rows for this id in this list, so the list holds 26 rows
		// against the 30 above.
		LANROREX_StaticData.AddPlayerGeneral("TRACK_0", 1552f, 1558f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 1, 1, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_1", 1255f, 1014f, "fbId1254", "Anna B", "http://avatars.example/user2/picture?type=square", 0, 0, 0, 0);
		
		LANROREX_StaticData.AddPlayerGeneral("TRACK_0", 1552f, 1558f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_1", 1255f, 1014f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_2", 778f, 467f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 2, 4, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_3", 1466f, 1584f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_4", 1466f, 1584f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_5", 1466f, 1584f, "fbId1474", "Mark T", "http://avatars.example/user3/picture?type=square", 4, 4, 0, 0);
		
		LANROREX_StaticData.AddPlayerGeneral("TRACK_0", 1562f, 1568f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_1", 1265f, 1024f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_2", 788f, 477f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_3", 1476f, 1594f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_4", 1476f, 1594f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_5", 1476f, 1594f, "fbId1144", "Paul R", "http://avatars.example/user4/picture?type=square", 3, 3, 0, 0);
		
		LANROREX_StaticData.AddPlayerGeneral("TRACK_0", 1652f, 1658f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 4, 4, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_1", 1355f, 1114f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 3, 3, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_2", 878f, 567f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 1, 1, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_3", 1566f, 1684f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_4", 1566f, 1684f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 2, 2, 0, 0);
		LANROREX_StaticData.AddPlayerGeneral("TRACK_5", 1566f, 1684f, "fbId4744", "Hugo D", "http://avatars.example/user5/picture?type=square", 2, 2, 0, 0);
		
		// The status is set to connected before the result is reported, so anything reading the
		// status while handling the result already sees true and the filled player lists.
		LANROREX_StaticData.SetFacebookConnectStatus(true);
		// The connect call always succeeds here. No failure result is ever produced.
		LANROREX_StaticData.FbConnectResult(new FbError("SUCCESS", "FB_CONNECT_RESULT_SUCCESS"));
	}
}
