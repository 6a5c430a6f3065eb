/*
 * Keeps the game's shared static state and acts as a static event hub through which menu and race
 * code signal each other. The state covers tracks, difficulties, per-track player results in two
 * separate tables, scene names, the Facebook status and the current selections. Storage is created
 * lazily by CheckDictionariesAreCreated, which every add and delete method calls; lookups that
 * skip it need some add to have run first, or they dereference a null collection. Each public
 * player operation has a plain and a General variant that share one private implementation and
 * differ only in the table they pass. Setters store their value before raising the matching event,
 * so handlers that read the getter see the new value.
 */
using System;
using System.Collections.Generic;
using StaticDataCollection;
using UnityEngine;

public class LANROREX_StaticData : MonoBehaviour
{
	#region events
	/// <summary>
	/// Every event below that is raised goes through a wrapper that checks for null first, so raising
	/// one with no subscribers does nothing. Handlers run synchronously in subscription order.
	/// </summary>
	public static EventPlayer evtPlayerAdded;
	public static EventPlayer evtPlayerDeleted;
	public static EventTrack evtTrackAdded;
	public static EventTrack evtTrackDeleted;
	public static EventTrack evtCurSelectedTrackChanged; 
	public static EventTrack evtCurSelectedTrackGeneralChanged;
	public static EventBool evtFacebookStatusChanged;
	public static EventDifficulty evtCurSelectedDifficultyChanged;
	public static EventPlayerInGame evtPlayerInGameInfoChanged;
	public static EventSimple evtMenuAskForFbConnect;
	public static EventEnum evtMenuAskForShare;
	public static EventSimple evtMenuAskForTrophy;
	public static EventSimple evtMenuMainReady;
	public static EventSimple evtMenuInGameReady;
	public static EventSimple evtMenuAskForPause;
	public static EventSimple evtMenuAskForUnPause;
	public static EventSimple evtMenuAskForRestart;
	public static EventSimple evtMenuAskForEnd;
	public static EventSimple evtMenuAskForGoToRaceMode;
	public static EventSimple evtMenuAskForDownloadUpdate;
	public static EventBool evtMenuAskForSoundStateChange;
	public static EventBool evtBtnBrake;
	public static EventBool evtBtnLeft;
	public static EventBool evtBtnRight;
	public static EventString evtGA;
	public static EventBounds evtBndsButton;
	public static EventFbError evtFbConnectResult;
	public static EventSimple evtMenuMainCanBeShown;
	public static EventSimple evtMenuInGameCanBeShown;
	public static EventSimple evtFbHasShare;
	public static EventSimple evtMenuEndCanBeShown;
	public static EventSimple evtMenuCanRestart;
	public static EventSimple evtMenuCanUnPause;
	public static EventSimple evtMenuCanPause;
	public static EventSimple evtMenuCanEnd;
	public static EventSimple evtMenuCanGoToRaceMode;
	public static EventBool evtShowButtonPause;
	public static EventEnumButtonType evtMenuCanPressButton;
	public static EventEnumButtonType evtMenuCanShowHelp;
	#endregion
	
	public static string sMainMenuSceneName;

	/// <summary>
	/// Player results keyed by track id, then player id, so a player has at most one entry per
	/// track. Filled through the public AddPlayer, read by GetPlayer, GetAllPlayers and the sorted
	/// getters.
	/// </summary>
	static Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> dPlayerInfosByTrack; 
	/// <summary>
	/// Same shape as dPlayerInfosByTrack but separate contents, used only by the General variants;
	/// one player can have an entry in both tables.
	/// </summary>
	static Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> dPlayerInfosGeneralByTrack;
	/// <summary>
	/// Scene names keyed by difficulty, then mode, then track id. Starts null and is created by
	/// CheckDictionariesAreCreated, which AddScene calls first.
	/// </summary>
	static Dictionary<string, Dictionary<string, Dictionary<string, string>>> dSceneNames = null; 
	/// <summary>
	/// Written only by SetFacebookConnectStatus, which also raises evtFacebookStatusChanged.
	/// </summary>
	static bool bIsFacebookConnected;
	/// <summary>
	/// Only PlayerHasShareOnFb writes this, and it always writes true.
	/// </summary>
	static bool bPlayerHasShared;
	/// <summary>
	/// Plain holder: unlike the track and difficulty selections, changing it raises no event.
	/// </summary>
	static string sCurSelectedMode;

	/// <summary>
	/// Tracks keyed by sTrackId. Dictionary order is not used for display;
	/// GetAllTracksSortedByIndice supplies the ordering.
	/// </summary>
	static Dictionary<string, Track> dAllTracks;
	/// <summary>
	/// Kept in insertion order. Index 0 is the default returned by GetCurSelectedDifficulty, and
	/// duplicates are not rejected.
	/// </summary>
	static List<Difficulty> lAllDifficulties;
	static Difficulty curSelectedDifficulty;
	/// <summary>
	/// The two track selections are independent; each falls back on first read to the track with
	/// the lowest iIndice.
	/// </summary>
	static Track curSelectedTrack;
	static Track curSelectedTrackGeneral;

	static PlayerInGameInfo curPlayerInGameInfo;
	static bool bUpdateAvailable;
	static string sAndroidUrl;
	static string sIosUrl;
	static string sCurDeviceMarketUrl;
	
	public static string curSelectedMode
	{
		get{ return sCurSelectedMode; }
		set{ sCurSelectedMode = value; }
	}
	public static bool updateAvailable
	{
		get{ return bUpdateAvailable; }
		set{ bUpdateAvailable = value; }
	}
	public static string androidUrl
	{
		get{ return sAndroidUrl; }
		set{ sAndroidUrl = value; }
	}
	public static string iosUrl
	{
		get{ return sIosUrl; }
		set{ sIosUrl = value; }
	}
	/// <summary>
	/// The store page of the platform the game runs on, set by ConfigReader.
	/// </summary>
	public static string curDeviceMarketUrl
	{
		get{ return sCurDeviceMarketUrl; }
		set{ sCurDeviceMarketUrl = value; }
	}
	
	#region PlayerInGame
	/// <summary>
	/// Any value, null included, is stored and passed to evtPlayerInGameInfoChanged unchanged.
	/// </summary>
	public static void SetCurPlayerInGameInfo(PlayerInGameInfo _playerInGameInfo)
	{
		curPlayerInGameInfo = _playerInGameInfo;
		if (evtPlayerInGameInfoChanged != null)
		{
			evtPlayerInGameInfoChanged(curPlayerInGameInfo);
		}
	}
	public static PlayerInGameInfo GetCurPlayerInGameInfo()
	{
		return curPlayerInGameInfo;
	}
	#endregion
	
	#region SceneName
	/// <summary>
	/// Walks down difficulty, then mode, then track id and creates whichever level is missing, so
	/// the call can come in any order. An existing entry is overwritten, so the last call wins:
	/// AddScene("expert","race","t1","A") followed by AddScene("expert","race","t1","B") leaves
	/// "B".
	/// </summary>
	public static void AddScene(string _sDifficulty, string _sMode, string _sTrackId, string _sSceneName)
	{
		CheckDictionariesAreCreated();
		if (dSceneNames.ContainsKey(_sDifficulty))
		{
			if (!dSceneNames[_sDifficulty].ContainsKey(_sMode))
			{
				Dictionary<string, string> dScenesById = new Dictionary<string, string>();
				dScenesById.Add(_sTrackId, _sSceneName);
				dSceneNames[_sDifficulty].Add(_sMode, dScenesById);
			}
			else if (dSceneNames[_sDifficulty][_sMode].ContainsKey(_sTrackId))
			{
				dSceneNames[_sDifficulty][_sMode][_sTrackId] = _sSceneName;
			}
			else
			{
				dSceneNames[_sDifficulty][_sMode].Add(_sTrackId, _sSceneName);
			}
		}
		else
		{
			Dictionary<string, Dictionary<string, string>> dModeById = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string> dScenesById = new Dictionary<string, string>();
			dScenesById.Add(_sTrackId, _sSceneName);
			dModeById.Add(_sMode, dScenesById);
			dSceneNames.Add(_sDifficulty, dModeById); 
		}
	}
	/// <summary>
	/// Reads the three levels through the indexer with no checks, so any missing key throws
	/// KeyNotFoundException. Before the first AddScene the table itself is null.
	/// </summary>
	public static string GetSceneName(string _sDifficulty, string _sMode, string _sTrackId)
	{
		return dSceneNames[_sDifficulty][_sMode][_sTrackId]; 
	}
	#endregion

	#region menu_events
	/// <summary>
	/// This method and the ones below only forward to their event and store nothing, so a request
	/// raised while no handler is subscribed has no effect.
	/// </summary>
	public static void AskForFbConnect()
	{
		if (evtMenuAskForFbConnect != null)
		{
			evtMenuAskForFbConnect();
		}
	}
	
	public static void AskForShare(ShareType _shareType)
	{
		if (evtMenuAskForShare != null)
		{
			evtMenuAskForShare(_shareType);
		}
	}
	
	public static void AskForFbTrophy()
	{
		if (evtMenuAskForTrophy != null)
		{
			evtMenuAskForTrophy();
		}
	}
	
	public static void MenuMainReady()
	{
		if (evtMenuMainReady != null)
		{
			evtMenuMainReady();
		}
	}
	
	public static void MenuInGameReady()
	{
		if (evtMenuInGameReady != null)
		{
			evtMenuInGameReady();
		}
	}
	
	public static void AskForPause()
	{
		if (evtMenuAskForPause != null)
		{
			evtMenuAskForPause();
		}
	}
	
	public static void AskForUnPause()
	{
		if (evtMenuAskForUnPause != null)
		{
			evtMenuAskForUnPause();
		}
	}
	
	public static void AskForRestart()
	{
		if (evtMenuAskForRestart != null)
		{
			evtMenuAskForRestart();
		}
	}
	
	public static void AskForEnd()
	{
		if (evtMenuAskForEnd != null)
		{
			evtMenuAskForEnd();
		}
	}
	public static void AskForGoToRaceMode()
	{
		if (evtMenuAskForGoToRaceMode != null)
		{
			evtMenuAskForGoToRaceMode();
		}
	}
	public static void AskForDownloadUpdate()
	{
		if (evtMenuAskForDownloadUpdate != null)
		{
			evtMenuAskForDownloadUpdate();
		}
	}
	
	public static void MenuAskForSoundStateChange(bool _bState)
	{
		if (evtMenuAskForSoundStateChange != null)
		{
			evtMenuAskForSoundStateChange(_bState);
		}
	}

	public static void MenuGoLeft(bool _b)
	{
		if (evtBtnLeft != null) 
		{
			evtBtnLeft(_b);
		}
	}

	public static void MenuGoRight(bool _b)
	{
		if (evtBtnRight != null) 
		{
			evtBtnRight(_b);
		}
	}

	public static void MenuBrake(bool _b)
	{
		if (evtBtnBrake != null) 
		{
			evtBtnBrake(_b);
		}
	}

	public static void MenuEventGA(string _s)
	{
		if (evtGA != null) 
		{
			evtGA(_s);
		}
	}

	/// <summary>
	/// Hands the button's type and its Rect together to evtBndsButton, so a handler can tell which
	/// button the area belongs to.
	/// </summary>
	public static void MenuSendBounds(ButtonType _btnType, Rect _bnds)
	{
		if (evtBndsButton != null)
		{
			evtBndsButton(_btnType, _bnds);
		}
	}
	#endregion
	
	#region static_events
	public static void FbConnectResult(FbError _error)
	{
		if (evtFbConnectResult != null)
		{
			evtFbConnectResult(_error);
		}
	}
	public static void ShowMainMenu()
	{
		if (evtMenuMainCanBeShown != null)
		{
			evtMenuMainCanBeShown();
		}
	}
	public static void ShowInGameMenu()
	{
		if (evtMenuInGameCanBeShown != null)
		{
			evtMenuInGameCanBeShown();
		}
	}
	
	public static void ShowMenuEnd()
	{
		if (evtMenuEndCanBeShown != null)
		{
			evtMenuEndCanBeShown();
		}
	}

	/// <summary>
	/// Needs a difficulty named exactly "expert" to be registered: GetDifficultyByName returns null
	/// otherwise, and setting the flag on null throws. The unlock and the shared flag are written
	/// before the event fires, so handlers already see both.
	/// </summary>
	public static void PlayerHasShareOnFb()
	{
		GetDifficultyByName("expert").bIsUnlocked = true;
		bPlayerHasShared = true;
		if (evtFbHasShare != null)
		{
			evtFbHasShare();
		}
	}
	
	public static void MenuCanUnPause()
	{
		if (evtMenuCanUnPause != null)
		{
			evtMenuCanUnPause();
		}
	}
	public static void MenuCanPause()
	{
		if (evtMenuCanPause != null)
		{
			evtMenuCanPause();
		}
	}
	
	public static void MenuCanRestart()
	{
		if (evtMenuCanRestart != null)
		{
			evtMenuCanRestart();
		}
	}
	
	public static void MenuCanEnd()
	{
		if (evtMenuCanEnd != null)
		{
			evtMenuCanEnd();
		}
	}
	public static void MenuCanGoToRaceMode()
	{
		if (evtMenuCanGoToRaceMode != null)
		{
			evtMenuCanGoToRaceMode();
		}
	}
	public static void MenuCanShowButtonPause(bool _bShow)
	{
		if (evtShowButtonPause != null)
		{
			evtShowButtonPause(_bShow);
		}
	}
	
	public static void MenuCanPressButton(ButtonType _buttonType, bool _bIsPressed)
	{
		if (evtMenuCanPressButton != null)
		{
			evtMenuCanPressButton(_buttonType, _bIsPressed);
		}
	}

	public static void MenuCanShowHelp(ButtonType _buttonType, bool _show)
	{
		if (evtMenuCanShowHelp != null)
		{
			evtMenuCanShowHelp(_buttonType, _show);
		}
	}
	#endregion
	
	#region player_management
	/// <summary>
	/// Builds a PlayerTrackInfo from the arguments and stores it in the plain table. The returned
	/// object is the same instance that is stored, so later changes to it show up in lookups.
	/// </summary>
	public static StaticDataCollection.PlayerTrackInfo AddPlayer(string _sTrackId, float _fTrackBestLap, float _fTrackBestRace, string _sPlayerId, string _sPlayerName, string _sProfilImgUrl, int _iRank, int _iPodiumBeginner, int _iPodiumProfessional, int _iPodiumExpert)
	{
		StaticDataCollection.PlayerTrackInfo playerInfo = new StaticDataCollection.PlayerTrackInfo(_sTrackId, _fTrackBestLap, _fTrackBestRace, _sPlayerId, _sPlayerName, _sProfilImgUrl, _iRank, _iPodiumBeginner, _iPodiumProfessional, _iPodiumExpert);
		// Created before the table is handed over: in TestSave the saved results are the first players.
		CheckDictionariesAreCreated();
		AddPlayer(playerInfo, dPlayerInfosByTrack);
		return playerInfo;
	}
	
	/// <summary>
	/// Same as AddPlayer but writes only to the General table; the plain table is not touched.
	/// </summary>
	public static StaticDataCollection.PlayerTrackInfo AddPlayerGeneral(string _sTrackId, float _fTrackBestLap, float _fTrackBestRace, string _sPlayerId, string _sPlayerName, string _sProfilImgUrl, int _iRank, int _iPodiumBeginner, int _iPodiumProfessional, int _iPodiumExpert)
	{
		StaticDataCollection.PlayerTrackInfo playerInfo = new StaticDataCollection.PlayerTrackInfo(_sTrackId, _fTrackBestLap, _fTrackBestRace, _sPlayerId, _sPlayerName, _sProfilImgUrl, _iRank, _iPodiumBeginner, _iPodiumProfessional, _iPodiumExpert);
		CheckDictionariesAreCreated();
		AddPlayer(playerInfo, dPlayerInfosGeneralByTrack);
		return playerInfo;
	}

	/// <summary>
	/// Upserts by sTrackId, then sPlayerId. A second call for the same pair replaces the earlier
	/// object instead of merging fields. A null id throws from Dictionary.
	/// </summary>
	static void AddPlayer(StaticDataCollection.PlayerTrackInfo _playerTrackInfo, Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> _dPlayerInfosByTrack)
	{
		CheckDictionariesAreCreated();
		if (_dPlayerInfosByTrack.ContainsKey(_playerTrackInfo.sTrackId))
		{
			if (_dPlayerInfosByTrack[_playerTrackInfo.sTrackId].ContainsKey(_playerTrackInfo.sPlayerId))
			{
				_dPlayerInfosByTrack[_playerTrackInfo.sTrackId][_playerTrackInfo.sPlayerId] = _playerTrackInfo;
			}
			else
			{
				_dPlayerInfosByTrack[_playerTrackInfo.sTrackId].Add(_playerTrackInfo.sPlayerId, _playerTrackInfo);
			}
		}
		else
		{
			Dictionary<string, StaticDataCollection.PlayerTrackInfo> dPlayerInfo = new Dictionary<string, StaticDataCollection.PlayerTrackInfo>();
			dPlayerInfo.Add(_playerTrackInfo.sPlayerId, _playerTrackInfo);
			_dPlayerInfosByTrack.Add(_playerTrackInfo.sTrackId, dPlayerInfo);
		}

		// Raised for both inserts and replacements and for both tables, with nothing that tells
		// the handler which case or table applied.
		if (evtPlayerAdded != null)
		{
			evtPlayerAdded(_playerTrackInfo);
		}
	}

	/// <summary>
	/// Picks the podium count that matches the current difficulty's name. For example, with
	/// "professional" selected it returns iPodiumProfessional. Any other name gives 0, and with no
	/// difficulties registered the current difficulty is null and the call throws.
	/// </summary>
	public static int GetPodiumByDifficultyForPlayer(StaticDataCollection.PlayerTrackInfo _player)
	{
		switch (GetCurSelectedDifficulty().sDifficulty)
		{
		case "beginner":
			return _player.iPodiumBeginner;
		case "professional":
			return _player.iPodiumProfessional;
		case "expert":
			return _player.iPodiumExpert;
		}
		return 0;
	}

	public static bool DeletePlayer(StaticDataCollection.PlayerTrackInfo _playerTrackInfo)
	{
		CheckDictionariesAreCreated();
		return DeletePlayer(_playerTrackInfo, dPlayerInfosByTrack);
	}
	
	public static bool DeletePlayerGeneral(StaticDataCollection.PlayerTrackInfo _playerTrackInfo)
	{
		CheckDictionariesAreCreated();
		return DeletePlayer(_playerTrackInfo, dPlayerInfosGeneralByTrack);
	}

	/// <summary>
	/// Removes only the player's entry. The track's inner dictionary is kept even when it becomes
	/// empty, so GetAllPlayers then returns an empty dictionary rather than null. Returns false
	/// when either key is absent.
	/// </summary>
	static bool DeletePlayer(StaticDataCollection.PlayerTrackInfo _playerTrackInfo, Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> _dPlayerInfosByTrack)
	{
		CheckDictionariesAreCreated();
		if (_dPlayerInfosByTrack.ContainsKey(_playerTrackInfo.sTrackId) && _dPlayerInfosByTrack[_playerTrackInfo.sTrackId].ContainsKey(_playerTrackInfo.sPlayerId))
		{
			_dPlayerInfosByTrack[_playerTrackInfo.sTrackId].Remove(_playerTrackInfo.sPlayerId);
			return true;
		}
		
		return false;
	}

	public static StaticDataCollection.PlayerTrackInfo GetPlayer(string _sTrackId, string _sPlayerId)
	{
		return GetPlayer(_sTrackId, _sPlayerId, dPlayerInfosByTrack);
	}

	public static StaticDataCollection.PlayerTrackInfo GetPlayerGeneral(string _sTrackId, string _sPlayerId)
	{
		return GetPlayer(_sTrackId, _sPlayerId, dPlayerInfosGeneralByTrack);
	}

	/// <summary>
	/// Returns null when the track or the player is unknown. It does not call
	/// CheckDictionariesAreCreated, so the table must already exist.
	/// </summary>
	static StaticDataCollection.PlayerTrackInfo GetPlayer(string _sTrackId, string _sPlayerId, Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> _dPlayerInfosByTrack)
	{
		if (_dPlayerInfosByTrack.ContainsKey(_sTrackId) && _dPlayerInfosByTrack[_sTrackId].ContainsKey(_sPlayerId))
		{
			return _dPlayerInfosByTrack[_sTrackId][_sPlayerId];
		}
		return null;
	}
	
	public static Dictionary<string, StaticDataCollection.PlayerTrackInfo> GetAllPlayers(string _sTrackId)
	{
		return GetAllPlayers(_sTrackId, dPlayerInfosByTrack);
	}

	public static Dictionary<string, StaticDataCollection.PlayerTrackInfo> GetAllPlayersGeneral(string _sTrackId)
	{
		return GetAllPlayers(_sTrackId, dPlayerInfosGeneralByTrack);
	}
	
	/// <summary>
	/// Returns the stored inner dictionary itself, not a copy, so adding or removing through it
	/// changes the table. Returns null for an unknown track.
	/// </summary>
	static Dictionary<string, StaticDataCollection.PlayerTrackInfo> GetAllPlayers(string _sTrackId, Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> _dPlayerInfosByTrack)
	{
		if (_dPlayerInfosByTrack.ContainsKey(_sTrackId))
		{
			return _dPlayerInfosByTrack[_sTrackId];
		}
		
		return null;
	}
	
	public static StaticDataCollection.PlayerTrackInfo[] GetAllPlayersSortedByRank(string _sTrackId)
	{
		return GetAllPlayersSortedByRank(_sTrackId, dPlayerInfosByTrack);
	}

	public static StaticDataCollection.PlayerTrackInfo[] GetAllPlayersSortedByRankGeneral(string _sTrackId)
	{
		return GetAllPlayersSortedByRank(_sTrackId, dPlayerInfosGeneralByTrack);
	}

	/// <summary>
	/// Copies the pairs into a list, sorts by ascending iRank and unpacks the values into a new
	/// array. For example, ranks 3, 1, 2 come back as 1, 2, 3. List.Sort is not stable, so players
	/// with equal ranks may come in any order. An unknown track gives null.
	/// </summary>
	static StaticDataCollection.PlayerTrackInfo[] GetAllPlayersSortedByRank(string _sTrackId, Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> _dPlayerInfosByTrack)
	{
		if (_dPlayerInfosByTrack.ContainsKey(_sTrackId))
		{
			List<KeyValuePair<string, StaticDataCollection.PlayerTrackInfo>> lList = new List<KeyValuePair<string, StaticDataCollection.PlayerTrackInfo>>();
			foreach (KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> kvp in _dPlayerInfosByTrack[_sTrackId])
			{
				lList.Add(kvp);
			}
			
			lList.Sort(delegate(KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> firstPair, KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> nextPair) {return firstPair.Value.iRank.CompareTo(nextPair.Value.iRank);});
			
			StaticDataCollection.PlayerTrackInfo[] arrPlayerOrdered = new StaticDataCollection.PlayerTrackInfo[lList.Count];
			int iCount = 0;
			foreach (KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> kvp in lList)
			{
				arrPlayerOrdered[iCount++] = kvp.Value;
			}
			
			return arrPlayerOrdered;
		}
		
		return null;
	}
	
	public static StaticDataCollection.PlayerTrackInfo[] GetAllPlayersSortedByBestRace(string _sTrackId)
	{
		return GetAllPlayersSortedByBestRace(_sTrackId, dPlayerInfosByTrack);
	}

	public static StaticDataCollection.PlayerTrackInfo[] GetAllPlayersSortedByBestRaceGeneral(string _sTrackId)
	{
		return GetAllPlayersSortedByBestRace(_sTrackId, dPlayerInfosGeneralByTrack);
	}

	/// <summary>
	/// Sorts by ascending fTrackBestRace, so the smallest time comes first. Unlike the rank
	/// version, an unknown track gives an empty array, so callers can loop without a null check.
	/// </summary>
	static StaticDataCollection.PlayerTrackInfo[] GetAllPlayersSortedByBestRace(string _sTrackId, Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>> _dPlayerInfosByTrack)
	{
		if (_dPlayerInfosByTrack.ContainsKey(_sTrackId))
		{
			List<KeyValuePair<string, StaticDataCollection.PlayerTrackInfo>> lList = new List<KeyValuePair<string, StaticDataCollection.PlayerTrackInfo>>();
			foreach (KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> kvp in _dPlayerInfosByTrack[_sTrackId])
			{
				lList.Add(kvp);
			}
			
			lList.Sort(delegate(KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> firstPair, KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> nextPair) {return firstPair.Value.fTrackBestRace.CompareTo(nextPair.Value.fTrackBestRace);});
			
			StaticDataCollection.PlayerTrackInfo[] arrPlayerOrdered = new StaticDataCollection.PlayerTrackInfo[lList.Count];
			int iCount = 0;
			foreach (KeyValuePair<string, StaticDataCollection.PlayerTrackInfo> kvp in lList)
			{
				arrPlayerOrdered[iCount++] = kvp.Value;
			}
			
			return arrPlayerOrdered;
		}
		
		return new StaticDataCollection.PlayerTrackInfo[0];
	}

	#endregion
	
	#region difficulty_management
	/// <summary>
	/// Appends without checking for duplicates. Registration order decides the default selection,
	/// because GetCurSelectedDifficulty falls back to index 0.
	/// </summary>
	public static void AddDifficulty(StaticDataCollection.Difficulty _difficulty)
	{
		CheckDictionariesAreCreated();
		lAllDifficulties.Add(_difficulty);
	}
	
	public static void AddDifficulty(string _sDifficulty, bool _bIsUnlock)
	{
		StaticDataCollection.Difficulty difficulty = new StaticDataCollection.Difficulty(_sDifficulty, _bIsUnlock);
		AddDifficulty(difficulty);
		return;
	}
	
	public static List<Difficulty> GetAllDifficulties()
	{
		return lAllDifficulties;
	}
	
	/// <summary>
	/// On first read with nothing selected, it picks the first registered difficulty without
	/// raising evtCurSelectedDifficultyChanged. It returns null while no difficulty is registered.
	/// Once a value is set, it is kept even if the list changes later.
	/// </summary>
	public static StaticDataCollection.Difficulty GetCurSelectedDifficulty()
	{
		if (curSelectedDifficulty == null && lAllDifficulties != null && lAllDifficulties.Count > 0)
		{
			curSelectedDifficulty = lAllDifficulties[0];
		}
		return curSelectedDifficulty;
	}
	public static void SetCurSelectedDifficulty(StaticDataCollection.Difficulty _difficulty)
	{
		curSelectedDifficulty = _difficulty;
		if (evtCurSelectedDifficultyChanged != null)
		{
			evtCurSelectedDifficultyChanged(curSelectedDifficulty);
		}
		return;
	}
	
	/// <summary>
	/// Linear search with an exact, case-sensitive comparison. The first match wins, and the result
	/// is null when nothing matches. It iterates lAllDifficulties directly, so that list must
	/// exist.
	/// </summary>
	public static StaticDataCollection.Difficulty GetDifficultyByName(string _sName)
	{
		foreach (StaticDataCollection.Difficulty difficulty in lAllDifficulties)
		{
			if (difficulty.sDifficulty == _sName)
			{
				return difficulty;
			}
		}
		return null;
	}
	
	#endregion
	
	#region track_management
	
	public static void AddTrack(string _sTrackId, bool _bIsUnlocked, int _iIndice)
	{
		StaticDataCollection.Track track = new StaticDataCollection.Track(_sTrackId, _bIsUnlocked, _iIndice);
		AddTrack(track);
		return;
	}
	
	/// <summary>
	/// Upserts by sTrackId and raises evtTrackAdded in both cases. A replacement does not update
	/// curSelectedTrack or curSelectedTrackGeneral, which may still hold the earlier instance.
	/// </summary>
	public static void AddTrack(StaticDataCollection.Track _track)
	{
		CheckDictionariesAreCreated();
		
		if (dAllTracks.ContainsKey(_track.sTrackId))
		{
			dAllTracks[_track.sTrackId] = _track;
		}
		else
		{
			dAllTracks.Add(_track.sTrackId, _track);
		}

		if (evtTrackAdded != null)
		{
			evtTrackAdded(_track);
		}
		return;
	}
	
	public static Dictionary<string, StaticDataCollection.Track> GetAllTracks()
	{
		return dAllTracks;
	}
	
	/// <summary>
	/// Builds a new array on each call, ordered by ascending iIndice; for example, indices 2, 0, 1
	/// give 0, 1, 2. It reads dAllTracks without creating it, so AddTrack must have run first.
	/// </summary>
	public static StaticDataCollection.Track[] GetAllTracksSortedByIndice()
	{
		List<KeyValuePair<string, StaticDataCollection.Track>> lList = new List<KeyValuePair<string, StaticDataCollection.Track>>();
		foreach (KeyValuePair<string, StaticDataCollection.Track> kvp in dAllTracks)
		{
			lList.Add(kvp);
		}
		
		lList.Sort(delegate(KeyValuePair<string, StaticDataCollection.Track> firstPair, KeyValuePair<string, StaticDataCollection.Track> nextPair) {return firstPair.Value.iIndice.CompareTo(nextPair.Value.iIndice);});
		
		StaticDataCollection.Track[] arrTracks = new StaticDataCollection.Track[lList.Count];
		int iCount = 0;
		foreach (KeyValuePair<string, StaticDataCollection.Track> kvp in lList)
		{
				arrTracks[iCount++] = kvp.Value;
		}
		
		return arrTracks;
	}
	
	public static StaticDataCollection.Track getTrack(string _sTrackId)
	{
		if (dAllTracks.ContainsKey(_sTrackId))
		{
			return dAllTracks[_sTrackId];
		}
		
		return null;
	}
	
	/// <summary>
	/// Matches only on sTrackId, so a different instance with the same id also removes the stored
	/// track. Player results for that track and the current selections are left as they are.
	/// </summary>
	public static bool DeleteTrack(StaticDataCollection.Track _track)
	{
		CheckDictionariesAreCreated();
		
		if (dAllTracks.ContainsKey(_track.sTrackId))
		{
			dAllTracks.Remove(_track.sTrackId);
			if (evtTrackDeleted != null)
			{
				evtTrackDeleted(_track);
			}
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Lazily defaults to the lowest-iIndice track, and this default raises no
	/// evtCurSelectedTrackChanged. It stays null while no track is registered.
	/// </summary>
	public static StaticDataCollection.Track GetCurSelectectedTrack()
	{
		if (curSelectedTrack == null && dAllTracks != null && dAllTracks.Count > 0)
		{
			curSelectedTrack = GetAllTracksSortedByIndice()[0];
		}
		return curSelectedTrack;
	}
	
	/// <summary>
	/// Unlike the plain getter, it has no null check on dAllTracks, so a track must have been added
	/// before the first call.
	/// </summary>
	public static StaticDataCollection.Track GetCurSelectectedTrackGeneral()
	{
		if (curSelectedTrackGeneral == null && dAllTracks.Count > 0)
		{
			curSelectedTrackGeneral = GetAllTracksSortedByIndice()[0];
		}
		return curSelectedTrackGeneral;
	}
	
	public static void SetCurSelectectedTrack(StaticDataCollection.Track _track)
	{
		curSelectedTrack = _track;
		if (evtCurSelectedTrackChanged != null)
		{
			evtCurSelectedTrackChanged(curSelectedTrack);
		}
		
		return;
	}
	
	public static void SetCurSelectectedTrackGeneral(StaticDataCollection.Track _track)
	{
		curSelectedTrackGeneral = _track;
		if (evtCurSelectedTrackGeneralChanged != null)
		{
			evtCurSelectedTrackGeneralChanged(curSelectedTrackGeneral);
		}
		return;
	}
	
	#endregion
	
	#region facebook
	/// <summary>
	/// Raises evtFacebookStatusChanged on every call, even when the value does not change.
	/// </summary>
	public static void SetFacebookConnectStatus(bool _bIsConnected)
	{
		bIsFacebookConnected = _bIsConnected;
		if (evtFacebookStatusChanged != null)
		{
			evtFacebookStatusChanged(bIsFacebookConnected);
		}
		return;
	}

	public static bool GetFacebookStatus()
	{
		return bIsFacebookConnected;
	}

	public static bool GetPlayerHasShare()
	{
		return bPlayerHasShared;
	}

	#endregion
		
	/// <summary>
	/// Creates only the collections that are still null and never replaces an existing one, so
	/// repeated calls keep stored data. Because the fields are static, the data lives independently
	/// of any instance of this component.
	/// </summary>
	static void CheckDictionariesAreCreated()
	{
		if (dPlayerInfosByTrack == null)
		{
			dPlayerInfosByTrack = new Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>>();
		}
		if (dPlayerInfosGeneralByTrack == null)
		{
			dPlayerInfosGeneralByTrack = new Dictionary<string, Dictionary<string, StaticDataCollection.PlayerTrackInfo>>();
		}
		if (dSceneNames == null)
		{
			dSceneNames = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
		}
		if (dAllTracks == null)
		{
			dAllTracks = new Dictionary<string, Track>();
		}
		if (lAllDifficulties == null)
		{
			lAllDifficulties = new List<StaticDataCollection.Difficulty>();
		}
	}
}
