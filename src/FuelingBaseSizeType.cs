public enum FuelingBaseSizeType
{
	MEDIUM,
	TINY,
	SMALL,
	LARGE,
	BIG,
	RANDOM_SMALLISH,
}
