using UnityEngine;

public class SpaceFlightFuelIndicator1 : MonoBehaviour {
	const	float	INSTRUMENT_ZOFFSET	=	-0.025f;	//	appear slightly proud of the player object...
	const	float	INSTRUMENT_SIZE		=	0.05f;
	public	GameObject	LightObject;
	public	RectTransform	NeedleObject;	//	this one recaps its original scale, and so you might need to make it smaller!
	const	float	INSTRUMENT_SNAPPINESS	=	8f;	//	as per other instruments

	float AccumulatedReading =	0f	;
	SpaceFlightFuelConsumer	FuelConsumer	;

	//	static factory method:
	public	static void	Create	(
		Transform	parent							,
		SpaceFlightFuelConsumer	FuelConsumer
	)	{
		// Spawned under the parent and pushed 0.025 along negative z. The whole object is then
		// scaled to 0.05.
		GameObject		go = Instantiate( Resources.Load("Prefabs/FuelIndicator1_Prefab"), parent ) as GameObject	;
		go.transform.localPosition = Vector3.forward * INSTRUMENT_ZOFFSET	;
		go.transform.localRotation = Quaternion.identity					;
		// The component may sit on a child of the prefab root, but the scale applies to the root.
		SpaceFlightFuelIndicator1		sffi = go.GetComponentInChildren<SpaceFlightFuelIndicator1>();
		sffi.FuelConsumer	=	FuelConsumer	;
		go.transform.localScale	=	INSTRUMENT_SIZE * Vector3.one	;
	}
	//	scan the procedural colour state of player, update:
	DSColorableAbstraction	ca	;
	void	Start	()	{
		// Without a LightObject there is no colour abstraction, and the state colour is skipped.
		if	( LightObject )	{
			ca              = DSColorableAbstraction.Attach( LightObject );
		}
	}
	void	Update	()	{
		SpaceFlightFuelState ffs;
		float	f = FuelConsumer.GetFuelLevelAndState( out ffs );
		if	( ca )	{	ca.SetColor( SpaceFlightPowerIndicatorUtils.GetFuelStateColor( ffs ) )	;	}
		// Eases toward the fuel level at rate 8 per second.
		AccumulatedReading = Mathf.Lerp(
			AccumulatedReading,
			f,
			INSTRUMENT_SNAPPINESS * Time.deltaTime
		) ;
		// Lerp clamps the reading to 0..1 and sweeps 270 degrees: 0 gives 180, 0.5 gives 45, 1
		// gives -90.
		float	zz = Mathf.Lerp( 180f, -90f, AccumulatedReading )	;	//	180 is full
		NeedleObject.localRotation =
			Quaternion.Euler( 0f, 0f, zz );
	}
}
