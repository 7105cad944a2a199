/*
 * On each new collision, while the supplied gate returns true, checks whether any contact's other
 * collider has a DamageProperties with Deadly set; if one does, it reports death once.
 */
using UnityEngine;

public class DamagePropertyImpactSensor : MonoBehaviour
{
  System.Action OnYouDead;
  System.Func<bool> GetActive;
  public static DamagePropertyImpactSensor Attach(
    Rigidbody rb,
    System.Action OnYouDead,
    System.Func<bool> GetActive)
  {
    var ret = rb.gameObject.AddComponent<DamagePropertyImpactSensor>();
    ret.OnYouDead = OnYouDead;
    ret.GetActive = GetActive;
    return ret;
  }
  void OnCollisionEnter(Collision collision)
  {
    if (false == GetActive()) {
      return;
    }
    
    var anyDeadly = false;
    foreach (var cp in collision.contacts) {
      
      var properties = cp.otherCollider.GetComponent<DamageProperties>();
      if ((properties) && (properties.Deadly)) {
        anyDeadly = true;
      }
    }
    if (anyDeadly) {
      OnYouDead();
      // Removing only this component stops further reports while the object itself stays.
      Destroy(this);
    }
  }
}
