/*
 * Builds floating cube clusters on a grid. Each of 3-5 walks stamps one square mask several times,
 * moving about one mask-width each time in a drifting direction. Cubes are keyed by grid cell in a
 * static dictionary, so overlapping stamps create each cube only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class level_blocksinspace1 : MonoBehaviour {

	private const float CubeSize = 10f;
	static Dictionary<v2i, GameObject> blocks;

	static void MakeCube(v2i v2, Transform transform) {
		if (blocks.ContainsKey(v2)) {
			return;
		}

		var or = GameObject.CreatePrimitive(PrimitiveType.Cube);
		or.transform.SetParent(transform);
		or.transform.localScale = Vector3.one * CubeSize;
		Vector3 p = new Vector3(v2.x, 0, v2.y);
		p *= CubeSize;
		// Cubes sit CubeSize apart in x and z, with up to 3 units of random height offset.
		p.y += UnityEngine.Random.Range(-3f, 3f);
		or.transform.position = p;
		blocks.Add(v2, or);
	}

	static string[] shapes = {
		"..xxxx...xxxxxx.xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx.xxxxxx...xxxx..",
		"..xxxx...xxxxxx.xx...xxxxxx...xxxxx...xxxxxx.xxx.xxxxxx...xxxx..",
		"...xx.....xxxx...xxxxxx.xxxxxxxxxxxxxxxx.xxxxxx...xxxx.....xx...",
		".xxxx.xxxxxxxxxxxxxxxxxxxxxxxx.xxxx."
	};
	public static level_blocksinspace1 Create() {
		var lbs1 = new GameObject("level_blocksinspace1.Create();").AddComponent<level_blocksinspace1>();
		int howMany = UnityEngine.Random.Range(3, 6);
		
		blocks = new Dictionary<v2i, GameObject>();
		
		for (var i = 0; i < howMany; i++) {
			// Every walk starts at the origin, so the clusters spread out from a shared centre.
			v2i start = v2i.zero;
			float direction = UnityEngine.Random.Range(0, 360f);
			string shape = shapes[UnityEngine.Random.Range(0, shapes.Length)];
			// Masks are square: 64 characters give a side of 8 and 36 give 6. The 0.1 keeps Sqrt
			// from rounding just below the integer.
			int side = (int)Mathf.Sqrt(shape.Length + 0.1f);
			var howManyShapes = UnityEngine.Random.Range(2, 6);
			for (var k = 0; k < howManyShapes; k++) {
				for (int y = 0; y < side; ++y) {
					for (int x = 0; x < side; ++x) {
						int q = (x + y * side);
						var c = shape[q];
						if (c == 'x') {
							v2i v2 = new v2i (start.x + x, start.y + y);
							MakeCube (v2, lbs1.transform);
						}
					}
				}

				float Variation = UnityEngine.Random.Range(0.4f, 1.4f);
				float magnitude = side * Variation;
				int offx = (int)(Mathf.Sin(direction * Mathf.Deg2Rad) * magnitude);
				int offy = (int)(Mathf.Cos(direction * Mathf.Deg2Rad) * magnitude);
				direction += UnityEngine.Random.Range(-25, 25f);
				start.x += offx;
				start.y += offy;
			}
		}
		return lbs1;
	}
}
