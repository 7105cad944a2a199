using System;
using UnityEngine;

// Fires when a touch is lifted inside a GUI rectangle.
public class TouchReleaseButton : MonoBehaviour
{
	Func<Rect> getRect;
	Action onRelease;

	public static TouchReleaseButton Create(GameObject host, Func<Rect> getRect, Action onRelease)
	{
		var trb = host.AddComponent<TouchReleaseButton>();
		trb.getRect = getRect;
		trb.onRelease = onRelease;
		return trb;
	}

	public void ProcessTouches(MicroTouch[] touches)
	{
		foreach (var mt in touches)
		{
			if (mt.phase == TouchPhase.Ended && getRect().Contains(new Vector2(mt.position.x, Screen.height - mt.position.y)))
			{
				onRelease();
			}
		}
	}
}
