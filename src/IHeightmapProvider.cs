public interface IHeightmapProvider
{
	int width { get; }
	int height { get; }
	float GetHeightAt(int x, int y);
	float ApplyFinalPowerScaling(float input);
}
