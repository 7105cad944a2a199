public enum SpaceFlightFuelGameModeType
{
	UNLIMITED,
	SHORT_HOP,
	FUEL_REWARD,
	TIMED_FUEL,
}
