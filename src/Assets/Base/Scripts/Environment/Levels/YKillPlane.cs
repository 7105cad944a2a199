using UnityEngine;

// The player dies when falling below this height.
public class YKillPlane : MonoBehaviour
{
	bool fired;

	public static YKillPlane Create(Vector3 position, Transform parent)
	{
		var ykp = new GameObject("YKillPlane").AddComponent<YKillPlane>();
		ykp.transform.SetParent(parent);
		ykp.transform.position = position;
		return ykp;
	}

	void Update()
	{
		var player = STATE.PlayerTransform;
		if (fired || !player || player.position.y >= transform.position.y) return;
		fired = true;
		AUDIO.PlayDeathDeadly();
		PlayerType1DemiseFadeOut.Attach(player.gameObject);
	}
}
