// Stand-in of the game's web services: POST /logevent, POST /logscore, GET /getbestx, GET /motd/<file>.txt; store in a data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

public static class WebServicesServer
{
	public static string DataDir;
	static readonly object fileLock = new object();
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static IDisposable Start(int port, string dataDir)
	{
		DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "webservices-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		string dir = DataDir;
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); } catch { break; }
				_ = Task.Run(() => Handle(ctx, dir));
			}
		});
		return listener;
	}

	static void Handle(HttpListenerContext ctx, string dir)
	{
		int status = 200;
		string reply = "";
		try
		{
			var req = ctx.Request;
			string path = req.Url.AbsolutePath;
			if (req.HttpMethod == "POST" && (path == "/logevent" || path == "/logscore"))
			{
				string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd().Trim();
				var form = ParseForm(body);
				if (path == "/logscore" && (!form.ContainsKey("gameid") || !form.ContainsKey("appevent"))) { status = 400; reply = "missing gameid or appevent"; }
				else { Append(Path.Combine(dir, path == "/logevent" ? "events.log" : "scores.log"), JsonSerializer.Serialize(form, json)); reply = "OK"; }
			}
			else if (req.HttpMethod == "GET" && path == "/getbestx")
				reply = Best(dir, req.QueryString["gameid"] ?? "");
			else if (req.HttpMethod == "GET" && path.StartsWith("/motd/") && path.EndsWith(".txt") && path.IndexOf('/', 6) < 0 && !path.Contains(".."))
			{
				string file = Path.Combine(dir, Uri.UnescapeDataString(path.Substring(6)));
				if (File.Exists(file)) reply = File.ReadAllText(file);
				else { status = 404; reply = "not found"; }
			}
			else { status = 404; reply = "not found"; }
		}
		catch (Exception e) { status = 500; reply = e.Message; }
		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = "text/plain; charset=utf-8";
		ctx.Response.ContentLength64 = bytes.Length;
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.Close();
	}

	static Dictionary<string, string> ParseForm(string body)
	{
		var d = new Dictionary<string, string>();
		foreach (string kv in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = kv.IndexOf('=');
			if (eq > 0) d[WebUtility.UrlDecode(kv.Substring(0, eq))] = WebUtility.UrlDecode(kv.Substring(eq + 1));
		}
		return d;
	}

	static void Append(string file, string line)
	{
		lock (fileLock) File.AppendAllText(file, line + "\n");
	}

	// Highest Score wins, the first posted on a tie (as jetpack_gameintro and HighScoreLocal compare).
	static string Best(string dir, string gameid)
	{
		string file = Path.Combine(dir, "scores.log");
		string[] lines;
		lock (fileLock) lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
		string best = "";
		int bestScore = int.MinValue;
		foreach (string line in lines)
		{
			if (line.Length == 0) continue;
			var form = JsonSerializer.Deserialize<Dictionary<string, string>>(line);
			string wire;
			if (!form.TryGetValue("gameid", out string g) || g != gameid || !form.TryGetValue("appevent", out wire)) continue;
			int score = 0;
			foreach (string pair in wire.Split(" | "))
				if (pair.StartsWith("Score:")) int.TryParse(pair.Substring(6), out score);
			if (score > bestScore) { bestScore = score; best = wire; }
		}
		return best;
	}
}
