/*
 * Builds a procedural terrain at runtime and stamps random ring-shaped craters into its heightmap.
 * Awake adds an empty Terrain and TerrainCollider to this object. Start copies that data, fills it
 * with low Perlin noise, and places a fixed batch of craters unless the DSM interactive flag is
 * set. In interactive mode, Update adds CrateringRate craters every frame and can also raise
 * random patches and drop spheres.
 */
using System.Collections.Generic;
using UnityEngine;

public class Craterpaint1 : MonoBehaviour {

	private Terrain trn;
	private TerrainData td;
	private TerrainCollider tc;

	private int CrateringRate;
	private bool SpikeylandEnabled;

	void Awake ()
	{
		gameObject.AddComponent<Terrain> ().terrainData = new TerrainData ();
		gameObject.AddComponent<TerrainCollider> ();
		transform.position = new Vector3 (-500f, 0f, -500f);
		Instantiate (Resources.Load<GameObject> ("Scenes/SiteMarkers"));
	}

	// Use this for initialization
	void Start ()
	{
		trn = FindObjectOfType<Terrain> ();
		// A copy of the data is assigned to both the Terrain and the collider, so collisions match
		// the heights that are drawn.
		td = Instantiate (trn.terrainData);
		trn.terrainData = td;
		tc = FindObjectOfType<TerrainCollider> ();
		tc.terrainData = td;
		float[,] heights = td.GetHeights (0, 0, td.heightmapResolution, td.heightmapResolution);

		// Dividing cell indices by 28 to 40 sets the noise feature size in cells, and the 0.01
		// factor keeps the base relief to one percent of the height range.
		float density_x = UnityEngine.Random.Range (28f, 40f);
		float density_y = UnityEngine.Random.Range (28f, 40f);
		for (int y = 0; y < heights.GetLength (1); y++) {
			for (int x = 0; x < heights.GetLength (0); x++) {
				float x_rel = x / density_x;
				float y_rel = y / density_y;
				heights [x, y] = Mathf.PerlinNoise (x_rel, y_rel) * 0.01f;
			}
		}
		td.SetHeights (0, 0, heights);

		CrateringRate = 1;
		SpikeylandEnabled = false;
		if (!DSM.Craterpaint1IsInteractive.bValue) {
			for (int i = 0; i < DSM.Craterpaint1CraterCount.iValue; ++i) {
				CreateCrater ();
			}
		}
	}

	private void CreateSpikeyLand()
	{
		// Each of the ten passes raises every cell of a random 5-19 by 5-19 patch by a shared
		// offset plus per-cell jitter.
		const int iteration_count = 10;
		for (int n = 0; n < iteration_count; ++n) {
			int sy = UnityEngine.Random.Range(5, 20);
			int sx = UnityEngine.Random.Range(5, 20);
			int x = UnityEngine.Random.Range(0, td.heightmapResolution-sx);
			int y = UnityEngine.Random.Range(0, td.heightmapResolution-sy);
			float[,] heights = td.GetHeights(x, y, sx, sy);
			float m = UnityEngine.Random.Range(0.001f, 0.003f);
			for (int q = 0; q < sx; ++q) {
				for (int p = 0; p < sy; ++p) {
					heights[p, q] += m + UnityEngine.Random.Range(0, 0.002f);
				}
			}
			td.SetHeights(x, y, heights);
		}
	}

	private void CreateCrater()
	{
		int size = UnityEngine.Random.Range(5, 20);
		Debug.Log ("Size:" + size.ToString ());
		// Subtracting size keeps the block inside the heightmap; for example, a resolution of 513
		// and a size of 12 give x in 0..500.
		int x = UnityEngine.Random.Range (0, td.heightmapResolution-size);
		int y = UnityEngine.Random.Range (0, td.heightmapResolution-size);
		float[,] heights = td.GetHeights (x, y, size, size);
		float m = UnityEngine.Random.Range (0.0005f, 0.0025f);
		HashSet<v2i> updated = new HashSet<v2i> ();
		for (int a = 0; a < 360; ++a) {
			float angle = a * Mathf.Deg2Rad;
			// A 0.499 radius keeps indices in 0..size-1, so size 10 at 0 degrees gives (int)9.99 =
			// 9. The HashSet stops a rim cell that several angles hit from being raised more than
			// once, which leaves a ring.
			int sqk = (int)(size * (0.5f + 0.499f * Mathf.Cos (angle)));
			int sqp = (int)(size * (0.5f + 0.499f * Mathf.Sin (angle)));
			v2i v2 = new v2i (sqk, sqp);
			if (!updated.Contains (v2)) {
				updated.Add (v2);
				float add = UnityEngine.Random.Range (0.00005f, 0.0005f);
				Debug.Log ("Dims:" + heights.GetLength (0).ToString () + " x " + heights.GetLength(1).ToString());
				Debug.Log (sqk.ToString () + " - " + sqp.ToString ());
				heights [sqk, sqp] += m + add;
			}
		}
		td.SetHeights (x, y, heights);
	}

	private void UpdateInteractivity() {
		for (int n = 0; n < 10; ++n) {
			// Number keys 0-9 set how many craters are added each frame, and 0 stops cratering.
			if (Input.GetKeyDown (KeyCode.Alpha0 + n)) {
				CrateringRate = n;
			}
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			SpikeylandEnabled = !SpikeylandEnabled;
		}
		if (SpikeylandEnabled) {
			CreateSpikeyLand ();
		}
		for (int i = 0; i < CrateringRate; ++i) {
			CreateCrater ();
		}
		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)) {
			var cam = Camera.main;
			var g = GameObject.CreatePrimitive (PrimitiveType.Sphere);
			// The sphere starts about 70 units ahead of and 50 units above the camera, jittered
			// within 20 units, and its Rigidbody makes it fall.
			g.transform.position = cam.transform.position + UnityEngine.Random.insideUnitSphere * 20f + cam.transform.forward * 70f + Vector3.up * 50f;
			g.AddComponent<Rigidbody> ();
		}
	}

	// Update is called once per frame
	void Update () {
		if (DSM.Craterpaint1IsInteractive.bValue) {
			UpdateInteractivity ();
		}
	}
}
