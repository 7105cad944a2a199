/*
 * Reads heights from a texture's red channel at pixel coordinates, with the texture size as the
 * grid size. A default power curve of 3.5 flattens the lowlands.
 */
using UnityEngine;

public class HeightmapFromTexture2D : IHeightmapProvider {

	Texture2D t2d;
	
	public HeightmapFromTexture2D (Texture2D _t2d)
	{
		t2d = _t2d;
		PowerScale = 3.5f;
	}
	
	public int width {
		get {
			return t2d.width;
		}
	}
	
	public int height {
		get {
			return t2d.height;
		}
	}

	
	public float GetHeightAt (int x, int y)
	{
		return t2d.GetPixel(x, y).r;
	}
	
	public float PowerScale
	{
		get; set;
	}


	
	public float ApplyFinalPowerScaling (float input)
	{
		return Mathf.Pow(input, PowerScale);
	}
	
	public override string ToString ()
	{
		return string.Format ("[HeightmapFromTexture2D: {0}]", t2d.name);
	}
}
