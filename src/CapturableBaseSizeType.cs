public enum CapturableBaseSizeType
{
	MEDIUM,
	TINY,
	SMALL,
	LARGE,
	BIG,
	LARGE_FOR_SPACE,
	RANDOM_SMALLISH,
}
