/*
 * Creates a corner camera that looks down from one unit above a given transform, hides the motes
 * and player layers, and keeps its viewport square when the screen orientation changes.
 */
using UnityEngine;

public class CamLookingDown : MonoBehaviour
{
	Camera downCam;
	public static CamLookingDown Create()
	{
		var cld = new GameObject("CamLookingDown.Create();").AddComponent<CamLookingDown>();
		cld.downCam = cld.gameObject.AddComponent<Camera>();
		cld.downCam.depth = 2;
		cld.downCam.cullingMask = ~(1 << LayerMask.NameToLayer("motes") | 1 << LayerMask.NameToLayer("player"));
		cld.downCam.fieldOfView = 100;
		
		CameraBorderFactory.Attach(cld.downCam, cld.transform);
		
		cld.UpdateRectangle();
		
		OrientationChangeSensor.Create(cld.transform, ()=>{
			cld.UpdateRectangle();
		});
		
		return cld;
	}
	public void UpdateRectangle()
	{
	  var expansionFactor = .25f;
	  var height = expansionFactor;
	  // In landscape the viewport is 0.25 of the screen high, with the width scaled so the pixels
	  // form a square: 1920x1080 gives 0.25 by about 0.141, 270 pixels each way. Portrait swaps
	  // the roles.
	  var width = height * Screen.height / Screen.width;
	  if (Screen.height > Screen.width) {
	    width = expansionFactor;
	    height = width * Screen.width / Screen.height;
	  }
	  
	  var bottommostEdge = 0.99f;
	  bottommostEdge = 1;
	  // With the edge at 1, the rectangle touches the top-right corner of the screen.
	  downCam.rect = new Rect(bottommostEdge - width, bottommostEdge - height, width, height);
	}
	public void MyUpdate(Transform tr, float pitch)
	{
	  transform.position = tr.position + Vector3.up * 1;
	  transform.rotation = tr.rotation * Quaternion.Euler(90+pitch, 0, 0);
	  // Re-read on every call, so it overrides whatever SetEnab last set.
	  downCam.enabled = Game1.Cameramode.DownCameraAvailable;
	}
	
	public void SetEnab(bool enab)
	{
		downCam.enabled = enab;
	}
}
