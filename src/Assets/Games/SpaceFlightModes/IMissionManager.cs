public interface IMissionManager
{
	void ResetAll();
	void AddObjective(IMissionObjective mo);
	bool IsMissionActive();
}
