public class OrientationStrategy
{
	public enum Strategy
	{
		RANDOM,
		NEAREST,
	}

	public Strategy strategy;

	public OrientationStrategy(Strategy strategy)
	{
		this.strategy = strategy;
	}
}
