public class SelectionStrategy
{
	public enum Strategy
	{
		RANDOM,
		HIGHEST1,
	}

	public Strategy strategy;

	public SelectionStrategy(Strategy strategy)
	{
		this.strategy = strategy;
	}
}
