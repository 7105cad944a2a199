using UnityEngine;

public class TriggerToAction : MonoBehaviour
{
	public System.Action action;

	void OnTriggerEnter(Collider other)
	{
		if (action != null) action();
	}
}
