/*
 * When the dark-night setting is on, spawns a component that, on its first Update, takes a light
 * found in the scene, makes it a point light parented to the player, and sets ambient light to
 * black. On every frame after that, the light's range follows a smoothed engine power level. A
 * periodic one-frame strobe raises the range to at least 50 and tints the light red and brighter
 * when that range is small.
 */
using UnityEngine;

public class SpaceFlightDarkNightMode : MonoBehaviour
{
	const float	LightRangeMinimum	=	0f		;
	const float	LightRangeSpan		=	125f	;	//	we're aiming for an ASTEROIDS-laser-esque sensation
	const float	LerpSnappinessUp	=	5f		;
	const float	LerpSnappinessDown	=	1f		;
	/// <summary>
	/// Range reached at power 1; used to turn the radius into a 0..1 lighting level.
	/// </summary>
	const float	LightRangeTotal		=	LightRangeMinimum + LightRangeSpan	;

	public	static	SpaceFlightDarkNightMode	ConditionallyAttach	(	Transform	playerTransform	)	{
		if	( DSM.Settings.DarkNightMode.bValue )	{
			SpaceFlightDarkNightMode	af = new GameObject("SpaceFlightDarkNightMode.ConditionallyAttach();")
																	.AddComponent<SpaceFlightDarkNightMode>()	;
			af.playerTransform = playerTransform	;
			return	af	;
		}
		return	null	;
	}

	public	static	void	SelectTutorial	(	)	{
		DSM.Settings.DarkNightMode.bValue = false	;
	}

	Transform	playerTransform	;
	Light	L	;

	const float	BaseIntensity	=	1f	;
	const float	RedIntensity	=	2.5f	;

	void	ConvertToPointLight	(	)	{
		// FindObjectOfType returns one active light; this runs on the first Update rather than in
		// ConditionallyAttach.
		L = FindObjectOfType<Light>()	;
		L.type = LightType.Point	;
		L.intensity = BaseIntensity	;
		L.transform.SetParent( playerTransform )	;
		L.transform.localPosition = Vector3.up * BaseIntensity	;
		L.transform.localPosition = Vector3.zero	;
		RenderSettings.ambientLight = Color.black	;
	}

	bool	tripped	=	false	;

	float	smoothedPowerLevel	=	0f	;
	float	strobeYet	=	0f	;
	const float	strobeInterval	=	0.8f	;	//	strobe a short pulse on the minimum amount light
	const float	strobeRange	=	50f	;
	void	Update	(	)	{

		if	( tripped == false )	{
			tripped = true	;
			ConvertToPointLight()	;
		}

		if	( L )	{
			float	targetPower = DSM.SpaceFlightEnginePSLevel.fValue	;
			float	snappiness = LerpSnappinessUp	;
			// Rises with rate 5 but falls with rate 1, so the light grows quickly and fades
			// slowly.
			if	( targetPower < smoothedPowerLevel )	{
				snappiness = LerpSnappinessDown	;
			}
			smoothedPowerLevel = Mathf.Lerp( smoothedPowerLevel, targetPower, snappiness * Time.deltaTime );
			Color	powerColor = Color.white	;
			float	radius = LightRangeMinimum + LightRangeSpan * smoothedPowerLevel	;

			bool	turnOnStrobe = false	;
			// Countdown timer: once it reaches zero it gains 0.8 seconds and fires a pulse for
			// that single frame, giving about one pulse every 0.8 seconds.
			if	( strobeYet > 0f )	{
				strobeYet -= Time.deltaTime	;
			}	else	{
				strobeYet += strobeInterval	;
				turnOnStrobe = true	;
			}

			if	( turnOnStrobe )	{
				// Example: power 0.2 gives radius 25, which is raised to 50; the level is 50/125 =
				// 0.4, so the colour is 40% of the way from red to white and intensity is
				// lerp(2.5, 1, 0.4) = 1.9.
				if	( radius < strobeRange )	{	radius = strobeRange	;	}
				float	lightingLevel = radius / LightRangeTotal	;	//	what did we ACTUALLY set?
				powerColor = Color.Lerp( Color.red, powerColor, lightingLevel )	;
				L.intensity = Mathf.Lerp( RedIntensity, BaseIntensity, lightingLevel )	;	//	RED LIGHTS INVITE STRESS!
			}	else	{
				// Between pulses the light stays white at base intensity, with the unraised
				// radius.
				L.intensity = BaseIntensity	;
			}
			L.color = powerColor	;
			L.range = radius	;
		}
	}
}
