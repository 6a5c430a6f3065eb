/*
 * Serializable data records shared by the menu and game code: per-player track results, live race
 * state, track and difficulty unlock state, and Facebook error messages. They hold data only, each
 * filled by a constructor that copies its arguments into public fields.
 */
using System.Collections.Generic;
using System;
  
namespace StaticDataCollection {
	[Serializable]
	public class PlayerTrackInfo {
		public string sTrackId;
		public string sDifficulty;
		public float fTrackBestLap;
		public float fTrackBestRace;
		public string sPlayerId;
		public string sPlayerName;
		public string sProfilImgUrl;
		public int iRank;
		public int iPodiumBeginner;
		public int iPodiumProfessional;
		public int iPodiumExpert;

		public PlayerTrackInfo(string _sTrackId, float _fTrackBestLap, float _fTrackBestRace,
			string _sPlayerId, string _sPlayerName, string _sProfilImgUrl, 
			int _iRank, int _iPodiumBeginner, int _iPodiumProfessional, int _iPodiumExpert) {
			sTrackId = _sTrackId;
			fTrackBestLap = _fTrackBestLap;
			fTrackBestRace = _fTrackBestRace;
			sPlayerId = _sPlayerId;
			sPlayerName = _sPlayerName;
			sProfilImgUrl = _sProfilImgUrl;
			iRank = _iRank;
			iPodiumBeginner = _iPodiumBeginner;
			iPodiumProfessional = _iPodiumProfessional;
			iPodiumExpert = _iPodiumExpert;
		}
	}

	[Serializable]
	public class PlayerInGameInfo {
		public int iNbRoundToReach;
		public int iNbRoundDone;
		public List<float> lTimeLaps;
		public float fCurTime;
		public int iNbPlayer;
		public int iRank;
		public string sPlayerId;
		public string sPlayerName;
		public bool bNewRecord;

		public PlayerInGameInfo(int _iNbRoundToReach, int _iNbRoundDone, 
			float _fCurTime, int _iNbPlayer, int _iRank, 
			string _sPlayerId, string _sPlayerName, bool _bNewRecord) {
			iNbRoundToReach = _iNbRoundToReach;
			iNbRoundDone = _iNbRoundDone;
			lTimeLaps = new List<float>();
			fCurTime = _fCurTime;
			iNbPlayer = _iNbPlayer;
			iRank = _iRank;
			sPlayerId = _sPlayerId;
			sPlayerName = _sPlayerName;
			bNewRecord = _bNewRecord;
		}
	}

	[Serializable]
  public class Track {
    public string sTrackId;
    public bool bIsUnlocked;
    public int iIndice;

    public Track(string _sTrackId, bool _bIsUnlocked, int _iIndice) {
      sTrackId = _sTrackId;
      bIsUnlocked = _bIsUnlocked;
      iIndice = _iIndice;
    }
  }

	[Serializable]
  public class Difficulty {
    public string sDifficulty;
    public bool bIsUnlocked;

    public Difficulty(string _sDifficulty, bool _bIsUnlocked) {
      sDifficulty = _sDifficulty;
      bIsUnlocked = _bIsUnlocked;
    }
  }

  [Serializable]
  public class FbError {
    public string sTitle;
    public string sContent;

    public FbError(string _sTitle, string _sContent) {
      sTitle = _sTitle;
      sContent = _sContent;
    }
  }
}
