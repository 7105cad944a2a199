// Stand-in of the Unity engine: Terrain and TerrainData (heightmap). Plain implementation, no rendering.
using System;

namespace UnityEngine
{
	public class SplatPrototype
	{
		public Texture2D texture;
	}

	public class TerrainData : Object
	{
		internal float[] h = new float[513 * 513];
		int res = 513;
		public Vector3 size { get; set; } = new Vector3(1000, 600, 1000);
		public SplatPrototype[] splatPrototypes { get; set; } = new SplatPrototype[0];
		public int heightmapResolution { get => res; set { res = Math.Max(value, 2); h = new float[res * res]; } }

		// Heights are normalized 0..1 and indexed [y, x] as in Unity.
		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			var r = new float[height, width];
			for (int j = 0; j < height; j++) for (int i = 0; i < width; i++) r[j, i] = h[(yBase + j) * res + xBase + i];
			return r;
		}
		public void SetHeights(int xBase, int yBase, float[,] heights)
		{
			for (int j = 0; j < heights.GetLength(0); j++)
				for (int i = 0; i < heights.GetLength(1); i++)
					if (yBase + j < res && xBase + i < res) h[(yBase + j) * res + xBase + i] = Mathf.Clamp01(heights[j, i]);
		}
		// Height in world units above the terrain's origin at normalized position (x, y), on the collision triangles.
		public float GetInterpolatedHeight(float x, float y)
		{
			float gx = Mathf.Clamp01(x) * (res - 1), gz = Mathf.Clamp01(y) * (res - 1);
			int i = Math.Min((int)gx, res - 2), j = Math.Min((int)gz, res - 2);
			float u = gx - i, v = gz - j, h00 = h[j * res + i], h10 = h[j * res + i + 1], h01 = h[(j + 1) * res + i], h11 = h[(j + 1) * res + i + 1];
			return (v > u ? h00 + (h11 - h01) * u + (h01 - h00) * v : h00 + (h10 - h00) * u + (h11 - h10) * v) * size.y;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData { get; set; }
	}
}
