// Stands in for the game's web server: HTTP on 127.0.0.1 at a given port, JSON in and out. Devices, players (with
// their friends' ids) and each player's best score per track are kept in memory, loaded from and saved to a data
// file; general, friends' and user ranks are computed from the stored scores. Scores are negated hundredths of a
// second, so the highest is the best.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class GameServer
{
	public class Device
	{
		public string udid, osVersion, platform, processorType, lang, token;
		public bool notificatioEnabled;
	}

	public class Player
	{
		public string fbid, firstName, lastName;
		public List<string> friends = new List<string>();
	}

	public class Score
	{
		public string fbid, trackId;
		public long score;
	}

	public class Data
	{
		public List<Device> devices = new List<Device>();
		public List<Player> players = new List<Player>();
		public List<Score> scores = new List<Score>();
	}

	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
	static HttpListener listener;
	static Data data;
	static string dataFile;

	public static void Start(int port, string file)
	{
		dataFile = file;
		data = File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file), options) : new Data();
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		HttpListener serving = listener;
		new Thread(() => Serve(serving)) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		listener.Close();
		listener = null;
	}

	static void Serve(HttpListener serving)
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = serving.GetContext();
			}
			catch (Exception)
			{
				return;  // closed by Stop
			}
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				if (!serving.IsListening)
					return;  // closed by Stop while answering
				Console.WriteLine("GameServer: " + e.Message);
				context.Response.Abort();
			}
		}
	}

	static void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string body = new StreamReader(request.InputStream).ReadToEnd();
		string track = request.QueryString["trackId"], fbid = request.QueryString["fbid"];
		object answer = new { status = "ok" };
		switch (request.HttpMethod + " " + request.Url.AbsolutePath)
		{
		case "POST /devices":
			Device device = JsonSerializer.Deserialize<Device>(body, options);
			data.devices.RemoveAll(d => d.udid == device.udid);
			data.devices.Add(device);
			break;
		case "POST /players":
			Player player = JsonSerializer.Deserialize<Player>(body, options);
			data.players.RemoveAll(p => p.fbid == player.fbid);
			data.players.Add(player);
			break;
		case "POST /scores":
			Score score = JsonSerializer.Deserialize<Score>(body, options);
			Score kept = data.scores.Find(s => s.fbid == score.fbid && s.trackId == score.trackId);
			if (kept == null)
				data.scores.Add(score);
			else
				kept.score = Math.Max(kept.score, score.score);
			break;
		case "GET /ranking/general":
			answer = TrackScores(track).Select(s => new { fbid = s.fbid, displayName = PlayerOf(s.fbid).firstName + " " + PlayerOf(s.fbid).lastName, score = s.score, rank = Rank(s) });
			break;
		case "GET /ranking/friends":
			List<string> friends = PlayerOf(fbid).friends;
			answer = TrackScores(track).Where(s => friends.Contains(s.fbid)).Select(s => new { fbid = s.fbid, firstName = PlayerOf(s.fbid).firstName, lastName = PlayerOf(s.fbid).lastName, score = s.score });
			break;
		case "GET /ranking/user":
			Score own = TrackScores(track).Find(s => s.fbid == fbid);
			answer = own == null ? new { rank = 0, score = 0L } : new { rank = Rank(own), score = own.score };
			break;
		default:
			context.Response.StatusCode = 404;
			break;
		}
		if (request.HttpMethod == "POST")
			File.WriteAllText(dataFile, JsonSerializer.Serialize(data, options));
		byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, options));
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	static Player PlayerOf(string id) => data.players.Find(p => p.fbid == id);

	/// <summary>The track's scores, best first.</summary>
	static List<Score> TrackScores(string track) => data.scores.Where(s => s.trackId == track).OrderByDescending(s => s.score).ToList();

	/// <summary>1 + the number of better scores on the track: equal scores share a rank.</summary>
	static int Rank(Score score) => 1 + data.scores.Count(s => s.trackId == score.trackId && s.score > score.score);
}
