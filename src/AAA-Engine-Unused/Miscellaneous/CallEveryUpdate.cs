/*
 * Runs a given action once per frame on its own GameObject for as long as that object exists;
 * nothing here stops it.
 */
using System;
using UnityEngine;

public class CallEveryUpdate : MonoBehaviour
{
  Action action;
  
  public static CallEveryUpdate Create(Action action)
  {
    var ret = new GameObject("CallEveryUpdate").AddComponent<CallEveryUpdate>();
    ret.action = action;
    return ret;
  }
  
  void Update()
  {
    action();
  }
}
