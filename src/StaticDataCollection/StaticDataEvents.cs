using UnityEngine;

namespace StaticDataCollection {
	/// <summary>
	/// What a share is about: the expert unlock, the game itself or a race result.
	/// </summary>
	public enum ShareType {
		Expert,
		ShareGame,
		ShareNewRecord,
		ShareWinRace,
		ShareRaceScore,
		ShareTrainingScore
	}

	/// <summary>
	/// The in-game buttons whose screen zones the kart reads.
	/// </summary>
	public enum ButtonType {
		Brake,
		Left,
		Right
	}

	#region events
	public delegate void EventSimple();
	public delegate void EventBool(bool _b);
	public delegate void EventPlayer(PlayerTrackInfo _playerTrackInfo);
	public delegate void EventTrack(Track _track);
	public delegate void EventDifficulty(Difficulty _difficulty);
	public delegate void EventPlayerInGame(PlayerInGameInfo _playerInGameInfo);
	public delegate void EventEnum(ShareType _shareType);
	public delegate void EventString(string _s);
	public delegate void EventBounds(ButtonType _btnType, Rect _bnds);
	public delegate void EventFbError(FbError _error);
	public delegate void EventEnumButtonType(ButtonType _buttonType, bool _b);
	#endregion
}

/// <summary>
/// Raised by the GUI screens' buttons; the sender is the screen.
/// </summary>
public delegate void ButtonHandler(System.Object _sender);
