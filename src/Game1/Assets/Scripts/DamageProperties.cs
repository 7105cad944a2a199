/*
 * Holds per-collider hazard settings; DamagePropertyImpactSensor reads Deadly to decide whether a
 * contact kills.
 */
using UnityEngine;

public class DamageProperties : MonoBehaviour
{
  [Tooltip("Any contact is deadly.")]
  public bool Deadly;
  [Tooltip("How does this kill you? C-I-L-L... KILL YOU!")]
  public DeadlinessType Deadliness;
  [Tooltip("Added to speed before check against to-damage.")]
  public float DamageAdditivePreadjust;
  [Tooltip("After damage is translated into speed, it is multiplied by this.")]
  public float DamageMultiplier;
  /// <summary>
  /// Unity calls Reset when the component is added or reset in the editor, which sets these
  /// defaults, including a multiplier of 1.
  /// </summary>
  void Reset()
  {
    Deadly = false;
    Deadliness = DeadlinessType.SINK;
    DamageAdditivePreadjust = 0;
    DamageMultiplier = 1;
  }
}
