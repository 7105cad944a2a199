/*
 * Builds a golf ball at runtime: a UV sphere, a sphere collider, the first ball material, a
 * Rigidbody of mass 0.01, a Golfball and a Ballkeeper. A size of 4 gives a collider radius of 2. A
 * null OnSunk is replaced with a callback that logs an error.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GolfballFactory : MonoBehaviour
{
    public static Golfball Create(Vector3 position, float size, Action OnSunk)
    {
        /// size is measured as a diameter, not a radius!
        float r = size / 2f;

        GameObject go = MakeUVSphere.Create(Vector3.one * r, 16, 16);

        var sphcol = go.AddComponent<SphereCollider>();

        sphcol.radius = r;

        go.transform.position = position;

        var mc = Resources.Load<MaterialCollection>("Materials/BallMaterials");
        go.GetComponent<Renderer>().material = mc.Materials[0];

        // Because the Rigidbody exists already, Golfball.Start keeps it and does not apply its own
        // drag defaults.
        var rb = go.AddComponent<Rigidbody>();



        rb.mass = 0.01f;




        if (OnSunk == null)
        {
            OnSunk = delegate
            {
                Debug.LogError("GolfballFactory: didn't supply OnSunk callback!");
            };
        }


        Golfball g = go.AddComponent<Golfball>();
        g.OnSunk = OnSunk;


        go.AddComponent<Ballkeeper>();

        return g;
    }
}
