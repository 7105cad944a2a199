/*
 * Waits the given number of scaled seconds, starting from its first frame, then runs the action
 * once and destroys its own GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

public class CallAfterDelay : MonoBehaviour {
  float delay;
  Action action;
  public static CallAfterDelay Create(float delay, Action action) {
    var ret = new GameObject("CallAfterDelay").AddComponent<CallAfterDelay>();
    ret.delay = delay;
    ret.action = action;
    return ret;
  }
  IEnumerator Start() {
    yield return new WaitForSeconds(delay);
    action();
    Destroy(gameObject);
  }
}
