// Stand-in of the Unity engine: GameObject. Plain implementation, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new();
		internal bool self = true, template;
		internal SceneData sceneData;
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			template = EngineLoop.buildingTemplate;
			transform = new Transform();
			Attach(transform);
			if (!template) EngineLoop.Register(this);
			foreach (var t in components) AddComponent(t);
		}

		internal bool ActiveChain => self && (transform.parent == null || transform.parent.gameObject.ActiveChain);
		public bool activeInHierarchy => !template && !destroyed && ActiveChain;
		public Scene scene => new Scene(transform.root.gameObject.sceneData);
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) EngineLoop.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			foreach (var a in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var f in a.GetType().GetFields())
					if (f.GetValue(a) is Type r && GetComponent(r) == null) AddComponent(r);
			Component c;
			if (typeof(Transform).IsAssignableFrom(t))
			{
				if (t.IsInstanceOfType(transform)) return transform;
				c = (Component)Activator.CreateInstance(t, true);
				((Transform)c).TakeOver(transform);
				comps[0] = c;
				transform = (Transform)c;
				c.go = this;
			}
			else Attach(c = (Component)Activator.CreateInstance(t, true));
			if (!template) c.InternalOnAdded();
			if (c is MonoBehaviour m && !template) EngineLoop.Added(m);
			return c;
		}
		void Attach(Component c) { c.go = this; comps.Add(c); }

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			void Walk(GameObject g) { if (!includeInactive && !g.self) return; l.AddRange(g.comps.OfType<T>()); foreach (var k in g.transform.kids) Walk(k.gameObject); }
			Walk(this);
			return l.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				foreach (var c in t.gameObject.comps) if (c is T r) return r;
			return default;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && Messages.Has(m, methodName)) { got = true; Messages.Call(m, methodName, value); }
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			var mesh = Mesh.InternalPrimitive(type);
			g.AddComponent<MeshFilter>().sharedMesh = mesh;
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Cube) g.AddComponent<BoxCollider>();
			else if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder) g.AddComponent<CapsuleCollider>();
			else g.AddComponent<MeshCollider>().sharedMesh = mesh;
			return g;
		}

		public static GameObject Find(string name)
		{
			var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
			foreach (var g in EngineLoop.objects)
			{
				if (!g.activeInHierarchy || g.name != parts[0] || (name.StartsWith("/") && g.transform.parent != null)) continue;
				var t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
