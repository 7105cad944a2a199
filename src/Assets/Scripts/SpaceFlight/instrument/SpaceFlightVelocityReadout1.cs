using UnityEngine;

// horizontal and vertical speed, from the Datasacks that SpaceFlightTest1 fills every frame
public static class SpaceFlightVelocityReadout1
{
	const float INSTRUMENT_ZOFFSET = -0.025f;
	const float INSTRUMENT_SIZE = 0.05f;
	const float ROW_OFFSET = 0.012f;

	public static void Create(Transform parent)
	{
		DigitalReadoutDriver vx = DigitalReadoutDriver.Create(parent, DSM.SpaceFlightVelocityX, DSM.SpaceFlightVxColor, INSTRUMENT_SIZE);
		vx.SetLabel("VX:");
		vx.transform.localPosition = new Vector3(0, ROW_OFFSET, INSTRUMENT_ZOFFSET);
		DigitalReadoutDriver vy = DigitalReadoutDriver.Create(parent, DSM.SpaceFlightVelocityY, DSM.SpaceFlightVyColor, INSTRUMENT_SIZE);
		vy.SetLabel("VY:");
		vy.transform.localPosition = new Vector3(0, -ROW_OFFSET, INSTRUMENT_ZOFFSET);
	}
}
