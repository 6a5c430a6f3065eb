// Stands in for the Google Universal Analytics plug-in: each hit is printed through Debug.Log, none is sent.
using UnityEngine;

public static class Analytics
{
	public static GoogleUniversalAnalytics gua { get; } = new GoogleUniversalAnalytics();

	public static void changeScreen(string screenName) { Debug.Log("Analytics: screen view " + screenName); }
}

public class GoogleUniversalAnalytics
{
	public void sendEventHit(string category, string action, string label, int value)
	{
		Debug.Log("Analytics: event " + category + "/" + action + "/" + label + "/" + value);
	}
}
