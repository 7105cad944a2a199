using System.Collections.Generic;
using UnityEngine;

public class SlidingMessage : MonoBehaviour
{
	const int Slots = 5;
	const float SlideTime = 0.3f;
	const float DefaultDwellTime = 4f;

	static List<SlidingMessage> All = new List<SlidingMessage>();

	string message;
	bool bad;
	int slot = -1;
	bool holdsSlot;
	float age;
	float dwellEnd;

	public static SlidingMessage Create(string message)
	{
		SlidingMessage sm = new GameObject("SlidingMessage.Create();").AddComponent<SlidingMessage>();
		sm.message = message;
		sm.SetDwellTime(DefaultDwellTime);
		All.Add(sm);
		sm.TakeSlot();
		return sm;
	}

	public static SlidingMessage CreateBad(string message)
	{
		SlidingMessage sm = Create(message);
		sm.bad = true;
		return sm;
	}

	// 0 dismisses now; a negative time keeps it until Reset.
	public void SetDwellTime(float seconds)
	{
		dwellEnd = seconds < 0 ? float.MaxValue : Mathf.Max(age, SlideTime) + seconds;
	}

	public void SetMessage(string message)
	{
		this.message = message;
	}

	public static void Reset()
	{
		foreach (SlidingMessage sm in All.ToArray())
		{
			if (sm)
				Destroy(sm.gameObject);
		}
		All.Clear();
	}

	// The next message starts again at the top slot.
	public static void ResetSlot()
	{
		foreach (SlidingMessage sm in All)
			sm.holdsSlot = false;
	}

	void TakeSlot()
	{
		for (int i = 0; i < Slots; i++)
		{
			if (!All.Exists(sm => sm.holdsSlot && sm.slot == i))
			{
				slot = i;
				holdsSlot = true;
				return;
			}
		}
	}

	void Update()
	{
		if (slot < 0)
		{
			TakeSlot();
			return;
		}
		age += Time.deltaTime;
		if (age > dwellEnd + SlideTime)
			Destroy(gameObject);
	}

	void OnDestroy()
	{
		All.Remove(this);
	}

	void OnGUI()
	{
		if (slot < 0)
			return;
		float shown = Mathf.Clamp01(Mathf.Min(age, dwellEnd + SlideTime - age) / SlideTime);
		Rect r = MR.SR(0.1f, 0.25f + slot * 0.09f, 0.8f, 0.08f);
		r.x += (1 - shown) * (age > dwellEnd ? -Screen.width : Screen.width);
		GUI.color = bad ? Color.red : Color.yellow;
		GUI.Label(r, message, OurStyles.LABELCJ(18));
		GUI.color = Color.white;
	}
}
