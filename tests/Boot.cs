using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game through the host, as `dotnet run --project stubs/UnityPlayer` does.
static class Boot
{
	// A fresh prefs file, holding the given PlayerPrefs JSON if any.
	public static string NewPrefs(string json = null)
	{
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		if (json != null) File.WriteAllText(path, json);
		return path;
	}

	public static HostResult Run(string scene, int frames, string keys = null, string prefs = null, Action<int> onFrame = null, int[] gui = null, int w = 1280, int h = 720, int seed = 1)
	{
		return Host.Run(new HostOptions { Scene = scene, Frames = frames, Input = keys?.Replace(";", "\n"), PrefsPath = prefs ?? NewPrefs(), GuiFrames = gui, ScreenW = w, ScreenH = h, Seed = seed, Out = TextWriter.Null }, onFrame);
	}

	// The web services stand-in on a free loopback port, storing into data; url is its address for UNITY_URL_MAP.
	public static IDisposable StartWeb(string data, out string url)
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		url = "http://127.0.0.1:" + port + "/";
		return WebServicesServer.Start(port, data);
	}
}
