// Stand-in of the Unity engine: Renderer, MeshRenderer, LineRenderer, ParticleSystem, Light, RenderSettings, Gizmos. Plain implementation, no rendering.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		bool owned;
		public bool enabled = true;
		public Material sharedMaterial { get => mat; set { mat = value; owned = false; } }
		public Material material
		{
			get
			{
				if (!owned) { mat = mat == null ? new Material() { name = "Default-Material (Instance)" } : new Material(mat) { name = mat.name + " (Instance)" }; owned = true; }
				return mat;
			}
			set { mat = value; owned = true; }
		}
		internal override void InternalOnCopied(Component original) => owned = false;
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] pts = { Vector3.zero, Vector3.forward };
		public bool useWorldSpace = true;
		public float startWidth = 1, endWidth = 1;
		public int positionCount { get => pts.Length; set => System.Array.Resize(ref pts, value); }
		public void SetPosition(int index, Vector3 position) => pts[index] = position;
		public Vector3 GetPosition(int index) => pts[index];
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;
		MinMaxCurve rate = 10;
		public EmissionModule emission => new EmissionModule(this);

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get => ps.emitting; set => ps.emitting = value; }
			public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value; }
			public float rateOverTimeMultiplier { get => ps.rate.constant; set => ps.rate.constant = value; }
		}

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}
	}

	public enum LightType { Spot, Directional, Point, Area, Disc }
	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1, range = 10;
		public LightShadows shadows;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight = new Color(0.212f, 0.227f, 0.259f);
		internal static void InternalReset() { skybox = null; ambientLight = new Color(0.212f, 0.227f, 0.259f); }
	}

	// Editor-only drawing (OnDrawGizmos); the player never calls it.
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawMesh(Mesh mesh, int submeshIndex, Vector3 position, Quaternion rotation, Vector3 scale) { }
	}
}

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType { Direct3D11 = 2, Null = 4, OpenGLCore = 17, Vulkan = 21 }
}
