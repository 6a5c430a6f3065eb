/*
 * Runs the game in a console: it registers the scenes, starts a server and loads the scene named
 * by the first argument, or "Main" if there is none. It then steps the simulation in fixed 0.02 s
 * frames, paced against wall-clock time. A background thread feeds standard-input lines into a
 * blocking queue. The frame loop takes the next line only once the previous command's wait has run
 * out on the simulated clock, and first runs any pending key or touch release. Execute carries out
 * the command and returns that wait. The loop ends on quit, or when input has closed and the queue
 * is empty, and PlayerPrefs is saved on both paths.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host: plays the Unity player's part. It loads the first scene, runs frames at real-time pace
/// and carries out one command a line from standard input.
/// </summary>
public static class Program
{
	const float FRAME = 0.02f;
	const string USAGE = "commands: click <object> <message> [argument], key <KeyCode> [seconds], touch <x> <y> [seconds], wait <seconds>, show, quit";

	public static void Main(string[] args)
	{
		Scenes.RegisterAll();
		ServiceScenes.StartServer();
		UnityHost.LoadScene(args.Length > 0 ? args[0] : "Main");

		// Only the reader thread adds; CompleteAdding at end of input lets IsCompleted turn true
		// once every line has been taken.
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string sLine;
			while ((sLine = Console.ReadLine()) != null)
			{
				lines.Add(sLine);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Stopwatch watch = Stopwatch.StartNew();
		float fClock = 0f;
		float fBusyUntil = 0f;
		Action release = null;
		while (!UnityHost.QuitRequested)
		{
			// Waits are measured in simulated time: "key Space 0.5" taken at clock 1.0 blocks
			// commands until 1.5, about 25 frames, and then the stored release lifts the key
			// before the next line is read.
			if (fClock >= fBusyUntil)
			{
				if (release != null)
				{
					release();
					release = null;
				}
				string sLine;
				if (lines.TryTake(out sLine))
				{
					// Empty entries are dropped, so "  wait   2 " becomes ["wait", "2"] and a
					// blank line becomes an empty array.
					fBusyUntil = fClock + Execute(sLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), ref release);
				}
				else if (lines.IsCompleted)
				{
					break;
				}
			}
			UnityHost.Step(FRAME);
			fClock += FRAME;
			// Milliseconds the simulated clock is ahead of the stopwatch: after 50 frames fClock
			// is 1.0, so with 940 ms elapsed it sleeps 60; when frames run slow this is negative
			// and the loop catches up without sleeping.
			int iAhead = (int)(fClock * 1000f - watch.ElapsedMilliseconds);
			if (iAhead > 0)
			{
				Thread.Sleep(iAhead);
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Carries out one command and answers how long the next one waits.
	/// </summary>
	static float Execute(string[] _tWords, ref Action _release)
	{
		switch (_tWords.Length == 0 ? "" : _tWords[0])
		{
		case "":
			return 0f;
		case "click":
			// A refused click still costs one frame.
			if (_tWords.Length < 3 || !Host.Click(_tWords[1], _tWords[2], _tWords.Length > 3 ? _tWords[3] : null))
			{
				Console.WriteLine("click refused");
			}
			return FRAME;
		case "key":
			// The key name is matched ignoring case; the key stays down until the release stored
			// here runs when the wait ends, after one frame by default.
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), _tWords[1], true);
			UnityHost.SetKey(key, true);
			_release = () => UnityHost.SetKey(key, false);
			return Seconds(_tWords, 2, FRAME);
		case "touch":
			Vector2 vPos = new Vector2(Number(_tWords[1]), Number(_tWords[2]));
			UnityHost.SetTouch(vPos, true);
			_release = () => UnityHost.SetTouch(vPos, false);
			return Seconds(_tWords, 3, FRAME);
		case "wait":
			return Seconds(_tWords, 1, 1f);
		case "show":
			Console.Write(Host.Show());
			return 0f;
		case "quit":
			UnityHost.QuitRequested = true;
			return 0f;
		}
		Console.WriteLine(USAGE);
		return 0f;
	}

	static float Seconds(string[] _tWords, int _iIndex, float _fDefault)
	{
		return _tWords.Length > _iIndex ? Number(_tWords[_iIndex]) : _fDefault;
	}

	static float Number(string _s)
	{
		// Invariant culture, so "0.5" parses the same whatever the machine's locale.
		return float.Parse(_s, CultureInfo.InvariantCulture);
	}
}
