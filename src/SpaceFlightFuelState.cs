// ordered by severity: NORMAL < WARNING < CRITICAL < EMPTY
public enum SpaceFlightFuelState
{
	NORMAL,
	WARNING,
	CRITICAL,
	EMPTY,
	MAXIMUM,
}
