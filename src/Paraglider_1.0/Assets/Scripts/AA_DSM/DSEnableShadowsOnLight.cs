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
				var temp = light.shadows;
				temp = (LightShadows)DSM.SettingsEnableShadows.iValue;
				if (true == DSM.Settings.DarkNightMode.bValue) {
					temp = LightShadows.None;
				}
				Debug.Log(GetType()+".Start(): setting shadow mode to "+temp);
				light.shadows = temp;
			}
		}
		else {
			Debug.LogError(GetType()+".Start(): no light!");
		}
		enabled = false;
	}
}
