/*
 * Defines a damage-rule asset and a static catalogue of every such asset found under the
 * SpaceFlightDamageConfigs resources folder, sorted by asset name. An integer in a Datasack
 * selects the active entry. AdjustDamageConfigurationUp steps that integer with wraparound, and
 * SelectTutorialDamageConfig sets it to a random entry flagged for the tutorial. Current reads it
 * back through Wrap and then a clamp. The catalogue is loaded on first access and cached in a
 * static field.
 */
using UnityEngine;

[CreateAssetMenu]
public class SpaceFlightDamageConfig : ScriptableObject
{
	public	string	Description	;		//	for publication only! used by the damage config UI
	[Header("------------------------------------")]
	[Header("Tilt Limit: degrees from World +Y (vertical).")]
	[Header("Beyond this angle any contact is insta-death.")]
	[Header("Zero is no tilt limit.")]
	public	float	ContactLimitDegrees	;
	[Header("------------------------------------")]
	[Header("You take damage above this impulse.")]
	[Header("Zero is no impact damage.")]
	public	float	DamageImpulseValue	=	0f	;
	[Header("------------------------------------")]
	[Header("You die when accumulated impulse rises above this.")]
	[Header("Zero is does not trigger.")]
	public	float	DeathImpulseValue	=	0f	;
	[Header("------------------------------------")]
	[Header("Pretty farkin' obvious I'd think...")]
	public	bool	UsableForTutorial	=	false	;

	/// <summary>
	/// Runs when the asset is created or reset in the editor; UsableForTutorial is not touched
	/// here, so it keeps its field default.
	/// </summary>
	void	Reset	()	{
		Description				=	"<none>"	;
		ContactLimitDegrees		=	60.0f		;
		DamageImpulseValue		=	0f			;
		DeathImpulseValue		=	0f			;
	}

	//	convenience:
	public	static	Datasack	ControllingDatasack	{
		get	{	return	DSM.SpaceFlightDamageConfigSetting	;	}
	}
	public	static	void	AdjustDamageConfigurationUp	(	)	{
		ControllingDatasack.iValue ++	;
		// Increment then wrap: with 3 configs, index 2 becomes 3 and wraps back to 0.
		ControllingDatasack.iValue = Wrap( ControllingDatasack.iValue )	;
	}

	//	HUD helpers:
	public	static	int	Count	{
		get	{	return	AvailableDamageConfigs.Length	;	}
	}

	static	SpaceFlightDamageConfig[]	_AvailableDamageConfigs	=	null	;
	static	SpaceFlightDamageConfig[]	AvailableDamageConfigs	{
		get	{
			if	( _AvailableDamageConfigs == null )	{
				// Sorting by asset name gives a fixed order, so the stored index keeps pointing at
				// the same asset while the folder contents stay the same.
				_AvailableDamageConfigs = Resources.LoadAll<SpaceFlightDamageConfig>("SpaceFlightDamageConfigs/")	;
				System.Array.Sort(
					_AvailableDamageConfigs,
					(SpaceFlightDamageConfig a, SpaceFlightDamageConfig b) =>	{	return	a.name.CompareTo(b.name)	;	}
				)	;
				Debug.Log(
					string.Format(
						"SpaceFlightDamageConfig: found {0} defined damage settings.",
						_AvailableDamageConfigs.Length
					)
				)	;
			}
			return	_AvailableDamageConfigs	;
		}
	}

	public	static	void	SelectTutorialDamageConfig	(	)	{
		// Random tries, capped at 1000; if none of them lands on a config flagged for the
		// tutorial, the setting is left unchanged.
		for	( int i = 0 ; i < 1000 ; i ++ )	{
			int	j = Random.Range( 0, Count )	;	// [inclusive, exclusive)
			SpaceFlightDamageConfig	c = AvailableDamageConfigs[j]	;
			if	( c.UsableForTutorial )	{
				ControllingDatasack.iValue = j	;
				return	;
			}
		}
	}
	
	public	static	SpaceFlightDamageConfig	GetAvailableDamageConfigs	( int n )	{
		if	( n < 0 )					{	n = 0	;	}
		if	( n >= AvailableDamageConfigs.Length )	{	n = AvailableDamageConfigs.Length - 1	;	}
		return	AvailableDamageConfigs[n]	;
	}
	/// <summary>
	/// Any value below 0 maps to the last index and any value past the end maps to 0; with 3
	/// configs, -1 gives 2 and 3 gives 0.
	/// </summary>
	public	static	int	Wrap	( int x )	{
		if	( x < 0 )	{	x = AvailableDamageConfigs.Length - 1;	}
		if	( x > AvailableDamageConfigs.Length - 1 )	{	x = 0	;	}
		return	x;
	}
	
	public	static 	SpaceFlightDamageConfig	Current	{
		get	{
			int	n = Wrap( ControllingDatasack.iValue )	;
			return	GetAvailableDamageConfigs(n)	;
		}
	}

	/// <summary>
	/// Returns the cosine of the limit, so 60 degrees gives 0.5; a limit of 0 returns 0 rather than
	/// cos(0) = 1.
	/// </summary>
	public	float	AngularTiltLimit	{
		get	{
			if	( ContactLimitDegrees == 0f )	{	return	0f	;	}
			return	Mathf.Cos( Mathf.Deg2Rad * ContactLimitDegrees )	;
		}
	}
}
