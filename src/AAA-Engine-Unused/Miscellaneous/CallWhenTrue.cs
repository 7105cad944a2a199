/*
 * Polls a test each frame. Whenever the test passes, it runs an action whose return value decides
 * what happens next: false destroys the host GameObject, while true lets it fire again on later
 * frames.
 */
using System;
using UnityEngine;

public class CallWhenTrue : MonoBehaviour
{
  Func<bool> TestFunction;
  Func<bool> WhatToDo;
  
  public static CallWhenTrue Create(Func<bool> TestFunction, Func<bool> WhatToDo)
  {
    var ret = new GameObject("CallWhenTrue").AddComponent<CallWhenTrue>();
    ret.TestFunction = TestFunction;
    ret.WhatToDo = WhatToDo;
    return ret;
  }
  
  void Update()
  {
    if (TestFunction()) {
      var KeepGoing = WhatToDo();
      if (false == KeepGoing) {
        Destroy(gameObject);
      }
    }
  }
}
