public enum MissionStatusType
{
	Incomplete,
	Abandoned,
	Failed,
	Perished,
	FuelExhausted,
	Completed,
}
