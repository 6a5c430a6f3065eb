///--------
/// File: Assets/Scripts/RestKit/RestKitData.cs
/// Summary: Data sent to the game's web services and kept in PlayerPrefs
namespace RestKitData
{
	/// <summary>
	/// The Facebook account of the player, saved by SaveDataManager once the player is connected.
	/// </summary>
	[System.Serializable]
	public class ProfileFacebook
	{
		public string fbid;
		public string first_name;
		public string last_name;
	}

	/// <summary>
	/// What the game server knows of this device. The token is the push notification token, empty
	/// while notifications are not granted.
	/// </summary>
	[System.Serializable]
	public class DeviceInfos
	{
		public string udid;
		public string osVersion;
		public string platform;
		public string processorType;
		public string lang;
		public bool notificatioEnabled;
		public string token;
	}
}
