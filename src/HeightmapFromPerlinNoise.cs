/*
 * Produces heights by summing layers of Unity Perlin noise, each shifted and scaled by a
 * rectangle, passed through an optional filter and mapped to floor plus span. The sum is clamped
 * to 0 to 1, and callers apply the power curve afterwards. The step filters turn smooth noise into
 * plateaus joined by linear ramps.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeightmapFromPerlinNoise : IHeightmapProvider {
	

	public class PerlinNoiseInput
	{
		private Rect r;
		private System.Func<float, float> filter;
		private float floor;
		private float span;
		
		public PerlinNoiseInput(Rect _rect, System.Func<float, float> _filter, float _floor, float _span)
		{
			r = _rect;
			if (_filter == null)
			{
				filter = delegate(float x) { return x;};
			}
			else
			{
				filter = _filter;
			}
			floor = _floor;
			span = _span;
		}
		
		/// <summary>
		/// Samples at (fx - r.x) * r.width. For example, noise 0.5 with floor 0 and span 0.4 gives
		/// 0.2.
		/// </summary>
		public float Evaluate(float fx, float fy)
		{
			float x = (fx - r.x) * r.width;
			float y = (fy - r.y) * r.height;
			float z = Mathf.PerlinNoise(x, y);
			z = filter(z);
			z *= span;
			z += floor;
			return z;
		}
	}
	
	List<PerlinNoiseInput> PerlinNoiseInputs;
	
	int xsize;
	int ysize;
	public HeightmapFromPerlinNoise(int _xsize, int _ysize)
	{
		PerlinNoiseInputs = new List<PerlinNoiseInput>();
		xsize = _xsize;
		ysize = _ysize;
		// Defaults to 2.5, which pushes low heights down once callers apply
		// ApplyFinalPowerScaling.
		PowerScale = 2.5f;
	}
	
	#region IHeightmapProvider implementation
	
	public int width {
		get {
			return xsize;
		}
	}
	
	public int height {
		get {
			return ysize;
		}
	}
	
	public float GetHeightAt (int x, int y)
	{
		float fx = ((float) x)/xsize;
		float fy = ((float) y)/ysize;
		
		float result = 0f;
		
		for (int i = 0; i < PerlinNoiseInputs.Count; ++i)
		{
			result += PerlinNoiseInputs[i].Evaluate(fx, fy);
		}
		
		// The clamp keeps the summed layers, which can exceed 1, within 0 to 1.
		if (result < 0f)
			result = 0f;
	
		if (result >= 1f)
			result = 1f;
		
		return result;
	}
	
	public float PowerScale
	{
		get;
		set;
	}

	
	public float ApplyFinalPowerScaling (float input)
	{
		return Mathf.Pow(input, PowerScale);
	}
	
	#endregion
	
	/// <summary>
	/// Needs exactly one more value than cutoffs. The first cutoff whose ramp the input has not
	/// passed decides the result. With cutoffs [0.5], values [0, 1] and width 0.1, input 0.52 gives
	/// (0.52 - 0.45) / 0.1 = 0.7.
	/// </summary>
	static public float FilterMultiStep(float input, float[] cutoffs, float[] values, float width)
	{
		if (cutoffs.Length + 1 != values.Length)
		{
			throw new System.InvalidOperationException("FilterMultiStep(): cutoffs array must be one shorter than values!");
		}
		
		for (int i = 0; i < cutoffs.Length; ++i)
		{
			if (input < (cutoffs[i] - width/2f))
			{
				return values[i];
			}
			else if (input < (cutoffs[i] + width/2f))
			{
				float f = input - (cutoffs[i] - width/2f);
				f /= width;
				return Mathf.Lerp(values[i], values[i+1], f);
			}
		}
		
		return values[values.Length-1];
	}
	
	/// <summary>
	/// Ramps from 0 to 1 across width, centred on the cutoff: with cutoff 0.6 and width 0.1, 0.55
	/// gives 0, 0.6 gives 0.5 and 0.65 gives 1.
	/// </summary>
	static public float Filter2Step(float input, float cutoff, float width)
	{
		if (input < (cutoff - width/2f))
		{
			return 0f;
		}
		else if (input < (cutoff + width/2f))
		{
			float f = input - (cutoff - width/2f);
			f /= width;
			return f;
		}
		
		return 1f;
	}
	
	public void AddInput (PerlinNoiseInput pni)
	{
		PerlinNoiseInputs.Add(pni);
	}
	
	
	
	
}
