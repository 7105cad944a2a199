// Tree density range that levels ask for.
public static class TreeSpawnSettings
{
	public static float MinDensity { get; set; }
	public static float MaxDensity { get; set; }

	public static void ConfigureDensitySparse()
	{
		MinDensity = 0.1f;
		MaxDensity = 0.3f;
	}

	public static void ConfigureDensityForest()
	{
		MinDensity = 1f;
		MaxDensity = 2f;
	}
}
