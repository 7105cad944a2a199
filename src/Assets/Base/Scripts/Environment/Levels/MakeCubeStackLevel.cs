/*
 * Builds a level of stepped "cube stack" towers standing on a grass plane. Create lays the ground
 * through MakeTerrainHelpers and walks columns along x. For each column it draws random z values
 * until one is far enough from every stack already placed, then puts a CreateStack tower there
 * with a random yaw. CreateStack builds each tower from the bottom up: every pass adds a plate
 * with four corner posts, then shrinks and shifts the footprint for the next plate until it
 * becomes too small.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MakeCubeStackLevel : MonoBehaviour
{
    /// <summary>
    /// Step along x between stack columns.
    /// </summary>
    const float NominalSpacing = 20f;
    /// <summary>
    /// Minimum distance between any two stack centers. It is twice the column step, so neighbouring
    /// columns must use z to keep clear of each other.
    /// </summary>
    const float MinimalSpacing = 40;

    public static GameObject CreateStack()
    {
        var parent = new GameObject("StackBase");
        
        // The integer Range overload excludes its maximum, so the starting width and depth are
        // whole numbers from 20 to 39.
        var dims = new Vector3(Random.Range(20,40), 1f, Random.Range(20,40));
        Vector3 height = Vector3.zero;

        // One material copy for all plates and one for all posts of this stack, so each stack
        // shares a single instance of each.
        var materialPlate = new Material(Resources.Load<Material>("Materials/CubeStack_Plate"));
        var materialPost = new Material(Resources.Load<Material>("Materials/CubeStack_Post"));

        // Each pass adds one level 1.5 units above the last, and only the size check at the bottom
        // ends the loop.
        for (;;)
        {
            height += Vector3.up * 1.5f;
            var platform = GameObject.CreatePrimitive(PrimitiveType.Cube);
            platform.transform.SetParent(parent.transform);
            platform.transform.localPosition = height;
            platform.transform.localScale = new Vector3(dims.x, 0.75f, dims.z);
            platform.GetComponent<Renderer>().material = materialPlate;

            
            for (int xchg = -1; xchg <= 1; xchg += 2)
            {
                for (int zchg = -1; zchg <= 1; zchg += 2)
                {
                    // The posts sit 0.7 inside each plate corner and 0.75 below the plate center.
                    // The parent is still at the origin here, so setting the world position gives
                    // the same result as setting a local one.
                    var pos = height + new Vector3(xchg*(dims.x/2f-0.7f), -0.75f, zchg*(dims.z/2f-0.7f));
                    var post = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    post.transform.SetParent(parent.transform);
                    post.transform.position = pos;
                    post.transform.localScale = new Vector3(0.5f, 2.75f, 0.5f);
                    post.GetComponent<Renderer>().material = materialPost;
                }
            }

            float dimXChange = Random.Range(1f, 5f);
            float dimZChange = Random.Range(1f, 5f);
            // A shift of at most half the shrink keeps the next plate inside the one below. For
            // example, width 30 shrunk by 4 and shifted by 2 puts the new edge at 2 + 13 = 15,
            // exactly the old half-width.
            float shiftX = Random.Range(0f, dimXChange / 2);
            float shiftZ = Random.Range(0f, dimZChange / 2);

            dims.x -= dimXChange;
            dims.z -= dimZChange;
            height.x += shiftX;
            height.z += shiftZ;

            // The check runs after shrinking, so every plate that was built is at least 4 wide. A
            // 20-wide start that shrinks about 3 per level gives roughly 6 plates.
            if (dims.x < 4f || dims.z < 4f)
                break;
        }

        SetUVToWorld.AddToAllMeshRenderersWithMeshFilters(parent, false, null);

        return parent;
    }

    public static GameObject Create(Vector3 size)
    {
        var lvl = new GameObject("MakeCubeStackLevel.Create();").AddComponent<MakeCubeStackLevel>();

        MakeTerrainHelpers.MakeGrassPlane(lvl.transform, size);


        List<Vector3> placed = new List<Vector3>();

        // Columns start 10 units inside the edge and are 20 apart. For size.x 300 that gives x =
        // -140, -120, …, 120, which is 14 columns.
        for (float x = -size.x/2 + 10f; x < size.x / 2 - 10; x += NominalSpacing)
        {
            bool success = false;
            Vector3 pos = Vector3.zero;
            // Draw new z values until the candidate is at least MinimalSpacing from every earlier
            // position.
            while (!success)
            {
                float z = Random.Range(-size.z / 2 + 10, size.z/2 - 10);
                pos = new Vector3(x, 0, z);
                success = true;
                foreach (var p in placed)
                {
                    if (Vector3.Distance(p, pos) < MinimalSpacing)
                    {
                        success = false;
                        break;
                    }
                }
                
            }
            placed.Add(pos);

            var ob = CreateStack();
            ob.transform.SetParent(lvl.transform);
            // Position and rotation are set after parenting, so they are world values while the
            // stack stays under the level object.
            ob.transform.position = pos;
            ob.transform.rotation = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
        }

        return lvl.gameObject;
    }
}
