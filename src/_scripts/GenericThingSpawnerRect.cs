/*
 * Scatters Count objects from a GameObjectCollection across a rectangle centred on this object,
 * then can ask GenericSiteSpawner for bases and fuel. X steps evenly across the width while Z is
 * random, and each object is dropped onto ground found by a downward raycast. Reset supplies the
 * editor defaults.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GenericThingSpawnerRect : MonoBehaviour
{
    public GameObjectCollection GOCSource;
    /// <summary>
    /// X and Z give the rectangle's extents. Y only scales the gizmo.
    /// </summary>
    public Vector3 Size;
    public int Count;
    public bool CastToGround;
    public bool CreateGenericSiteSpawnerAtEnd;

    private Mesh plane;

    private void Reset()
    {
        Size = new Vector3(100, 1f, 100);
        Count = 20;
        CastToGround = true;
        CreateGenericSiteSpawnerAtEnd = true;
    }

    private void Start()
    {
        Game1.SetStillLoading();

        for (int i = 0; i < Count; i++)
        {
            // With Size.x 100 and Count 20, x runs -50, -45 … 45, so the last slot stops one step
            // short of the right edge.
            float x = (i * Size.x / Count) - Size.x / 2f;

            float z = UnityEngine.Random.Range(-Size.z / 2f, Size.z / 2f);

            // The ray starts 500 above this object and reaches 1000, so it finds ground down to
            // 500 below the object. On a miss nothing is placed for that slot.
            Vector3 destinationPos = new Vector3(x, 500, z);
            destinationPos += this.transform.position;
            Ray r = new Ray(destinationPos, Vector3.down);
            RaycastHit h;

            if (Physics.Raycast(r, out h, 1000))
            {
                GameObject go = GameObject.Instantiate(GOCSource.PickNextShuffled());
                go.transform.SetParent(this.transform);
                go.transform.position = h.point;
            }
            else
            {
                Debug.LogError(GetType() + ".Start(): failed to hit ground!");
            }
        }


        // This only records the counts. Sites are placed when the new spawner's Start runs.
        if (CreateGenericSiteSpawnerAtEnd)
        {
            GenericSiteSpawner.CreateLandingsAndFuel();
        }
    }

    /// <summary>
    /// The built-in plane is 10 units across, so scaling by Size/10 matches Size. It is drawn
    /// twice, once flipped, so it shows from above and below. The plane mesh is created once and
    /// cached.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (!plane)
        {
            GameObject quad = GameObject.CreatePrimitive(PrimitiveType.Plane);

            plane = quad.GetComponent<MeshFilter>().sharedMesh;
            DestroyImmediate(quad);
        }

        Gizmos.color = new Color(0, 1f, 1f, 0.25f);
        Vector3 pos = this.transform.position;
        Vector3 scaleXZ = Size / 10f;

        Gizmos.DrawMesh(plane, 0, pos, Quaternion.identity, scaleXZ);
        Gizmos.DrawMesh(plane, 0, pos, Quaternion.Euler(180, 0, 0), scaleXZ);
    }
}
