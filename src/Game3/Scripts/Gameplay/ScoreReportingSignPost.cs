/*
 * Places the score sign prefab from Resources at a world position under a new parent object. The
 * sign left by the previous Create is destroyed first, so each call replaces it.
 */
using UnityEngine;

public class ScoreReportingSignPost : MonoBehaviour
{
	static ScoreReportingSignPost lastInstance;
	
	public static ScoreReportingSignPost Create(Vector3 position)
	{
		if (lastInstance)
		{
			var temp = lastInstance;
			lastInstance = null;
			Destroy(temp.gameObject);
		}
		var o = new GameObject(typeof(ScoreReportingSignPost).Name+".Create();").AddComponent<ScoreReportingSignPost>();
		var prefab = UnityEngine.Resources.Load<GameObject>("Prefabs/score_sign_1_prefab");
		var instance = Instantiate(prefab);
		instance.transform.SetParent(o.transform);
		// The prefab is zeroed relative to the parent before the parent is moved, so the sign ends
		// up exactly at position.
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localRotation = Quaternion.identity;
		o.transform.position = position;
		lastInstance = o;
		return o;
	}
}
