public enum DeadlinessType
{
	SINK = 0,
	SHAKING,
	FIRE,
}
