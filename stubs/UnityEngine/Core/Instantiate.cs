// Stand-in of the Unity engine: Instantiate (copy of a GameObject hierarchy with its components). Plain implementation, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, (Vector3 pos, Quaternion rot)? at)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is not GameObject && original is not Component)
			{
				var o = original.Raw();
				o.name = original.name + "(Clone)";
				Remap(o, typeof(Object), map);
				return o;
			}
			var src = (original as GameObject ?? ((Component)original).gameObject);
			var list = new List<GameObject>();
			var root = Copy(src, map, list);
			root.name = src.name + "(Clone)";
			foreach (var v in map.Values) if (v is Component c && c is not Transform) Remap(c, typeof(Component), map);
			var rt = root.transform;
			if (parent == null) (rt.lp, rt.lr, rt.ls) = (src.transform.position, src.transform.rotation, src.transform.lossyScale);
			else { rt.p = parent; parent.kids.Add(rt); }
			if (at is { } a) { rt.position = a.pos; rt.rotation = a.rot; }
			var back = new Dictionary<Component, Component>(ReferenceEqualityComparer.Instance);
			foreach (var kv in map) if (kv.Key is Component k) back[(Component)kv.Value] = k;
			foreach (var g in list)
			{
				EngineLoop.Register(g);
				foreach (var c in g.comps) { c.InternalOnCopied(back[c]); c.InternalOnAdded(); }
			}
			foreach (var g in list) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) EngineLoop.Added(m);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject Copy(GameObject s, Dictionary<object, object> map, List<GameObject> list)
		{
			var g = (GameObject)s.Raw();
			g.comps = new();
			g.template = false;
			map[s] = g;
			list.Add(g);
			foreach (var c in s.comps)
			{
				var d = (Component)c.Raw();
				d.go = g;
				if (d is MonoBehaviour m) m.awoken = m.started = false;
				g.comps.Add(d);
				map[c] = d;
			}
			g.transform = (Transform)map[s.transform];
			g.transform.kids = new();
			foreach (var k in s.transform.kids)
			{
				var kc = Copy(k.gameObject, map, list);
				kc.transform.p = g.transform;
				g.transform.kids.Add(kc.transform);
			}
			return g;
		}

		// Arrays and lists get their own copy; references into the copied hierarchy point at the copies; delegates are not copied.
		static void Remap(object o, Type stop, Dictionary<object, object> map)
		{
			for (var t = o.GetType(); t != stop && t != typeof(Transform); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(o);
					if (v == null) continue;
					if (v is Delegate) f.SetValue(o, null);
					else if (map.TryGetValue(v, out var n)) f.SetValue(o, n);
					else if (v is Array a)
					{
						var b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is { } e && map.TryGetValue(e, out var ne)) b.SetValue(ne, i);
						f.SetValue(o, b);
					}
					else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in l) nl.Add(e != null && map.TryGetValue(e, out var ne) ? ne : e);
						f.SetValue(o, nl);
					}
				}
		}
	}
}
