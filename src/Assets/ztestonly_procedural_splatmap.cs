/*
 * A test scene that creates a plane in Awake, raises its vertices by random amounts in Start, and
 * gives its material a random 64×64 splatmap under the "_Control" texture name.
 */
using UnityEngine;

public class ztestonly_procedural_splatmap : MonoBehaviour {

    public GameObject ThePlane;

	void Awake()
	{
		ThePlane = GameObject.CreatePrimitive(PrimitiveType.Plane);
	}

	void Start ()
    {
        MeshFilter mf = ThePlane.GetComponent<MeshFilter>();
             
        // The edited copy is assigned back to the filter at the end.
        Mesh mine = Object.Instantiate<Mesh>(mf.mesh);
        int nV = mine.vertexCount;
        Vector3[] V = new Vector3[nV];
        System.Array.Copy(mine.vertices, V, nV);

        for (int i = 0; i < nV; i++)
        {
            // The minimum of three uniform values is biased toward zero: its mean is 1/4, so
            // vertices rise 0.75 on average, up to a maximum of 3.
            float NoiseAmount = Mathf.Min(Random.value, Random.value, Random.value) * 3.0f;
            V[i].y += NoiseAmount;
        }
        
        mine.vertices = V;
        mf.mesh = mine;

        Texture2D splatmap = new Texture2D(64, 64, TextureFormat.RGBA32, false);
        Renderer r = ThePlane.GetComponent<Renderer>();

        for (int y = 0; y < splatmap.height; y++)
        {
            for (int x = 0; x < splatmap.width; x++)
            {
                // Red wins for decider at 0.3 or above, giving about 70% red, 20% blue and 10%
                // green.
                float decider = Random.value;

                Color C = Color.red;

                if (decider < 0.1f)
                {
                    C = Color.green;
                }
                else if (decider < 0.3f)
                {
                    C = Color.blue;
                }

                splatmap.SetPixel(x, y, C);
            }
        }



        // Apply uploads the SetPixel changes to the GPU; without it the material would show the
        // texture without them.
        splatmap.Apply();

        r.material.SetTexture("_Control", splatmap);
    }
	
}
