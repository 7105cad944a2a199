// Stand-in of the Unity engine: Resources (JSON assets and prefabs, blank art placeholders). Plain implementation, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<(string, Type), Object> cache = new();
		static Dictionary<string, Type> types = new();
		static string Root => EngineLoop.options.ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static void InternalReset() => cache.Clear();

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			if (string.IsNullOrWhiteSpace(path)) return null;
			if (cache.TryGetValue((path, type), out var o) && o) return o;
			return cache[(path, type)] = Make(path, type);
		}

		public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
		static Object[] LoadAll(string path, Type type)
		{
			var dir = Path.Combine(Root, path);
			var list = new List<Object>();
			if (Directory.Exists(dir))
				foreach (var n in Directory.GetFiles(dir).Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(n => n, StringComparer.Ordinal))
					if (Load(path.TrimEnd('/') + "/" + n, type) is { } o && type.IsInstanceOfType(o)) list.Add(o);
			if (list.Count == 0 && IsArt(type)) list.Add(Load(path.TrimEnd('/'), type));
			return list.ToArray();
		}

		// What nothing needs to keep: the art placeholders leave the cache (a later Load makes them anew); data and prefabs stay.
		public static AsyncOperation UnloadUnusedAssets()
		{
			foreach (var k in cache.Keys.Where(k => IsArt(k.Item2) && k.Item2 != typeof(GameObject)).ToList()) cache.Remove(k);
			return new AsyncOperation { done = true };
		}

		static bool IsArt(Type t) => !typeof(ScriptableObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(TextAsset) && t != typeof(Object);

		static Object Make(string path, Type type)
		{
			var file = Path.Combine(Root, path);
			var name = path.TrimEnd('/').Split('/').Last();
			if (type == typeof(TextAsset))
			{
				var f = new[] { ".txt", ".json", ".bytes" }.Select(x => file + x).FirstOrDefault(File.Exists);
				return f == null ? null : new TextAsset(File.ReadAllText(f)) { name = name };
			}
			var json = File.Exists(file + ".json") ? JsonDocument.Parse(File.ReadAllText(file + ".json"), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).RootElement : (JsonElement?)null;
			if (typeof(Component).IsAssignableFrom(type)) return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
			if (type == typeof(Object) && json == null && File.Exists(file + ".txt")) return Load(path, typeof(TextAsset));
			if (type == typeof(GameObject) || type == typeof(Object) && json?.TryGetProperty("$type", out _) != true)
			{
				bool was = EngineLoop.buildingTemplate;
				EngineLoop.buildingTemplate = true;
				try { return json is { } j ? Prefab(j, name) : new GameObject(name); }
				finally { EngineLoop.buildingTemplate = was; }
			}
			if (json is { } js && js.TryGetProperty("$type", out var tn)) type = TypeOf(tn.GetString()) is { } t && type.IsAssignableFrom(t) ? t : null;
			if (type == null || type.IsSubclassOf(typeof(ScriptableObject)) && json == null) return null;
			if (type == typeof(Texture) || type == typeof(Texture2D)) type = typeof(Texture2D);
			var o = type == typeof(Texture2D) ? new Texture2D(4, 4) : (Object)Activator.CreateInstance(type, true);
			o.name = name;
			if (json is { } je) Fill(o, je, null);
			if (o is ScriptableObject) { Messages.Call(o, "Awake"); Messages.Call(o, "OnEnable"); }
			return o;
		}

		internal static Type TypeOf(string n)
		{
			if (types.TryGetValue(n, out var t)) return t;
			var asms = new[] { typeof(Object).Assembly, EngineLoop.options.Game ?? AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp") };
			t = asms.Where(a => a != null).SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.FullName == n || x.Name == n);
			return types[n] = t;
		}

		static GameObject Prefab(JsonElement e, string name)
		{
			var fields = new List<(Component, JsonElement)>();
			var root = Node(e, null, name, fields);
			foreach (var (c, f) in fields)
				Fill(c, f, (s, t) =>
				{
					var g = s == "/" ? root : root.transform.Find(s.Substring(1))?.gameObject;
					if (g == null) throw new FormatException("prefab " + name + ": no object at " + s);
					return t == typeof(GameObject) ? g : g.GetComponent(t);
				});
			return root;
		}

		static GameObject Node(JsonElement e, Transform parent, string name, List<(Component, JsonElement)> fields)
		{
			string S(string k) => e.TryGetProperty(k, out var v) ? v.GetString() : null;
			var g = S("primitive") is { } p ? GameObject.CreatePrimitive(Enum.Parse<PrimitiveType>(p)) : new GameObject();
			g.name = S("name") ?? name;
			g.tag = S("tag") ?? "Untagged";
			if (e.TryGetProperty("layer", out var l)) g.layer = l.GetInt32();
			if (e.TryGetProperty("active", out var a)) g.self = a.GetBoolean();
			if (parent != null) { g.transform.p = parent; parent.kids.Add(g.transform); }
			var tr = g.transform;
			if (e.TryGetProperty("position", out var pos)) tr.lp = (Vector3)Value(pos, typeof(Vector3), null);
			if (e.TryGetProperty("euler", out var eu)) tr.lr = Quaternion.Euler((Vector3)Value(eu, typeof(Vector3), null));
			if (e.TryGetProperty("scale", out var sc)) tr.ls = (Vector3)Value(sc, typeof(Vector3), null);
			var used = new HashSet<Component>();
			if (e.TryGetProperty("components", out var cs))
				foreach (var c in cs.EnumerateArray())
				{
					var tn = c.GetProperty("type").GetString();
					var t = TypeOf(tn) ?? throw new FormatException("unknown component type " + tn);
					var comp = g.comps.FirstOrDefault(x => x.GetType() == t && !used.Contains(x)) ?? g.AddComponent(t);
					used.Add(comp);
					if (c.TryGetProperty("fields", out var f)) fields.Add((comp, f));
				}
			if (e.TryGetProperty("children", out var ch))
				foreach (var c in ch.EnumerateArray()) Node(c, g.transform, "GameObject", fields);
			return g;
		}

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static void Fill(object o, JsonElement e, Func<string, Type, object> local)
		{
			foreach (var p in e.EnumerateObject())
			{
				if (p.Name == "$type") continue;
				FieldInfo f = null;
				for (var t = o.GetType(); f == null && t != null; t = t.BaseType) f = t.GetField(p.Name, All | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(o, Value(p.Value, f.FieldType, local)); continue; }
				var pr = o.GetType().GetProperty(p.Name, All);
				if (pr?.CanWrite == true) pr.SetValue(o, Value(p.Value, pr.PropertyType, local));
				else Debug.LogWarning(o.GetType().Name + " has no field " + p.Name);
			}
		}

		static object Value(JsonElement e, Type t, Func<string, Type, object> local)
		{
			if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t))
			{
				var s = e.GetString();
				return local != null && s.StartsWith("/") ? local(s, t) : Load(s, t);
			}
			if (t.IsArray)
			{
				var items = e.EnumerateArray().ToList();
				var arr = Array.CreateInstance(t.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) arr.SetValue(Value(items[i], t.GetElementType(), local), i);
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in e.EnumerateArray()) list.Add(Value(x, t.GetGenericArguments()[0], local));
				return list;
			}
			var o = Activator.CreateInstance(t, true);
			Fill(o, e, local);
			return o;
		}
	}
}
