/*
 * For each direct child, renames it with a running index, places a marker copy at it, and adds an
 * invisible trigger cube near the ground below it. Golfball reacts to entering any trigger, so the
 * cube acts as the hole sensor. The cube sits 1 unit above the ground hit, or 3 units below the
 * child when the cast misses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GolfPinMarkerMaker : MonoBehaviour
{
    [Header("This script marks all children as sinkable")]
    [Header("golf pins, casting downwards.")]
    [Header("-------------------------------")]
    [Header("This is how to mark the pins:")]
    public GameObject MarkerToUse;

    // Use this for initialization
    void Start()
    {
        int ctr = 0;
        foreach (Transform child in transform)
        {
            child.name = "FlagOrigin:" + ctr;
            ctr++;

            var go = Instantiate(MarkerToUse);
            go.transform.SetParent(child);
            go.transform.position = child.position;


            var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.name = "Cube: Ball in hole sensor";
            cube.transform.SetParent(child);
            var pos = child.position + Vector3.down * 3;
            RaycastHit h;

            // Starting 1 unit above the child lets the cast find ground right at the child's
            // height.
            var r1 = new Ray(child.position + Vector3.up, Vector3.down);

            if (Physics.Raycast(r1, out h, 500))
            {
                pos = h.point + Vector3.up;
            }


            cube.transform.position = pos;
            // Scaling the unit primitive cube gives a sensor 25 units wide and 1 unit tall.
            cube.transform.localScale = new Vector3(25, 1, 25);
            var bc = cube.GetComponent<BoxCollider>();
            bc.isTrigger = true;

            var mr = cube.GetComponent<MeshRenderer>();
            mr.enabled = false;
        }
    }
}
