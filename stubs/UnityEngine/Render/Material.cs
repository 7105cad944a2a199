// Stand-in of the Unity engine: Material, Shader, Texture, Texture2D. Plain implementation, no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		internal Material() : this(Shader.Find("Standard")) { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }

		T Get<T>(string key, T fallback) => props.TryGetValue(key, out var o) ? (T)o : fallback;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureScale { get => Get("_MainTex.scale", Vector2.one); set => SetTextureScale("_MainTex", value); }
		public Vector2 mainTextureOffset { get => Get("_MainTex.offset", Vector2.zero); set => props["_MainTex.offset"] = value; }
		public Color GetColor(string name) => Get(name, Color.white);
		public void SetColor(string name, Color value) => props[name] = value;
		public float GetFloat(string name) => Get(name, 0f);
		public void SetFloat(string name, float value) => props[name] = value;
		public Texture GetTexture(string name) => Get<Texture>(name, null);
		public void SetTexture(string name, Texture value) => props[name] = value;
		public void SetTextureScale(string name, Vector2 value) => props[name + ".scale"] = value;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] px;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; px = new Color[width * height]; }

		int At(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;
		public Color GetPixel(int x, int y) => px[At(x, y)];
		public void SetPixel(int x, int y, Color color) => px[At(x, y)] = color;
		public Color[] GetPixels() => (Color[])px.Clone();
		public void SetPixels(Color[] colors)
		{
			if (colors.Length != px.Length) { Debug.LogError("SetPixels: array size does not match the texture size"); return; }
			px = (Color[])colors.Clone();
		}
		public void Apply() { } // pixels live in memory only: nothing to upload
	}
}
