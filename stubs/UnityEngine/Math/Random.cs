// Stand-in of the Unity engine: Random (one seedable System.Random). Plain implementation, no rendering.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(1);
		public static void InitState(int seed) => rng = new System.Random(seed);
		internal static void InternalReset() => InitState(1);
		public static float value => (float)(rng.Next(0, 0x1000001) / (double)0x1000000);
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => min == max ? min : min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
		public static Vector3 onUnitSphere { get { float z = Range(-1f, 1f), t = Range(0f, 2f * MathF.PI), r = MathF.Sqrt(1f - z * z); return new Vector3(r * MathF.Cos(t), r * MathF.Sin(t), z); } }
		public static Vector3 insideUnitSphere => onUnitSphere * MathF.Cbrt(value);
		public static Vector2 insideUnitCircle { get { float t = Range(0f, 2f * MathF.PI), r = MathF.Sqrt(value); return new Vector2(r * MathF.Cos(t), r * MathF.Sin(t)); } }
	}
}
