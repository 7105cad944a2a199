/*
 * Eases an engine sound and an attitude sound toward target volumes and pitches computed from
 * power and roll, pitch and yaw inputs. After YouAreDead, Update feeds zero inputs every frame, so
 * both volumes fade toward silence.
 */
using UnityEngine;

public class SpaceFlightEngineAndAttitudeAudio: MonoBehaviour {
	public	AudioSource	EngineNoise;
	public	AudioSource	AttitudeNoise;

	bool	WeAreDeadFadeOut	=	false	;

	public	void	Pompit	(	float	displayedPower, float roll, float pitch, float yaw	)	{

		float	power = displayedPower	;

		const float EngOrig = 2f	;
		const float EngGain = 3f	;
		const float AttGain = 10f	;
		float	engVolume = 0f	;
		float	engPitch = 0f	;

		float attVolume = 0f;
		float attPitch = 0f;

		if( power > 0f )	{
			engVolume = power * 2f	;
		}
		// Negative power adds no engine volume; instead its magnitude competes with the rotation
		// inputs for the attitude volume.
		if( power < 0f )	{
			attPitch = Mathf.Abs( power )	;
		}

		// Pitch grows with the magnitude of power in either direction: 0.5 gives 3.5.
		engPitch = 1f + 5f * Mathf.Abs(power)	;

		attVolume = Mathf.Max( new float[] {
				Mathf.Abs( roll ),
				Mathf.Abs( pitch ),
				Mathf.Abs( yaw ),
				attPitch,
			} );

		// An input of 1 gives an attitude volume of 1/12 before the volume setting is applied.
		attVolume /= 12f;

		EngineNoise.volume = Mathf.Lerp(EngineNoise.volume, engVolume* SETTINGS.ENGVolume, EngOrig * Time.deltaTime);
		EngineNoise.pitch = Mathf.Lerp(EngineNoise.pitch, engPitch, EngGain * Time.deltaTime);

		float attPitch2 = 3f;

		AttitudeNoise.volume = Mathf.Lerp(AttitudeNoise.volume, attVolume * SETTINGS.ENGVolume, AttGain * Time.deltaTime);
		AttitudeNoise.pitch = attPitch2;

	}

	public	void	YouAreDead	(	)	{
		WeAreDeadFadeOut = true	;
	}

	void Update()
	{
		if (WeAreDeadFadeOut == true)
		{
			Pompit(
				0f,
				0f,
				0f,
				0f
			);
		}
	}

}
