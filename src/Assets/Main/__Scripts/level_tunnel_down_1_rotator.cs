/*
 * Gives this object a random whole-degree yaw, 0 to 359, on load.
 */
using UnityEngine;

public class level_tunnel_down_1_rotator : MonoBehaviour
{
	void Awake ()
	{
		transform.localRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
	}
	
}
