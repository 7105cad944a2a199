/*
 * A test of copying a heightmap. Awake builds a 33-resolution source with a 2×2 patch at offset
 * (20,20) and an empty target. Start scans the source twice: the first pass finds the bounding box
 * of samples at or above EmptyAmount, and the second writes every source sample into the target,
 * shifted so the box's midpoint lands at index 0. Cells shifted outside the target are dropped.
 */
using UnityEngine;

public class ztestonly_terrain_copying : MonoBehaviour {

    public TerrainData TerrainSource;
    public TerrainData TerrainTarget;

	void Awake()
	{
		TerrainSource = new TerrainData { heightmapResolution = 33 };
		TerrainSource.SetHeights(20, 20, new float[,] { { 0.2f, 0.4f }, { 0.4f, 0.2f } });
		TerrainTarget = new TerrainData { heightmapResolution = 33 };
	}

	void Start ()
    {
        int HM_res_source = TerrainSource.heightmapResolution;
        float[,] source = TerrainSource.GetHeights(0, 0, HM_res_source, HM_res_source);
        int HM_res_target = TerrainTarget.heightmapResolution;
        // The target is read first, so cells the copy never reaches keep their existing heights.
        float [,] target = TerrainTarget.GetHeights(0, 0, HM_res_target, HM_res_target);


        // The minimums start at the resolution and the maximums at 0, so the first sample found
        // sets both.
        int SoMinx = HM_res_source;
        int SoMaxx = 0;
        int SoMinz = HM_res_source;
        int SoMaxz = 0;

        float EmptyAmount = 0.0001f;

        // The two passes must run in order, because the second pass needs the final box from the
        // first.
        for (int loop=1;loop<=2;loop++)
        {
            for (int z = 0; z < HM_res_source; z++)
            {
                for (int x = 0; x < HM_res_source; x++)
                {
                    float V = source[x, z];

                    if (loop == 1)
                    {
                        if (V >= EmptyAmount)
                        {
                            if (x < SoMinx)
                            {
                                SoMinx = x;
                            }

                            if (x > SoMaxx)
                            {
                                SoMaxx = x;
                            }

                            if (z < SoMinz)
                            {
                                SoMinz = z;
                            }

                            if (z > SoMaxz)
                            {
                                SoMaxz = z;
                            }
                        }
                    }
                    
                    if (loop == 2)
                    {
                        // With the patch at 20..21 in both indices, the half-width is (21-20)/2 =
                        // 0, so dest = index - 20 and the patch lands at 0..1. Samples below index
                        // 20 fall off the negative side. If no sample reaches EmptyAmount, the
                        // minimum stays 33, the maximum stays 0, and the offset becomes -33/2 =
                        // -16.
                        int offsetx = (SoMaxx - SoMinx) / 2;
                        int offsetz = (SoMaxz - SoMinz) / 2;
                       
                        int destx = x - SoMinx - offsetx;
                        int destz = z - SoMinz - offsetz;
                        
                        // Every sample inside the bounds is copied, including empty ones, so zeros
                        // overwrite target cells too.
                        if (destx >= 0 && destx < target.GetLength(0) && destz >= 0 && destz < target.GetLength(1))
                        {
                            target[destx, destz] = V;
                        }
                    }
                }
            }
        }


        TerrainTarget.SetHeights(0, 0, target);
	}
}
