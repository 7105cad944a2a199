public interface IExplicitEmplacementMarker
{
	void Emplace();
}
