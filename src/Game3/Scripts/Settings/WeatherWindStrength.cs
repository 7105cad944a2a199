public enum WeatherWindStrength
{
	CALM,
	LOW,
	MEDIUM,
	HIGH,
	HURRICANE,
}
