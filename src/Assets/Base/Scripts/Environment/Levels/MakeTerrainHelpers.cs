/*
 * Makes a flat grass ground cube under a given parent, falling back to a 300 × 1 × 300 size when
 * it is passed a zero vector.
 */
using UnityEngine;

public class MakeTerrainHelpers
{
    public static GameObject MakeGrassPlane(Transform transform, Vector3 scale)
    {
        if (scale == Vector3.zero)
        {
            scale = new Vector3(300f, 1f, 300f);
        }

        var planeGreen = GameObject.CreatePrimitive(PrimitiveType.Cube);
        planeGreen.name = "MakeTerrainHelpers.MakeGrassPlane();";
        planeGreen.transform.SetParent(transform);
        // Lowered by 0.5 so that with the default height of 1 the top face sits at local y = 0.
        planeGreen.transform.localPosition = Vector3.zero + Vector3.down * 0.5f;
        planeGreen.transform.localScale = scale;
        planeGreen.GetComponent<Renderer>().material = new Material(Resources.Load<Material>("Textures/ground/grass_mtl"));
        // The texture scale follows the overall size. For 300 × 1 × 300 the magnitude is about
        // 424.3, which gives about 0.042.
        planeGreen.GetComponent<Renderer>().material.mainTextureScale = Vector2.one * scale.magnitude / 10000f;

        SetUVToWorld.AddToAllMeshRenderersWithMeshFilters(planeGreen, false, null);

        return planeGreen;
    }
}
