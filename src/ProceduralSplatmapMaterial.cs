/*
 * Produces a randomized terrain material. It copies one of the materials found in a Resources
 * folder, then fills three 64×64 splat textures with random noise. Each texture is dominated by
 * one color channel and gets its own random tiling scale.
 */
using UnityEngine;

public static class ProceduralSplatmapMaterial {


	public static Material MakeType1()
	{
		Material[] matCandidates = Resources.LoadAll<Material>("Textures/heightmaps/ProceduralBlankMaterials/");
		// The integer overload excludes the upper bound, so any index from 0 to Length-1 can be
		// chosen.
		int iMat = Random.Range(0, matCandidates.Length);
		Material mtr = Object.Instantiate(matCandidates[iMat]);


		int splatmapSize = 64;
		// Only the value mod 3 matters, and it rotates the channel assignment. For example, 4
		// gives splat 0 green, splat 1 blue and splat 2 red.
		int iColorSet = Random.Range(0, 10);


		for (int ii = 0; ii < 3; ii++) {
			Texture2D t2d = new Texture2D(splatmapSize, splatmapSize);
			Color[] colors = t2d.GetPixels();
			for (int jj = 0; jj < colors.Length; jj++) {
				float r = Random.value;


				// Do 3 permutations of the random colors for the 3 sets
				switch ((ii + iColorSet) % 3) {
				default:
				case 0:
					// The dominant channel takes r and the other two take a quarter of it, so each
					// pixel is a shade of one hue.
					colors[jj] = new Color(r, r / 4f, r / 4f);
					break;
				case 1:
					colors[jj] = new Color(r / 4f, r, r / 4f);
					break;
				case 2:
					colors[jj] = new Color(r / 4f, r / 4f, r);
					break;
				}
			}
			t2d.SetPixels(colors);
			t2d.Apply();



			string s = "_Splat" + ii.ToString();
			mtr.SetTexture(s, t2d);


			// REcall each splat map has a different texture scale on it
			float f = Random.Range(5, 128);
			Vector2 v2 = new Vector2(f, f);
			mtr.SetTextureScale(s, v2);
		}


		return mtr;
	}
}
