using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class GameplayTests : GameTest
{
	readonly ITestOutputHelper output;
	public GameplayTests(ITestOutputHelper o) { output = o; }

	[Fact]
	public void Probe()
	{
		Load("SpaB");
		Run(6f);
		RaceManager race = Find<RaceManager>();
		GameObject root = GameObject.FindGameObjectWithTag("GUIRoot");
		foreach (Transform t in root.transform) output.WriteLine("child " + t.name + " " + t.gameObject.activeSelf + " " + t.localPosition);
		output.WriteLine("start " + race.StartTime + " mode " + LANROREX_StaticData.curSelectedMode + " track " + LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
		GUI_InGame hud = Find<GUI_InGame>();
		foreach (StaticDataCollection.ButtonType bt in Enum.GetValues(typeof(StaticDataCollection.ButtonType)))
			{ try { { Rect r = hud.GetButtonBounds(bt); output.WriteLine(bt + " " + r.x + "," + r.y + "," + r.width + "," + r.height); } } catch (Exception e) { output.WriteLine(e.ToString()); } }
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Run(20f);
		output.WriteLine("20s took " + sw.ElapsedMilliseconds);
		foreach (CarController car in UnityEngine.Object.FindObjectsOfType(typeof(CarController)))
			output.WriteLine(car.name + " " + car.transform.position + " v " + car.CurrentSpeed + " p " + car.GetComponent<WaypointProgressTrackerRace>().ProgressDistance);
		output.WriteLine(Show());
		foreach (string s in lLog.Where(l => !l.StartsWith("DBG")).Distinct().Take(40)) output.WriteLine(s);
	}
}
