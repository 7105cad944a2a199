/*
 * Builds a ground plane and a sphere 3 units up. It parents a root to the sphere, 1 unit to its
 * left in local space, and sets its world rotation so the root's forward (+z) points straight down
 * (-y). It then attaches a jetblast_feeler there, passing lambdas that always return 10 and 7.
 */
using UnityEngine;

public class ztestonly_jetblast : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        Vector3 target = Vector3.up * 3f;
        GameObject.CreatePrimitive(PrimitiveType.Plane);

        GameObject Target = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        Target.transform.position = target;
        Transform Root = new GameObject("Jetblast Root").transform;
        Root.SetParent(Target.transform);
        Root.localPosition = Vector3.left * 1f;
        Root.rotation = Quaternion.Euler(90, 0, 0);

        jetblast_feeler.Attach(Root, () => { return 10f; }, () => { return 7f; });
    }

	// Update is called once per frame
	void Update () {
	
	}
}
