/*
 * Defines an engine-mode asset holding a finger-down behaviour and a latching flag, plus a static
 * catalogue of every such asset under the SpaceFlightEngineModes resources folder, sorted by name
 * and cached on first use. A Datasack integer selects the active mode: AdjustEngineModeUp steps it
 * with wraparound and SelectTutorialEngineMode sets it to a fixed index. Current wraps the stored
 * index before clamping it. CurrentLatching and CurrentFingerDown only clamp it.
 */
using UnityEngine;

[CreateAssetMenu]
public class SpaceFlightEngineMode : ScriptableObject
{
	public	enum	FingerDownBehavior	{
		NEUTRAL		,
		MAXIMUM		,
	}

	public	string	Description	;		//	for publication only! used by the engine mode UI
	public	FingerDownBehavior	FingerDown	;
	public	bool	Latching	;

	void	Reset	()	{
		Description				=	"<none>"		;
		FingerDown				=	FingerDownBehavior.NEUTRAL	;
		Latching				=	false			;
	}

	//	convenience:
	public	static	Datasack	ControllingDatasack	{
		get	{	return	DSM.SpaceFlightEngineModeSetting	;	}
	}
	public	static	void	AdjustEngineModeUp	(	)	{
		ControllingDatasack.iValue ++	;
		ControllingDatasack.iValue = Wrap( ControllingDatasack.iValue )	;
	}
	/// <summary>
	/// Clamps without wrapping: with 3 modes, a stored value of 3 selects the last mode here but
	/// the first mode through Current.
	/// </summary>
	public	static	bool	CurrentLatching	{
		get	{
			SpaceFlightEngineMode	sfefm = GetAvailableEngineModes(
				ControllingDatasack.iValue
			)	;
			return	sfefm.Latching	;
		}
	}
	public	static	FingerDownBehavior	CurrentFingerDown	{
		get	{
			SpaceFlightEngineMode	sfefm = GetAvailableEngineModes(
				ControllingDatasack.iValue
			)	;
			return	sfefm.FingerDown	;
		}
	}

	//	HUD helpers:
	public	static	int	Count	{
		get	{	return	AvailableEngineModes.Length	;	}
	}

	static	SpaceFlightEngineMode[]	_AvailableEngineModes	=	null	;
	static	SpaceFlightEngineMode[]	AvailableEngineModes	{
		get	{
			if	( _AvailableEngineModes == null )	{
				_AvailableEngineModes = Resources.LoadAll<SpaceFlightEngineMode>("SpaceFlightEngineModes/")	;
				System.Array.Sort(
					_AvailableEngineModes,
					(SpaceFlightEngineMode a, SpaceFlightEngineMode b) =>
					{	return	a.name.CompareTo(b.name)	;	}
				)	;
				Debug.Log(
					string.Format(
						"SpaceFlightEngineModes: found {0} defined engine mode settings.",
						_AvailableEngineModes.Length
					)
				)	;
			}
			
			return	_AvailableEngineModes	;
		}
	}

	public	static	void	SelectTutorialEngineMode	(	)	{
		// Index 2 in name-sorted order; with only two modes, this getter clamps it to the last
		// mode while Current wraps it to the first.
		ControllingDatasack.iValue = 2	;	//	latching cruise control
	}
	
	public	static	SpaceFlightEngineMode	GetAvailableEngineModes	( int n )	{
		if	( n < 0 )					{	n = 0	;	}
		if	( n >= AvailableEngineModes.Length )	{	n = AvailableEngineModes.Length - 1	;	}
		return	AvailableEngineModes[n]	;
	}
	/// <summary>
	/// Values below 0 become the last index and values past the end become 0.
	/// </summary>
	public	static	int	Wrap	( int x )	{
		if	( x < 0 )	{	x = AvailableEngineModes.Length - 1;	}
		if	( x > AvailableEngineModes.Length - 1 )	{	x = 0	;	}
		return	x;
	}
	
	public	static 	SpaceFlightEngineMode	Current	{
		get	{
			int	n = Wrap( ControllingDatasack.iValue )	;
			return	GetAvailableEngineModes(n)	;
		}
	}
}
