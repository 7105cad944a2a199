using UnityEngine;

// Scenery that hides itself while the player is close, so it cannot block the view.
public class DisableRenderersWhenPlayerNear : MonoBehaviour
{
	public static Transform PlayerTransform { get; set; }

	public float Distance = 10f;

	Renderer[] renderers;

	void Update()
	{
		if (renderers == null) renderers = GetComponentsInChildren<Renderer>();
		bool show = !PlayerTransform || (PlayerTransform.position - transform.position).sqrMagnitude > Distance * Distance;
		foreach (var r in renderers)
		{
			if (r) r.enabled = show;
		}
	}
}
