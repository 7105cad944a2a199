/*
 * On start, tilts this object's light 10 to 25 degrees down, facing a random whole-degree heading.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class LowAngleLightRandomizer : MonoBehaviour
{
	void Start()
	{
		var light = GetComponent<Light>();
		var xrot = Random.Range(10f, 25f);
		light.transform.rotation = Quaternion.Euler(xrot, Random.Range(0, 360), 0f);
	}
}
