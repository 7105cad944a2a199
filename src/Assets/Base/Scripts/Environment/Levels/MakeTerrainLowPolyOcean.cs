/*
 * Builds an animated low-poly ocean. Create lays out a triangular lattice mesh, gives each vertex
 * a random sine phasor and a radial amplitude falloff, and adds a deadly collider plane and four
 * flat far planes. Each MyUpdate call first works out how far the object sits from the world
 * lattice (UpdateZeroPoint). It then moves the vertices back onto world-aligned positions, picks
 * phasors by world cell so the waves stay in place as the object moves, and writes either the
 * shared-vertex mesh or a flat-shaded copy. MyUpdate must be called from outside, once per frame.
 */
using UnityEngine;

public class MakeTerrainLowPolyOcean : MonoBehaviour
{
    private Mesh mesh;

    /// <summary>
    /// Per-vertex wave state: height is sin(phase) × amplitude, and phase advances by rate radians
    /// per second.
    /// </summary>
    private struct WaterPhasor
    {
        public float amplitude;
        public float phase;
        public float rate;
    }

    private WaterPhasor[] waterPhasors;

    public float AmplitudeAttenuation = 1f;

    /// <summary>
    /// Rest positions of the lattice vertices relative to the object, built once and never changed.
    /// </summary>
    private Vector3[] originalVertexPositions;

    /// <summary>
    /// Per-vertex multiplier: 1 near the center, 0 at the rim, and linear in between.
    /// </summary>
    private float[] amplitudeFalloffTable;

    private Vector3[] verticesForSmoothed;
    private Vector3[] verticesForSharp;

    private Vector2[] uvsForSmoothed;
    private Vector2[] uvsForSharp;

    private int[] trianglesForSmoothed;
    private int[] trianglesForSharp;
    
    /// <summary>
    /// Maps each sharp vertex to the smooth vertex it copies. There is one entry per triangle
    /// index, so no sharp vertex is shared.
    /// </summary>
    private System.Collections.Generic.List<int> sharpToSmoothLookup;

    /// <summary>
    /// World size of one lattice step: XSpacing along x, and ZSpacing for two rows along z, which
    /// keeps the odd-row offset aligned.
    /// </summary>
    private float XSpacing;
    private float ZSpacing;

    private int AcrossTwice; // this is the "hold" down of two rows

    private static void SetupWaterTexture(Renderer rndrr)
    {
        rndrr.material.mainTexture = Resources.Load<Texture2D>("Textures/noise_for_water");
        // The UVs are world x/z, so this scale sets how many world units one texture repeat
        // covers, here 500.
        rndrr.material.mainTextureScale = Vector2.one*0.002f;
        var col = new Color(0.4f, 1f, .8f);
        rndrr.material.color = col;
    }

    public static MakeTerrainLowPolyOcean Create(int size, float edgelen)
    {
        var lvl = new GameObject("MakeTerrainLowPolyOcean.Create();").AddComponent<MakeTerrainLowPolyOcean>();

        int w = size;
        int h = size;

        var vertices = new System.Collections.Generic.List<Vector3>();
        var tris = new System.Collections.Generic.List<int>();

        // The height of an equilateral triangle with side 1, about 0.866, which is the row spacing
        // as a fraction of edge length.
        float ah = Mathf.Sqrt(0.75f);

        lvl.XSpacing = edgelen;
        lvl.ZSpacing = edgelen * ah * 2;

        lvl.AcrossTwice = w * 2;

        int counter = 0;

        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                var pos = new Vector3((x - h * 0.5f) * edgelen, 0f, (y - w * 0.5f) * ah * edgelen);
                // Odd rows shift half an edge along x, making the lattice triangular.
                if ((y & 1) != 0)
                    pos += Vector3.right * 0.5f * edgelen;

                vertices.Add(pos);

                // Each vertex past the first row and column closes two triangles with its left
                // neighbour (counter-1), the vertex below (counter-w) and the one below-left
                // (counter-w-1). The split differs by row parity to follow the odd-row offset.
                if (x > 0 && y > 0)
                {
                    if ((y & 1) == 0)
                    {
                        tris.Add(counter);
                        tris.Add(counter - w);
                        tris.Add(counter - (w + 1));

                        tris.Add(counter);
                        tris.Add(counter - (w + 1));
                        tris.Add(counter - 1);
                    }
                    else
                    {
                        tris.Add(counter);
                        tris.Add(counter - w);
                        tris.Add(counter - 1);

                        tris.Add(counter - 1);
                        tris.Add(counter - w);
                        tris.Add(counter - (w + 1));
                    }
                }

                counter++;
            }
        }

        var goactive = new GameObject("ActiveGeometry");
        goactive.transform.parent = lvl.transform;
        goactive.transform.localPosition = Vector3.zero;
        lvl.verticesForSmoothed = vertices.ToArray();
        lvl.trianglesForSmoothed = tris.ToArray();
        lvl.uvsForSmoothed = new Vector2[vertices.Count];

        var mf = goactive.AddComponent<MeshFilter>();
        var mr = goactive.AddComponent<MeshRenderer>();

        mf.mesh.RecalculateNormals();

        lvl.mesh = mf.mesh;
        lvl.originalVertexPositions = vertices.ToArray();

        var sharperVertices = new System.Collections.Generic.List<Vector3>();
        var sharperTris = new int[lvl.trianglesForSmoothed.Length];

        lvl.sharpToSmoothLookup = new System.Collections.Generic.List<int>();

        // Each triangle index gets its own sharp vertex. The positions stay at zero here and are
        // filled from the smooth ones on every update.
        for (int a = 0; a < lvl.trianglesForSmoothed.Length; a++)
        {
            lvl.sharpToSmoothLookup.Add(lvl.trianglesForSmoothed[a]);
            sharperTris[a] = sharperVertices.Count;
            sharperVertices.Add(Vector3.zero);
        }

        lvl.verticesForSharp = sharperVertices.ToArray();
        lvl.trianglesForSharp = sharperTris;
        lvl.uvsForSharp = new Vector2[sharperVertices.Count];

        lvl.waterPhasors = new WaterPhasor[lvl.originalVertexPositions.Length];
        lvl.amplitudeFalloffTable = new float[lvl.originalVertexPositions.Length];

        // The amplitude falloff starts at 30% and ends at 45% of the grid extent. For size 100 and
        // edgelen 1 that is about 26 and 39, so a vertex at distance 32.5 gets about 0.5.
        float falloffRadiusStart = size * edgelen * 0.3f * ah;
        float falloffRadiusEnd = size * edgelen * 0.45f * ah;

        float MinAmplitude = 0.1f * edgelen;
        float MaxAmplitude = 0.2f * edgelen;

        for (int wp = 0; wp < lvl.originalVertexPositions.Length; wp++)
        {
            var wphaser = new WaterPhasor();
            wphaser.rate = Random.Range(5f, 7f);
            wphaser.amplitude = Random.Range(MinAmplitude, MaxAmplitude);
            wphaser.phase = Random.Range(0f, Mathf.PI * 2f);
            lvl.waterPhasors[wp] = wphaser;

            float distToCenter = Vector3.Distance(Vector3.zero, lvl.originalVertexPositions[wp]);
            if (distToCenter < falloffRadiusStart)
            {
                lvl.amplitudeFalloffTable[wp] = 1f;
                continue;
            }

            if (distToCenter > falloffRadiusEnd)
            {
                lvl.amplitudeFalloffTable[wp] = 0f;
                continue;
            }
            lvl.amplitudeFalloffTable[wp] = 1f - (distToCenter - falloffRadiusStart) / (falloffRadiusEnd - falloffRadiusStart);
        }

        SetupWaterTexture(goactive.GetComponent<Renderer>());

        var colliderPlane = GameObject.CreatePrimitive(PrimitiveType.Plane);
        colliderPlane.name = "ColliderPlane";
        colliderPlane.transform.parent = lvl.transform;
        colliderPlane.transform.localPosition = Vector3.zero;
        // Only the renderer is removed; the collider keeps the plane solid and marked deadly.
        Destroy(colliderPlane.GetComponent<Renderer>());
        var damage = colliderPlane.AddComponent<DamageProperties>();
        damage.Deadly = true;
        // Unity's plane primitive is 10 units across, so dividing by 10 makes the collider span w
        // × edgelen by h × 0.866 × edgelen.
        colliderPlane.transform.localScale = new Vector3(w / 10.0f, 1f, h * Mathf.Sqrt(0.75f) / 10.0f) * edgelen;

        var distanceFromCenter = 50f * edgelen;
        // Four 500 × edgelen planes set pinwheel-fashion around the center. Each is offset along
        // one axis and along the next axis in the sequence, and they sit one MaxAmplitude below
        // rest, under the lowest wave troughs.
        for (int f = 0; f < 4; f++)
        {
            int fp1 = (f + 1) & 3;
            int[] Xs = { 0, 1, 0, -1 };
            int[] Zs = { -1, 0, 1, 0 };
            float dist = distanceFromCenter * 5f + lvl.ZSpacing * size * 0.15f;
            float distp1 = distanceFromCenter * 5f - lvl.ZSpacing * size * 0.15f;

            var position = new Vector3(dist * Xs[f], 0f, dist * Zs[f]) + new Vector3(distp1 * Xs[fp1], 0f, distp1*Zs[fp1]) +
                Vector3.down * MaxAmplitude;
                
            var far = GameObject.CreatePrimitive(PrimitiveType.Plane);
            far.name = "FarPlane";
            far.transform.localScale =  Vector3.one*distanceFromCenter;
            far.transform.parent = lvl.transform;
            far.transform.localPosition = position;
            SetupWaterTexture(far.GetComponent<Renderer>());
        }

        return lvl;
    }

    private int waterPhasorZero = 0;
    private float currFractX = 0f;
    private float currFractZ = 0f;

    private void UpdateZeroPoint()
    {

        // Casting truncates toward zero, and C#'s % keeps the sign of the dividend, so the pair
        // always matches. For x = -25 and spacing 10 this gives cell -2 and fraction +5, because
        // -25 + 5 = -20.
        int cellOffX = (int)(transform.position.x / XSpacing);
        int cellOffZ = (int)(transform.position.z / ZSpacing);

        currFractX = -(transform.position.x % XSpacing);
        currFractZ = -(transform.position.z % ZSpacing);

        var waterTableLen = this.originalVertexPositions.Length;
        // A z-cell spans two rows, which is 2w vertices, so the phasor index moves by whole double
        // rows. C# % can return a negative value, and adding the table length makes it
        // non-negative: -3 becomes L - 3.
        waterPhasorZero = (cellOffX + cellOffZ * AcrossTwice) % waterTableLen;
        waterPhasorZero += waterTableLen;
    }

    private void UpdateWaterPhasorsToGeometry()
    {
        for (int a = originalVertexPositions.Length, x = 0; x < a; x++)
        {
            // Phasors are read through the rolling zero point, so a given phasor stays with the
            // same world cell while the mesh moves.
            var wwc = waterPhasors[(x + waterPhasorZero) % a];
            wwc.phase += wwc.rate * Time.deltaTime;
            waterPhasors[(x + waterPhasorZero) % a] = wwc;

            // The vertex is shifted by the negated cell remainder, which keeps it on world lattice
            // positions, and lifted by the attenuated sine.
            verticesForSmoothed[x] = originalVertexPositions[x] + new Vector3(currFractX, Mathf.Sin(wwc.phase) * wwc.amplitude * amplitudeFalloffTable[x] * AmplitudeAttenuation, currFractZ);
        }

        if (DisplaySharpFaces)
        {
            for (int iv = 0; iv < verticesForSharp.Length; iv++)
            {
                // Each sharp vertex copies its smooth source, so the triangles share no vertices
                // and shade flat.
                verticesForSharp[iv] = verticesForSmoothed[sharpToSmoothLookup[iv]];
            }

            if (verticesForSharp.Length != mesh.vertices.Length)
            {
                // XXX: this is because we're reassigning the verts and tris completely at once.  It wants to recalc bounds against a size mismatch, which isn't what we want
                mesh.triangles = new int[0];
            }
            mesh.vertices = verticesForSharp;
            mesh.triangles = trianglesForSharp;
            SynthesizeUVs(verticesForSharp, uvsForSharp, transform.position);
            mesh.uv = uvsForSharp;
        }
        else
        {
            if (verticesForSmoothed.Length != mesh.vertices.Length)
            {
                mesh.triangles = new int[0];
            }
            mesh.vertices = verticesForSmoothed;
            mesh.triangles = trianglesForSmoothed;
            SynthesizeUVs(verticesForSmoothed, uvsForSmoothed, transform.position);
            mesh.uv = uvsForSmoothed;
        }

        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    public bool DisplaySharpFaces = false;

    private void SynthesizeUVs(Vector3[] verts, Vector2[] uvs, Vector3 position)
    {
        for (int a = 0; a < verts.Length; a++)
        {
            // UVs are world x/z coordinates, so the texture stays fixed in the world while the
            // ocean object moves.
            uvs[a] =  new Vector2(position.x + verts[a].x, position.z + verts[a].z);
        }
    }

    /// <summary>
    /// Not a Unity message, so this runs only when something calls it. The zero point must be
    /// updated before the geometry, which uses it.
    /// </summary>
    public void MyUpdate()
    {
        UpdateZeroPoint();
        UpdateWaterPhasorsToGeometry();
    }
}
