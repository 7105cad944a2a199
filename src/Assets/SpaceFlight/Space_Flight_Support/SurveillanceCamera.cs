using UnityEngine;

// placed camera that SurveillanceController switches on while the player is within Radius of LookTarget
[RequireComponent(typeof(Camera))]
public class SurveillanceCamera : MonoBehaviour
{
	public Transform LookTarget;
	public float Radius = 25f;
	Camera cam;

	void Awake()
	{
		cam = GetComponent<Camera>();
		SurveillanceController.AddMe(this);
	}

	void OnEnable()
	{
		cam.enabled = true;
	}

	void OnDisable()
	{
		if (cam)
		{
			cam.enabled = false;
		}
	}

	void LateUpdate()
	{
		if (STATE.ThePlayer)
		{
			transform.LookAt(STATE.ThePlayer.transform);
		}
	}
}
