using UnityEngine;

public class configure : UnitySingleton<configure>
{
	public bool hasKB;
	public bool CanUseKeyboardOrJoystick;
	public bool Monitor;

	void Awake()
	{
		bool desktop = Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android;
		hasKB = desktop;
		CanUseKeyboardOrJoystick = desktop;
		Monitor = desktop;
	}
}
