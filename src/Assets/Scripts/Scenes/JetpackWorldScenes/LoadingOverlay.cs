using UnityEngine;

public class LoadingOverlay : MonoBehaviour
{
	static bool guestLevelWillControl;
	static LoadingOverlay instance;

	public static void SetGuestLevelWillControl(bool willControl)
	{
		guestLevelWillControl = willControl;
	}

	public static bool IsGuestLevelWillControl()
	{
		return guestLevelWillControl;
	}

	public static void SetActive(bool active)
	{
		if (active && !instance)
		{
			instance = new GameObject("LoadingOverlay").AddComponent<LoadingOverlay>();
		}
		if (!active && instance)
		{
			Destroy(instance.gameObject);
			instance = null;
		}
	}

	void OnGUI()
	{
		GUI.depth = -100;
		GUI.color = Color.black;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LAZY.t2d_white32x32);
		GUI.color = Color.white;
		GUI.Label(MR.SR(0, 0.4f, 1, 0.2f), "LOADING...", OurStyles.LABELCJ(30));
	}
}
