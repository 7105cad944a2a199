using UnityEngine;

[CreateAssetMenu]
public class TurbulenceConfiguration : ScriptableObject
{
	public string Description;

	[Tooltip("Peak noise along each axis.")]
	public Vector3 Strength;
	[Tooltip("How fast the noise varies, in cycles per second.")]
	public float Frequency;
}
