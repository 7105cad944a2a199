/*
 * Builds a crater mesh from a center vertex plus six rings of 21 vertices. A profile table gives
 * each ring's radius and height, scaled per axis, with a small random height jitter. The mesh uses
 * a lazily loaded, cached material, and Reset drops that cache so the next access loads a fresh
 * copy.
 */
using UnityEngine;

public class CraterFactory
{
  static Material _moontex1_mtl1;
  public static Material moontex1_mtl1 {
    get {
      if (_moontex1_mtl1 == null) {
        _moontex1_mtl1 = Object.Instantiate(Resources.Load<Material>("Textures/moon/moontex1_mtl"));
        _moontex1_mtl1.mainTextureScale = Vector2.one * 0.1f;
      }
      return _moontex1_mtl1;
    }
  }
  public static void Reset()
  {
    _moontex1_mtl1 = null;
  }
  public static GameObject Create(Vector3 scale)
  {
    const float heightMultiplier = 0.5f;
    // Pairs of radius and height, from inner to outer: the rim peaks at radius 2.6 and dips below
    // ground level at 4.
    var verysimpledata = new float[]{
      2,    0.2f,   //rise
      2.4f,  0.5f,
      2.6f,  1f,
      2.8f,  0.5f,
      3.2f,  0.2f,
      4.0f, -0.1f,  //dip back
    };
    
    var ret = new GameObject("CraterFactory.Create();");
    
    var newVertices = new System.Collections.Generic.List<Vector3>();
    var newTriangles = new System.Collections.Generic.List<int>();
    var newUVs = new System.Collections.Generic.List<Vector2>();
    
    newVertices.Add(Vector3.zero);
    newUVs.Add(Vector3.zero);
    // Each ring has 21 distinct vertices. The loop runs to 21 inclusive, and jj wraps that last
    // step back to the ring's first vertex, closing the seam.
    const int ringSize = 21;
    
    for (var i=0; i<verysimpledata.Length; i+=2) {
      var rad = verysimpledata[i];
      var ht  = verysimpledata[i+1];
      
      var verticesStart = newVertices.Count;
      for (var j=0; j<=ringSize; j++) {
        var jj = j % ringSize;
        if (j < ringSize) {
          var angle = j * Mathf.PI * 2 / ringSize;
          var newVertex = new Vector3(
            Mathf.Sin(angle) * rad * scale.x,
            heightMultiplier * (ht + Random.Range(0f, 0.1f)) * scale.y,
            Mathf.Cos(angle) * rad * scale.z);
          newVertices.Add(newVertex);
          // UVs are the scaled x and z, so with the 0.1 texture scale one tile spans 10 units.
          newUVs.Add(new Vector2(newVertex.x, newVertex.z));
        }
        
        if (j > 0) {
          // The first ring fans out to the center vertex. Each later ring forms two triangles per
          // segment with the ring 21 vertices back: for the second ring, start 22 and j 1 give
          // (22, 23, 1) and (23, 2, 1). The mesh has 127 vertices and 231 triangles.
          if (i == 0) {
            newTriangles.Add(0);
            newTriangles.Add(j);
            newTriangles.Add(1 + jj);
          } else {
            newTriangles.Add(verticesStart + (j-1));
            newTriangles.Add(verticesStart + jj);
            newTriangles.Add(verticesStart + (j-1) - ringSize);
            newTriangles.Add(verticesStart + jj);
            newTriangles.Add(verticesStart + jj - ringSize);
            newTriangles.Add(verticesStart + (j-1) - ringSize);
          }
        }
      }
    }
    var meshfilter = ret.AddComponent<MeshFilter>();
    meshfilter.mesh.vertices = newVertices.ToArray();
    meshfilter.mesh.normals = new Vector3[newVertices.Count];
    meshfilter.mesh.triangles = newTriangles.ToArray();
    meshfilter.mesh.uv = newUVs.ToArray();
    meshfilter.mesh.RecalculateBounds();
    meshfilter.mesh.RecalculateNormals();
    var meshrenderr = ret.AddComponent<MeshRenderer>();
    meshrenderr.material = moontex1_mtl1;
    return ret;
  }
}
