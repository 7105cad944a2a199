/*
 * Polls a predicate every frame and, the first time it holds, runs an action once and removes
 * itself.
 */
using System;
using UnityEngine;

public class CheckContinuously : MonoBehaviour
{
  Func<bool> Predicate;
  Action Action;
  public static CheckContinuously Create(Func<bool> Predicate, Action Action)
  {
    var go = new GameObject("CheckContinuously.Create();");
    var ret = go.AddComponent<CheckContinuously>();
    ret.Predicate = Predicate;
    ret.Action = Action;
    return ret;
  }
  void Update()
  {
    if (Predicate()) {
      // Destroy takes effect at the end of the frame, so Action still runs, and Update is not
      // called again.
      Destroy(gameObject);
      Action();
    }
  }
}
