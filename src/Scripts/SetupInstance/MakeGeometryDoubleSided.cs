/*
 * Makes a mesh visible from both sides on Awake. It appends a second copy of every vertex and a
 * second copy of every triangle with its winding reversed, so recalculated normals point the
 * opposite way on the copy. MeshFilter.mesh works on this object's own mesh instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(MeshFilter))]
public class MakeGeometryDoubleSided : MonoBehaviour
{
    void Awake()
    {
        MeshFilter mf = GetComponent<MeshFilter>();

        int modelVertexCount = mf.mesh.vertices.Length;

        Vector3[] newVertices = new Vector3[modelVertexCount * 2];
        for (int a = 0; a < modelVertexCount; a++)
        {
            newVertices[a] = mf.mesh.vertices[a];
            newVertices[a + modelVertexCount] = mf.mesh.vertices[a];
        }

        int modelTriangleIndicesCount = mf.mesh.triangles.Length;

        int[] newTriangleIndices = new int[modelTriangleIndicesCount * 2];
        // The copies use the same vertices shifted by the original count, with the second and
        // third indices swapped. With 4 vertices, triangle (0, 1, 2) gets the copy (4, 6, 5).
        for (int a = 0; a < modelTriangleIndicesCount; a += 3)
        {
            newTriangleIndices[a] = mf.mesh.triangles[a];
            newTriangleIndices[a + 1] = mf.mesh.triangles[a + 1];
            newTriangleIndices[a + 2] = mf.mesh.triangles[a + 2];

            newTriangleIndices[a + modelTriangleIndicesCount] = mf.mesh.triangles[a + 0] + modelVertexCount;
            newTriangleIndices[a + modelTriangleIndicesCount + 1] = mf.mesh.triangles[a + 2] + modelVertexCount;
            newTriangleIndices[a + modelTriangleIndicesCount + 2] = mf.mesh.triangles[a + 1] + modelVertexCount;
        }

        mf.mesh.vertices = newVertices;
        // Vertices are set before triangles so the new indices, up to twice the original count,
        // refer to existing vertices.
        mf.mesh.triangles = newTriangleIndices;
        mf.mesh.RecalculateNormals();
    }
}
