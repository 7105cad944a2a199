public interface ISensorStateIndicator
{
	void SetState(SpaceFlightLandingSensorState state);
}
