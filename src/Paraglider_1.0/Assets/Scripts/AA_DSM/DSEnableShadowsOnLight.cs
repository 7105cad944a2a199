/*
 * Creates a one-shot object that waits one second, sets the shadow mode of every Light it finds
 * from a stored setting (forced to none in dark night mode), then disables itself.
 */
using System.Collections;
using UnityEngine;

public class DSEnableShadowsOnLight : MonoBehaviour
{
	public static void Create()
	{
		new GameObject("DSEnableShadowsOnLight.Create();").AddComponent<DSEnableShadowsOnLight>();
	}
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1);
		var AllLights = FindObjectsOfType<Light>();
		if (AllLights != null && AllLights.Length > 0) {
			foreach (var light in AllLights) {
				if (!light) continue;
				var shadows = light.shadows;
				// The stored integer is cast straight to the LightShadows enum, where 0 is None, 1
				// is Hard and 2 is Soft.
				shadows = (LightShadows)DSM.SettingsEnableShadows.iValue;
				if (true == DSM.Settings.DarkNightMode.bValue) {
					shadows = LightShadows.None;
				}
				Debug.Log(GetType()+".Start(): setting shadow mode to "+shadows);
				light.shadows = shadows;
			}
		}
		else {
			Debug.LogError(GetType()+".Start(): no light!");
		}
		enabled = false;
	}
}
