public enum SpaceFlightLandingSensorState
{
	READY,
	CAPTURED,
}
