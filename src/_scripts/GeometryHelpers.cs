/*
 * Puts a cube of random height between 1.5 and 12 at pos under parent, and returns pos raised by
 * that height.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GeometryHelpers
{
    public static Vector3 MakeRandomHeightCubeStand(Transform parent, Vector3 pos)
    {
        var hgt = UnityEngine.Random.Range(1.5f, 12f);


        var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        go.transform.localScale = new Vector3(1, hgt, 1);

        pos += Vector3.up * hgt;


        return pos;
    }
}
