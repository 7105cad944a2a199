public interface IMissionObjective
{
	bool IsCompleted();
	bool CanReset();
	void ResetYourself();
}
