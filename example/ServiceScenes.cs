using System;
using System.Collections.Generic;
using System.IO;
using RestKitAPI;
using UnityEngine;

/// <summary>
/// The scenes of the game as it ships: Main, whose launcher starts the services, and TestSave; and
/// the game server stand-in the host starts with them.
/// </summary>
public static class ServiceScenes
{
	public static void Register()
	{
		UnityHost.RegisterScene("Main", () =>
		{
			AddLauncher();
			new GameObject("RegisterDevice").AddComponent<RegisterDevice>();
			new GameObject("WebServices").AddComponent<WebServices>();
			MenuScenes.AddMainMenu();
		});
		UnityHost.RegisterScene("TestSave", () => new GameObject("TestSave").AddComponent<TestSave>());
	}

	/// <summary>
	/// The launcher with its ConfigReader on the same object.
	/// </summary>
	public static void AddLauncher()
	{
		GameObject goLauncher = new GameObject("Launcher");
		goLauncher.AddComponent<TWEAK_Launcher>().configReader = goLauncher.AddComponent<ConfigReader>();
	}

	/// <summary>
	/// The server stand-in at the port of the game's config, with its data file beside the binaries.
	/// </summary>
	public static void StartServer()
	{
		Dictionary<string, object> dConfig = WebServices.ParseJson((Resources.Load("config") as TextAsset).text) as Dictionary<string, object>;
		GameServer.Start(new Uri(dConfig["server"] as string).Port, Path.Combine(AppContext.BaseDirectory, "GameServer", "gameserver.json"));
	}
}
