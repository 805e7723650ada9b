// Game-server stand-in: answers the game's login, rename, score and rank requests on 127.0.0.1,
// keeping players and their best score per city in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

/// <summary>
/// GET /?type=N&amp;a0=..&amp;a1=.. answered with JSON {"code":0,...}; a nonzero code is a refusal.
/// type 2 login (a0 device id), 3 rename (a0 id, a1 name), 4 score (a0 id, a1 score, a2 time ms,
/// a3 city), 5 rank (a0 id, a1 city).
/// </summary>
public class GameServer
{
	public const int DefaultPort = 8123;
	public const int RankTop = 24;

	private class Best
	{
		public int Score;
		public long Time;
	}

	private class Player
	{
		public int Id;
		public string Name;
		public Dictionary<int, Best> Best = new Dictionary<int, Best> ();
	}

	private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	private readonly object iLock = new object ();
	private readonly Dictionary<string, Player> iByDevice = new Dictionary<string, Player> ();
	private readonly Dictionary<int, Player> iById = new Dictionary<int, Player> ();
	private readonly HttpListener iListener = new HttpListener ();
	private Thread iThread;

	public int Port { get; private set; }

	public string Url {
		get { return "http://127.0.0.1:" + Port + "/"; }
	}

	public static GameServer Start (int port)
	{
		GameServer server = new GameServer ();
		server.Port = port;
		server.iListener.Prefixes.Add (server.Url);
		server.iListener.Start ();
		server.iThread = new Thread (server.Loop) { IsBackground = true, Name = "GameServer" };
		server.iThread.Start ();
		return server;
	}

	public void Stop ()
	{
		if (iListener.IsListening) {
			iListener.Stop ();
		}
		iListener.Close ();
		if (iThread != null && iThread != Thread.CurrentThread) {
			iThread.Join (2000);
		}
	}

	public static int Main (string[] args)
	{
		int port = DefaultPort;
		string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable ("GAME_SERVER_PORT");
		if (!string.IsNullOrEmpty (setting) && !int.TryParse (setting, out port)) {
			Console.Error.WriteLine ("bad port: " + setting);
			return 2;
		}
		GameServer server = Start (port);
		Console.WriteLine ("game server listening on " + server.Url);
		ManualResetEventSlim done = new ManualResetEventSlim ();
		Console.CancelKeyPress += (s, e) => {
			e.Cancel = true;
			done.Set ();
		};
		Thread stdin = new Thread (() => {
			while (Console.In.ReadLine () != null) {
			}
			done.Set ();
		}) { IsBackground = true };
		stdin.Start ();
		done.Wait ();
		server.Stop ();
		Console.WriteLine ("game server stopped");
		return 0;
	}

	private void Loop ()
	{
		while (true) {
			HttpListenerContext context;
			try {
				context = iListener.GetContext ();
			} catch (Exception) {
				return;
			}
			try {
				Serve (context);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	private void Serve (HttpListenerContext context)
	{
		Dictionary<string, string> query = ParseQuery (context.Request.RawUrl);
		string body;
		lock (iLock) {
			body = JsonSerializer.Serialize (Answer (query), JsonOptions);
		}
		Console.WriteLine (context.Request.HttpMethod + " " + string.Join ("&", query.Select (kv => kv.Key + "=" + kv.Value)) + " -> " + body);
		byte[] bytes = Encoding.UTF8.GetBytes (body);
		context.Response.StatusCode = 200;
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write (bytes, 0, bytes.Length);
		context.Response.Close ();
	}

	private static Dictionary<string, string> ParseQuery (string rawUrl)
	{
		Dictionary<string, string> query = new Dictionary<string, string> ();
		int start = rawUrl == null ? -1 : rawUrl.IndexOf ('?');
		if (start < 0) {
			return query;
		}
		foreach (string part in rawUrl.Substring (start + 1).Split ('&', StringSplitOptions.RemoveEmptyEntries)) {
			int eq = part.IndexOf ('=');
			string key = eq < 0 ? part : part.Substring (0, eq);
			string value = eq < 0 ? string.Empty : part.Substring (eq + 1);
			query[Unescape (key)] = Unescape (value);
		}
		return query;
	}

	private static string Unescape (string text)
	{
		return Uri.UnescapeDataString (text.Replace ('+', ' '));
	}

	private static object Refuse (int code, string msg)
	{
		return new { code = code, msg = msg };
	}

	private object Answer (Dictionary<string, string> q)
	{
		string type;
		q.TryGetValue ("type", out type);
		switch (type) {
		case "2":
			return Login (q);
		case "3":
			return Rename (q);
		case "4":
			return Score (q);
		case "5":
			return Rank (q);
		default:
			return Refuse (2, "unknown request type");
		}
	}

	private static long Now ()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
	}

	private static object PlayerAnswer (Player p)
	{
		return new { code = 0, id = p.Id, nickname = p.Name, sTime = Now () };
	}

	private object Login (Dictionary<string, string> q)
	{
		string device;
		if (!q.TryGetValue ("a0", out device)) {
			return Refuse (3, "missing device id");
		}
		Player p;
		if (!iByDevice.TryGetValue (device, out p)) {
			p = new Player ();
			p.Id = iById.Count + 1;
			p.Name = "玩家" + p.Id;
			iByDevice[device] = p;
			iById[p.Id] = p;
		}
		return PlayerAnswer (p);
	}

	private Player Find (Dictionary<string, string> q)
	{
		Player p = null;
		int id;
		string text;
		if (q.TryGetValue ("a0", out text) && int.TryParse (text, out id)) {
			iById.TryGetValue (id, out p);
		}
		return p;
	}

	private object Rename (Dictionary<string, string> q)
	{
		Player p = Find (q);
		string name;
		if (p == null) {
			return Refuse (1, "unknown player");
		}
		if (!q.TryGetValue ("a1", out name) || name.Length == 0) {
			return Refuse (3, "missing name");
		}
		p.Name = name;
		return PlayerAnswer (p);
	}

	private object Score (Dictionary<string, string> q)
	{
		Player p = Find (q);
		int score, city;
		long time;
		string a1, a2, a3;
		if (p == null) {
			return Refuse (1, "unknown player");
		}
		q.TryGetValue ("a1", out a1);
		q.TryGetValue ("a2", out a2);
		q.TryGetValue ("a3", out a3);
		if (!int.TryParse (a1, out score) || !long.TryParse (a2, out time) || !int.TryParse (a3, out city)) {
			return Refuse (3, "bad score");
		}
		Best best;
		if (!p.Best.TryGetValue (city, out best)) {
			best = new Best { Score = score, Time = time };
			p.Best[city] = best;
		} else if (score > best.Score) {
			best.Score = score;
			best.Time = time;
		}
		return new { code = 0, cityid = city, best = best.Score };
	}

	private static object Row (int id, string name, Best best, int rank, int city)
	{
		return new {
			id = id.ToString (),
			icon = string.Empty,
			name = name,
			score = (best == null ? 0 : best.Score).ToString (),
			date = (best == null ? 0L : best.Time).ToString (),
			rank = rank.ToString (),
			cityid = city
		};
	}

	private object Rank (Dictionary<string, string> q)
	{
		int city;
		string a0, a1;
		q.TryGetValue ("a0", out a0);
		q.TryGetValue ("a1", out a1);
		if (!int.TryParse (a1, out city)) {
			return Refuse (3, "bad city");
		}
		List<Player> sorted = iById.Values.Where (p => p.Best.ContainsKey (city))
			.OrderByDescending (p => p.Best[city].Score).ThenBy (p => p.Best[city].Time).ThenBy (p => p.Id).ToList ();
		List<object> rows = new List<object> ();
		for (int i = 0; i < sorted.Count && i < RankTop; i++) {
			rows.Add (Row (sorted[i].Id, sorted[i].Name, sorted[i].Best[city], i + 1, city));
		}
		// The asking player's own row comes last; 0 is the rank of a player without a score here.
		Player me = Find (q);
		int myId;
		if (me != null) {
			Best mine;
			me.Best.TryGetValue (city, out mine);
			rows.Add (Row (me.Id, me.Name, mine, sorted.IndexOf (me) + 1, city));
		} else {
			rows.Add (Row (int.TryParse (a0, out myId) ? myId : -1, string.Empty, null, 0, city));
		}
		return new { code = 0, cityid = city, rank = rows };
	}
}
