// Stand-in of the Unity engine: Time, Application, Screen, SystemInfo, Debug. Plain implementation, no rendering.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static double t;
		public static float timeScale { get; set; } = 1f;
		public static float time => (float)t;
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f * timeScale;
		public static int frameCount { get; internal set; }
		internal static double levelLoad;
		public static float timeSinceLevelLoad => (float)(t - levelLoad);
		internal static void Reset() { timeScale = 1f; t = levelLoad = 0; frameCount = 0; }
		internal static void Advance() { frameCount++; t += 0.02 * timeScale; }
		internal static void LevelLoaded() => levelLoad = t;
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static void Quit() => EngineLoop.QuitRequested = true;
		public static void OpenURL(string url) => EngineLoop.Print("OpenURL " + url);
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi => 96f;
	}

	public static class SystemInfo
	{
		// The machine's model as the firmware names it; Unity's SystemInfo.unsupportedIdentifier where there is none.
		public static string deviceModel => System.IO.File.Exists("/sys/class/dmi/id/product_name") ? System.IO.File.ReadAllText("/sys/class/dmi/id/product_name").Trim() : "n/a";
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string deviceUniqueIdentifier => new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName))).ToString("N");
		public static int graphicsDeviceID => 0;
		public static string graphicsDeviceName => "Null Device";
		public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
		public static string graphicsDeviceVendor => "None";
		public static int graphicsMemorySize => 0;
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null) => EngineLoop.Print(message == null ? "Null" : message.ToString());
		public static void LogWarning(object message, Object context = null) => EngineLoop.Print("Warning: " + message);
		public static void LogError(object message, Object context = null) { EngineLoop.Errors++; EngineLoop.Print("Error: " + message); }
		public static void LogException(Exception e, Object context = null)
		{
			EngineLoop.Exceptions++;
			var lines = e.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_")).Take(6);
			EngineLoop.Print("Exception: " + string.Join("\n", lines).TrimEnd());
		}
	}
}
