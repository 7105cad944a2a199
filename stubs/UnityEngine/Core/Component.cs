// Stand-in of the Unity engine: Component, Behaviour, MonoBehaviour and message dispatch. Plain implementation, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public bool CompareTag(string t) => go.CompareTag(t);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

		internal virtual void InternalOnAdded() { }
		internal virtual void InternalOnRemoved() { }
		internal virtual void InternalOnCopied(Component original) { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m && m.awoken && go.activeInHierarchy) Messages.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type t, string name)
		{
			if (cache.TryGetValue((t, name), out var m)) return m;
			for (var x = t; m == null && x != null && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject); x = x.BaseType)
				foreach (var c in x.GetMethods(Any))
					if (c.Name == name && c.GetParameters().Length <= 1 && !c.IsGenericMethodDefinition) { m = c; if (c.GetParameters().Length == 0) break; }
			return cache[(t, name)] = m;
		}

		internal static bool Has(object target, string name) => Find(target.GetType(), name) != null;

		// Calls a message by name; returns what it returned (for IEnumerator Start). Exceptions are logged.
		internal static object Call(object target, string name, object arg = null)
		{
			var m = Find(target.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
	}
}
