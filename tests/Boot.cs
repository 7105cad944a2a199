using System;
using System.IO;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game through the host, as `dotnet run --project stubs/UnityPlayer` does.
static class Boot
{
	public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

	public static HostResult Run(string scene, int frames, string keys = null, string prefs = null, Action<int> onFrame = null, int[] gui = null, int w = 1280, int h = 720, int seed = 1)
	{
		return Host.Run(new HostOptions { Scene = scene, Frames = frames, Input = keys?.Replace(";", "\n"), PrefsPath = prefs ?? NewPrefs(), GuiFrames = gui, ScreenW = w, ScreenH = h, Seed = seed, Out = TextWriter.Null }, onFrame);
	}
}
