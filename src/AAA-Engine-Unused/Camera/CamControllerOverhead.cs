/*
 * Builds a small camera that hovers a set height above a target, looks along the target's down
 * axis, and eases toward that spot each frame or each physics step.
 */
using UnityEngine;

public class CamControllerOverhead : MonoBehaviour
{
  public Transform target;
  public float height;
  public bool UseFixed = true;
  
  static public CamControllerOverhead CreateAndAttach(Transform target, float height)
  {
    var go = new GameObject("CamControllerOverhead");
    var camcontroller = go.AddComponent<CamControllerOverhead>();
    camcontroller.height = height;
    camcontroller.target = target;
    
    var cam = go.AddComponent<Camera>();
    cam.depth = 1;
    var rectHeight = 0.12f;
    var rectWidth = rectHeight * Screen.width / Screen.height;
    // The viewport is 0.12 of the screen width and 0.12 times the aspect ratio of its height, so
    // it is square in pixels and sits in the upper-right corner: at 1920x1080 it is 0.12 by about
    // 0.213, about 230 pixels each way.
    cam.rect = new Rect(1 - rectHeight, 1 - rectWidth, rectHeight, rectWidth);
    cam.fieldOfView = 100;
    
    // A fraction of 1 snaps straight to the target, so the camera does not sweep in from the
    // origin.
    camcontroller.UpdateFractionally(1);
    return camcontroller;
  }
  
  void UpdateFractionally(float t)
  {
    var curPos = target.position + Vector3.up * height;
    
    transform.position = Vector3.Lerp(transform.position, curPos, t);
    transform.rotation = target.rotation * Quaternion.Euler(90, 0, 0);
  }
  
  void MyUpdate()
  {
    // Closes 2 x deltaTime of the remaining gap per tick, e.g. 4 percent per 0.02 s physics step;
    // rotation is not eased.
    UpdateFractionally(2*Time.deltaTime );
  }
  void Update()
  {
    if (UseFixed) {
      return;
    }
    
    MyUpdate();
  }
  void FixedUpdate()
  {
    if (false == UseFixed) {
      return;
    }
    
    MyUpdate();
  }
}
