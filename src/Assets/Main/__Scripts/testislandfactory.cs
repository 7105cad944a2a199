/*
 * Test scene: a low-poly ocean and three islands 40 units apart along z. The main camera orbits at
 * 40 degrees per second, and the ocean is kept 60 units out on the far side of the orbit center
 * and updated by hand each frame.
 */
using UnityEngine;

public class testislandfactory : MonoBehaviour
{
    MakeTerrainLowPolyOcean ocean;

    // Use this for initialization
    void Start()
    {
        gameObject.AddComponent<Escape>();

        ocean = MakeTerrainLowPolyOcean.Create(50, 7);

        Texture2D t2d_color = Resources.Load<Texture2D>("Textures/Islands/islands1");

        for (int i = 0; i < 3; i++)
        {
            GameObject go = IslandFactory.Create(t2d_color, i, 16, 1);
            go.transform.position = Vector3.forward * (i - 1) * 40;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        Quaternion q = Quaternion.Euler(0, 40.0f * Time.time, 0);

        Vector3 vq = q * (Vector3.back * 70 + Vector3.up * 20);

        Camera.main.transform.position = vq;
        Camera.main.transform.LookAt(Vector3.up * vq.y); // Level

        ocean.transform.position = q * (Vector3.forward * 60);


        ocean.MyUpdate();
    }
}
