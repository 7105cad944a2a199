/*
 * Builds a small instrument from a prefab that shows a rigidbody's sideways velocity and its tilt
 * as two markers in the body's local horizontal plane. Update caches the inverse of the body's
 * rotation, and both indicator methods use it to turn world vectors into body-local ones. Each
 * method then clamps every horizontal axis, scales it to the marker's deflection range and colours
 * the marker by how far off it is.
 */
using UnityEngine;

public class SpaceFlightFineLateralMotionIndicator1 : MonoBehaviour {
	public	Transform	VelocityMarker	;
	public	Renderer	VelocityRenderer	;
	public	Transform	TiltMarker	;
	public	Renderer	TiltRenderer	;

	Rigidbody	rb ;
	/// <summary>
	/// Local marker offset reached when a reading hits its full-scale limit.
	/// </summary>
	float	FullScaleDeflection		=	0.4f;
	float	FullScaleLateralSpeedRange	=	5f;
	float	FullScaleLateralTiltRange	=	0.100f;
	Material	VelocityMaterial;
	Material	TiltMaterial;

	//	static factory method: create and hook me up...
	public	static	SpaceFlightFineLateralMotionIndicator1	Create	(	Rigidbody rb, Transform	parent)  {
		GameObject		prefab = Instantiate( Resources.Load<GameObject>("Prefabs/FineLateralMotionIndicator1_prefab" ) ) ;
		SpaceFlightFineLateralMotionIndicator1	sfflmi = prefab.GetComponent<SpaceFlightFineLateralMotionIndicator1>();
		sfflmi.rb = rb	;
		sfflmi.transform.SetParent( parent )	;
		sfflmi.transform.localPosition = Vector3.zero	;
		sfflmi.transform.localRotation = Quaternion.identity	;
		sfflmi.transform.localScale	= Vector3.one * 0.05f	;
		// Each instance gets its own material copies, so colour changes do not affect the shared
		// material asset.
		sfflmi.VelocityMaterial = new Material( sfflmi.VelocityRenderer.material )	;
		sfflmi.VelocityRenderer.material = sfflmi.VelocityMaterial	;
		sfflmi.TiltMaterial = new Material( sfflmi.TiltRenderer.material )	;
		sfflmi.TiltRenderer.material = sfflmi.TiltMaterial	;
		return	( sfflmi )	;
	}

	Quaternion	iq;

	void	Update	()	{
		// Must run before both indicator updates, which rely on it for world-to-local conversion.
		iq = Quaternion.Inverse( rb.rotation )	;
		UpdateFineMotionVelocityIndicator()	;
		UpdateFineTiltAngleIndicator()	;
	}
	void	UpdateFineTiltAngleIndicator	(	)	{
		// Takes the horizontal part of the body's up vector and rotates it into the body frame;
		// the x and z limit of 0.1 equals the sine of about 5.7 degrees.
		Vector3	vy = rb.transform.up	;
		vy.y = 0f	;
		vy = iq * vy	;
		Color	c = Color.white;
		if	( vy.x < -FullScaleLateralTiltRange )	{	vy.x = -FullScaleLateralTiltRange		;	c = Color.yellow	;	}
		if	( vy.x >  FullScaleLateralTiltRange )	{	vy.x =  FullScaleLateralTiltRange		;	c = Color.yellow	;	}
		if	( vy.z < -FullScaleLateralTiltRange )	{	vy.z = -FullScaleLateralTiltRange		;	c = Color.yellow	;	}
		if	( vy.z >  FullScaleLateralTiltRange )	{	vy.z =  FullScaleLateralTiltRange		;	c = Color.yellow	;	}
		
		TiltMaterial.color = c	;
		
		// Example: a component of 0.05 becomes 0.05 × 0.4 / 0.1 = 0.2; anything past 0.1 is
		// clamped to 0.4 and turns the marker yellow.
		vy *= FullScaleDeflection	;	// scale
		vy /= FullScaleLateralTiltRange	;

		// Rotating into the body frame can put some of the vector back into local y, so it is
		// zeroed here.
		vy.y = 0f						;	//	brutal
		TiltMarker.localPosition = vy;
	}
	void	UpdateFineMotionVelocityIndicator	()	{
		Color	c = Color.black	;
		// The marker is hidden whenever the helper returns false, which happens only when there is
		// no rigidbody.
		VelocityRenderer.enabled = UpdateVelocityHelper( out c )	;
		if	( VelocityRenderer.enabled )	{
			VelocityMaterial.color = c	;
		}
	}
	bool	UpdateVelocityHelper	(	out Color color	)	{
		color = Color.black;
		if	( !rb )	{	return	false	;	}
		Vector3	vv = rb.velocity			;	//	world velocity
		Vector3	lv = iq * vv				;	//	local velocity
		lv.y = 0f							;	//	brutal
		float m = lv.magnitude	;
		color = Color.green	;		//	green is nice
		// Colour thresholds use the unclamped magnitude: 3 units per second shows yellow and 4.5
		// shows red.
		if	( m >  2f )	{	color = Color.yellow;	}
		if	( m >  4f )	{	color = Color.red   ;	}
		// Each axis is clamped on its own, so a diagonal reading can reach 0.4 on both axes; a
		// speed of 2.5 on one axis maps to a 0.2 offset.
		if	( lv.x < -FullScaleLateralSpeedRange )	{	lv.x = -FullScaleLateralSpeedRange		;	}
		if	( lv.x >  FullScaleLateralSpeedRange )	{	lv.x =  FullScaleLateralSpeedRange		;	}
		if	( lv.z < -FullScaleLateralSpeedRange )	{	lv.z = -FullScaleLateralSpeedRange		;	}
		if	( lv.z >  FullScaleLateralSpeedRange )	{	lv.z =  FullScaleLateralSpeedRange		;	}
		lv *= FullScaleDeflection				;	// scale
		lv /= FullScaleLateralSpeedRange		;
		lv.y = 0f								;	//	brutal
		VelocityMarker.localPosition = lv;
		return	true	;
	}

}
