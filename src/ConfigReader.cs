///--------
/// File: Assets/Scripts/Tweaks/ConfigReader.cs
/// Summary: Reads the game's config
using UnityEngine;
using System.Collections.Generic;
using RestKitAPI;

/// <summary>
/// Reads the config shipped in Resources (server address, push sender id, versions and store
/// pages), then hands the update flag to the launcher on the same object.
/// </summary>
public class ConfigReader : MonoBehaviour
{
	/// <summary>
	/// The config's values by key; null until ReadConfig has run.
	/// </summary>
	public static Dictionary<string, object> config;

	public void ReadConfig()
	{
		TextAsset taConfig = Resources.Load("config") as TextAsset;
		config = WebServices.ParseJson(taConfig.text) as Dictionary<string, object>;
		LANROREX_StaticData.androidUrl = config["androidUrl"] as string;
		LANROREX_StaticData.iosUrl = config["iosUrl"] as string;
		// The download button opens the store of the platform the game runs on.
		LANROREX_StaticData.curDeviceMarketUrl = Application.platform == RuntimePlatform.IPhonePlayer ? LANROREX_StaticData.iosUrl : LANROREX_StaticData.androidUrl;
		// Versions compare part by part, so 1.10 is above 1.9.
		bool bUpdate = new System.Version(config["newestVersion"] as string) > new System.Version(config["version"] as string);
		GetComponent<TWEAK_Launcher>().configInit(bUpdate);
	}
}
