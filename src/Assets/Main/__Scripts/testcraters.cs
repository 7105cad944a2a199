/*
 * Builds a 7 by 7 grid of moon-textured planes and puts a randomly placed, randomly scaled crater
 * on about one plane in four. Each crater is copied from a template crater that is destroyed at
 * the end.
 */
using UnityEngine;

public class testcraters : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // One material copy is shared by every plane.
        Material m = Object.Instantiate<Material>(Resources.Load<Material>("Textures/moon/moontex1_mtl"));

        GameObject go_demo = CraterFactory.Create(Vector3.one);

        go_demo.AddComponent<MeshCollider>();

        const int iRange = 3;

        const float dx = 10;


        for (int x = -iRange; x <= iRange; x++)
        {
            for (int z = -iRange; z <= iRange; z++)
            {
                // Unity's plane primitive is 10 units square, so a 10-unit step tiles the planes
                // edge to edge from -30 to 30.
                Vector3 vcenter = new Vector3(x, 0, z) * dx;

                GameObject go = GameObject.CreatePrimitive(PrimitiveType.Plane);
                go.transform.position = vcenter;
                go.GetComponent<Renderer>().material = m;

                if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    // Add a smaller crater
                    GameObject gosmall = GameObject.Instantiate(go_demo);

                    gosmall.transform.position = vcenter + new Vector3(UnityEngine.Random.Range(-3f, 3f), 0, UnityEngine.Random.Range(-3f, 3f));
                    gosmall.transform.localScale = UnityEngine.Vector3.one * UnityEngine.Random.Range(0.6f, 1f);
                }
            }
        }

        GameObject.Destroy(go_demo);
    }

}
