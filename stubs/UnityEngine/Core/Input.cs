// Stand-in of the Unity engine: Input driven by the host's input script, Touch, PlayerPrefs. Plain implementation, no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Dictionary<int, List<string[]>> script = new();
		static HashSet<KeyCode> held = new(), down = new(), up = new(), releaseNext = new();
		static bool mouseHeld, mouseDown, mouseUp, mouseReleaseNext;
		static List<Touch> live = new();

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || held.Contains(KeyCode.Mouse0));
		public static bool GetMouseButtonDown(int button) => button == 0 && (mouseDown || down.Contains(KeyCode.Mouse0));
		public static bool GetMouseButtonUp(int button) => button == 0 && (mouseUp || up.Contains(KeyCode.Mouse0));
		public static Touch[] touches => live.ToArray();
		public static float GetAxis(string axisName) => axisName switch
		{
			"Horizontal" => (held.Contains(KeyCode.D) || held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.A) || held.Contains(KeyCode.LeftArrow) ? 1 : 0),
			"Vertical" => (held.Contains(KeyCode.W) || held.Contains(KeyCode.UpArrow) ? 1 : 0) - (held.Contains(KeyCode.S) || held.Contains(KeyCode.DownArrow) ? 1 : 0),
			_ => 0
		};

		// Script lines: "FRAME key K", "FRAME down K", "FRAME up K", "FRAME click X Y", "FRAME touch ID X Y", "FRAME release ID" (';' or newline separated).
		internal static void InternalLoad(string text)
		{
			script.Clear(); held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); live.Clear();
			mouseHeld = mouseDown = mouseUp = mouseReleaseNext = false;
			mousePosition = Vector3.zero;
			foreach (var line in (text ?? "").Split('\n', ';'))
			{
				var w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length < 2 || w[0].StartsWith("#")) continue;
				if (!int.TryParse(w[0], out int f)) throw new FormatException("bad input line: " + line);
				if (!script.TryGetValue(f, out var l)) script[f] = l = new();
				l.Add(w.Skip(1).ToArray());
			}
		}

		internal static void BeginFrame(int frame)
		{
			down.Clear(); up.Clear(); mouseDown = mouseUp = false;
			foreach (var k in releaseNext) { held.Remove(k); up.Add(k); }
			releaseNext.Clear();
			if (mouseReleaseNext) { mouseHeld = false; mouseUp = true; mouseReleaseNext = false; }
			live.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < live.Count; i++) live[i] = live[i] with { phase = TouchPhase.Stationary };
			if (!script.TryGetValue(frame, out var evs)) return;
			foreach (var e in evs)
			{
				Vector2 At(int i) => new Vector2(float.Parse(e[i], System.Globalization.CultureInfo.InvariantCulture), Screen.height - float.Parse(e[i + 1], System.Globalization.CultureInfo.InvariantCulture));
				switch (e[0])
				{
					case "key": Press(Key(e[1])); releaseNext.Add(Key(e[1])); break;
					case "down": Press(Key(e[1])); break;
					case "up": if (held.Remove(Key(e[1]))) up.Add(Key(e[1])); break;
					case "click": mousePosition = At(1); mouseHeld = mouseDown = mouseReleaseNext = true; break;
					case "touch":
						int id = int.Parse(e[1]), j = live.FindIndex(t => t.fingerId == id);
						var p = At(2);
						if (j < 0) live.Add(new Touch { fingerId = id, position = p, phase = TouchPhase.Began });
						else live[j] = live[j] with { position = p, phase = p == live[j].position ? TouchPhase.Stationary : TouchPhase.Moved };
						break;
					case "release":
						int r = live.FindIndex(t => t.fingerId == int.Parse(e[1]));
						if (r >= 0) live[r] = live[r] with { phase = TouchPhase.Ended };
						break;
					default: throw new FormatException("unknown input verb: " + e[0]);
				}
			}
		}
		static KeyCode Key(string k) => Enum.Parse<KeyCode>(k, true);
		static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints = new(); public Dictionary<string, float> floats = new(); public Dictionary<string, string> strings = new(); }
		static Store s = new();
		static string path;
		static readonly JsonSerializerOptions opts = new() { IncludeFields = true, WriteIndented = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };

		internal static void Load(string file)
		{
			path = file;
			s = file != null && File.Exists(file) && new FileInfo(file).Length > 0 ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), opts) : new Store();
		}
		public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(s, opts)); }
		static void Del(string k) { s.ints.Remove(k); s.floats.Remove(k); s.strings.Remove(k); }
		public static int GetInt(string key, int defaultValue = 0) => s.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => s.floats.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => s.strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Del(key); s.ints[key] = value; }
		public static void SetFloat(string key, float value) { Del(key); s.floats[key] = value; }
		public static void SetString(string key, string value) { Del(key); s.strings[key] = value; }
	}
}
