using UnityEngine;

[CreateAssetMenu]
public class Game1Playmode : ScriptableObject
{
	public bool EngineManagerConfigurable;
	public bool EngineManagerAvailable;
	public bool EnableFlightInstruments;
}
