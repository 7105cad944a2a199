/*
 * Start runs the shared setup, sets the base count to 10, and builds the original terrain cubes at
 * a 10, 3.5, 10 scale under an alternating skybox. It then runs the final steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceFlightContentOriginalCubes : MonoBehaviour
{
	private IEnumerator Start()
	{
		SpaceFlightContentHacks.Step1();
		SETTINGS.SetTypicallyUsefulBaseCount(10, -1);
		Game1.theLevel = MakeTerrainCubesOriginal.Create(new MakeTerrainCubesOriginal.Configure
		{
			scale = new Vector3(10f, 3.5f, 10f)
		});
		ApplySkybox.CreateAlternating();
		yield return StartCoroutine(SpaceFlightContentHacks.FinalSteps());
	}
}
