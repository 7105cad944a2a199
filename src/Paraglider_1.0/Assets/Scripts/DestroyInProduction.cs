/*
 * Destroys its own GameObject as soon as it wakes, with no condition.
 */
using UnityEngine;

public class DestroyInProduction : MonoBehaviour
{
	void Awake()
	{
		Destroy(gameObject);
	}
}
