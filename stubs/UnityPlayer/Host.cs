// Stand-in of the Unity player: boots a scene and runs frames with scripted input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityPlayer
{
	public class HostOptions
	{
		public string Scene = "zeroscene";
		public int Frames = 300;
		public string Input;
		public int[] GuiFrames;
		public string PrefsPath;
		public int Seed = 1;
		public int ScreenW = 1280, ScreenH = 720;
		public TextWriter Out = Console.Out;
	}

	public class HostResult
	{
		public List<string> Log = new();
		public List<string> SceneLoads;
		public string ActiveScene;
		public int Exceptions, Errors;
		public Dictionary<int, string> Gui = new();
		public int ExitCode;
	}

	public static class Host
	{
		// Scenes whose controller class is not named after the scene.
		static readonly Dictionary<string, string> Controllers = new() { ["fourcorners_playing"] = "FourCorners", ["level_craterpaint1"] = "Craterpaint1" };
		static bool booted;

		public static HostResult Run(HostOptions o, Action<int> onFrame = null)
		{
			var r = new HostResult();
			var game = Assembly.Load("Assembly-CSharp");
			EngineLoop.Reset(new EngineOptions
			{
				PrefsPath = o.PrefsPath, Input = o.Input, ScreenW = o.ScreenW, ScreenH = o.ScreenH, Game = game, Controllers = Controllers,
				Output = s => { r.Log.Add(s); o.Out.WriteLine(s); }
			});
			UnityEngine.Random.InitState(o.Seed);
			if (booted) DomainReload(game);
			booted = true;
			SceneManager.LoadScene(o.Scene);
			for (int f = 1; f <= o.Frames && !EngineLoop.QuitRequested; f++)
			{
				try { EngineLoop.Step(); }
				catch (Exception e) { UnityEngine.Debug.LogException(e); }
				if (o.GuiFrames?.Contains(f) == true)
				{
					r.Gui[f] = GUITranscript.Format(GUITranscript.Frame);
					o.Out.WriteLine("[frame " + f + "] gui:");
					o.Out.WriteLine(r.Gui[f].TrimEnd('\n'));
				}
				onFrame?.Invoke(f);
			}
			r.ActiveScene = SceneManager.GetActiveScene().name;
			o.Out.WriteLine("active scene: " + r.ActiveScene);
			EngineLoop.WaitForRequests(System.Diagnostics.Stopwatch.GetTimestamp(), 5);
			PlayerPrefs.Save();
			r.SceneLoads = EngineLoop.SceneLoads.ToList();
			r.Errors = EngineLoop.Errors;
			r.Exceptions = EngineLoop.Exceptions;
			r.ExitCode = r.Errors + r.Exceptions > 0 ? 1 : 0;
			return r;
		}

		// Unity's domain reload: static fields back to default, static constructors run again.
		static void DomainReload(Assembly game)
		{
			var types = game.GetTypes().Where(t => !t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute))).ToList();
			foreach (var t in types.ToArray())
				for (var b = t.BaseType; b != null; b = b.BaseType)
					if (b.IsGenericType && b.Assembly == game && !b.ContainsGenericParameters && !types.Contains(b)) types.Add(b);
			foreach (var t in types)
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral)
						try { f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null); } catch (FieldAccessException) { }
			foreach (var t in types.Where(t => t.TypeInitializer != null))
			{
				// TypeInitializer.Invoke does nothing once a type is initialized, so call the .cctor from IL.
				var dm = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
				var il = dm.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				try { ((Action)dm.CreateDelegate(typeof(Action)))(); }
				catch (Exception e) { UnityEngine.Debug.LogException(e); }
			}
		}
	}
}
