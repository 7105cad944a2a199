// Stand-in of the Unity engine: Gradient, AnimationCurve. Plain implementation, no rendering.
using System;

namespace UnityEngine
{
	public enum GradientMode { Blend, Fixed }

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
		public GradientMode mode;
		public Color Evaluate(float t)
		{
			var c = Sample(colorKeys, k => k.time, (a, b, f) => Color.LerpUnclamped(a.color, b.color, f), Color.white);
			c.a = Sample(alphaKeys, k => k.time, (a, b, f) => Mathf.LerpUnclamped(a.alpha, b.alpha, f), 1f);
			return c;

			T Sample<K, T>(K[] keys, Func<K, float> time, Func<K, K, float, T> lerp, T none)
			{
				if (keys == null || keys.Length == 0) return none;
				int n = keys.Length;
				if (t <= time(keys[0])) return lerp(keys[0], keys[0], 0);
				for (int i = 1; i < n; i++)
					if (t <= time(keys[i]))
						return mode == GradientMode.Fixed ? lerp(keys[i], keys[i], 0) : lerp(keys[i - 1], keys[i], (t - time(keys[i - 1])) / Math.Max(1e-6f, time(keys[i]) - time(keys[i - 1])));
				return lerp(keys[n - 1], keys[n - 1], 0);
			}
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	// Linear between keys whose tangents are both 0, else cubic Hermite; clamped outside the keys.
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public float Evaluate(float t)
		{
			int n = keys?.Length ?? 0;
			if (n == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < n; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0) return b.value;
				float s = (t - a.time) / dt;
				if (a.outTangent == 0 && b.inTangent == 0) return a.value + (b.value - a.value) * s;
				float s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[n - 1].value;
		}
	}
}
