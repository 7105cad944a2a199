/*
 * Start runs the shared setup, builds heightmap terrain chosen by the content argument, and then
 * waits for the shared final steps to finish.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpaceFlightContentHeightmap : MonoBehaviour
{
	public const string s_SFHMContentArg_Steppes = "steppes";

	public const string s_SFHMContentArg_Flattish = "flattish";

	public const string s_SFHMContentArg_Heightmap = "heightmap";

	public const string s_SFHMContentArg_Lunar1 = "lunar1";

	private IEnumerator Start()
	{
		SpaceFlightContentHacks.Step1();
		// The argument is lowercased, so matching ignores case; any unrecognised value falls back
		// to flattish with 0.1.
		switch (DSM.SpaceFlightContentArgument.Value.ToLower())
		{
		case s_SFHMContentArg_Flattish:
			HeightMapLevelController.DoHeightmapFlattish(0.1f);
			break;
		case s_SFHMContentArg_Heightmap:
			HeightMapLevelController.DoHeightmapRandomTexture();
			break;
		case s_SFHMContentArg_Steppes:
			HeightMapLevelController.DoHeightmapSteppes();
			break;
		case s_SFHMContentArg_Lunar1:
			HeightMapLevelController.DoHeightmapLunar1(0.1f);
			break;
		default:
			HeightMapLevelController.DoHeightmapFlattish(0.1f);
			break;
		}
		yield return StartCoroutine(SpaceFlightContentHacks.FinalSteps());
	}
}
