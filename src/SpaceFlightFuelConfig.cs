/*
 * Defines a fuel-rule asset holding a game mode and a tank capacity, with queries telling whether
 * fuel is used and where the tank refills. It also keeps a static catalogue of every such asset
 * under the SpaceFlightFuelConfigs resources folder, sorted by name and cached on first access. A
 * Datasack integer selects the active entry. That integer is stepped with wraparound, set for the
 * tutorial to the first entry that uses no fuel, and read back through Current, which wraps and
 * then clamps it.
 */
using UnityEngine;

[CreateAssetMenu]
public class SpaceFlightFuelConfig : ScriptableObject
{
	/// <summary>
	/// Private but serialized, so it stays editable on the asset; code reads it only through
	/// GetFullDescription.
	/// </summary>
	[SerializeField]
	string	Description;	//	for publication only! used by the fuel config UI
	public	SpaceFlightFuelGameModeType	FuelGameMode;
	[Header("Time in seconds of fuel at full throttle.")]
	public	float	MaxFuelQuantity;

	void	Reset	()	{
		Description		=	"<none>"	;
		FuelGameMode	=	SpaceFlightFuelGameModeType.UNLIMITED	;
		MaxFuelQuantity	=	0f			;
	}

	public	string	GetFullDescription	()	{
		return	FuelGameMode.ToString()	+ "\n" + Description	;
	}
	/// <summary>
	/// Fuel counts only when the mode is not UNLIMITED and the capacity is positive; a limited mode
	/// with a capacity of 0 behaves as unlimited.
	/// </summary>
	public	bool	DoesUseFuel	()	{
		if	( FuelGameMode == SpaceFlightFuelGameModeType.UNLIMITED )	{
			return	false	;
		}
		return	( MaxFuelQuantity > 0f )	;
	}
	public	bool	RefuelsFullyAnywhere	()	{
		if	( FuelGameMode == SpaceFlightFuelGameModeType.SHORT_HOP )	{	return	true	;	}
		return	false	;
	}
	/// <summary>
	/// Unlike RefuelsFullyAnywhere, which is true only for SHORT_HOP, this one is also true for
	/// FUEL_REWARD.
	/// </summary>
	public	bool	RefuelFullyAtBaseOrAnywhere	()	{
		if	( FuelGameMode == SpaceFlightFuelGameModeType.SHORT_HOP )		{	return	true	;	}
		if	( FuelGameMode == SpaceFlightFuelGameModeType.FUEL_REWARD )		{	return	true	;	}
		return	false	;
	}

	//	convenience:
	public	static	Datasack	ControllingDatasack	{
		get	{	return	DSM.SpaceFlightFuelConfigSetting	;	}
	}
	public	static	void	AdjustFuelConfigUp	(	)	{
		ControllingDatasack.iValue ++	;
		ControllingDatasack.iValue = Wrap( ControllingDatasack.iValue )	;
	}

	//	HUD helpers:
	public	static	int	Count	{
		get	{	return	AvailableFuelConfigs.Length	;	}
	}

	static	SpaceFlightFuelConfig[]	_AvailableFuelConfigs	=	null	;
	static	SpaceFlightFuelConfig[]	AvailableFuelConfigs	{
		get	{
			if	( _AvailableFuelConfigs == null )	{
				_AvailableFuelConfigs = Resources.LoadAll<SpaceFlightFuelConfig>("SpaceFlightFuelConfigs/")	;
				System.Array.Sort(
					_AvailableFuelConfigs,
					(SpaceFlightFuelConfig a, SpaceFlightFuelConfig b) =>	{	return	a.name.CompareTo(b.name)	;	}
				)	;
				Debug.Log(
					string.Format(
						"SpaceFlightFuelConfig: found {0} defined fuel config settings.",
						_AvailableFuelConfigs.Length
					)
				)	;
			}
			return	_AvailableFuelConfigs	;
		}
	}

	public	static	void	SelectTutorialFuelConfig	(	)	{
		// Picks the first config, in name order, that uses no fuel; if every config uses fuel, the
		// setting is left unchanged.
		for	( int i = 0 ; i < Count ; i++ )	{
			SpaceFlightFuelConfig	c = AvailableFuelConfigs[i]	;
			if	( c.DoesUseFuel() == false )	{
				ControllingDatasack.iValue = i	;
				return	;
			}
		}
	}

	/// <summary>
	/// Clamps to the valid range, so -1 gives the first entry and Count gives the last.
	/// </summary>
	public	static	SpaceFlightFuelConfig	GetAvailableFuelConfigs	( int n )	{
		if	( n < 0 )					{	n = 0	;	}
		if	( n >= AvailableFuelConfigs.Length )	{	n = AvailableFuelConfigs.Length - 1	;	}
		return	AvailableFuelConfigs[n]	;
	}
	public	static	int	Wrap	( int x )	{
		if	( x < 0 )	{	x = AvailableFuelConfigs.Length - 1;	}
		if	( x > AvailableFuelConfigs.Length - 1 )	{	x = 0	;	}
		return	x;
	}
	
	public	static 	SpaceFlightFuelConfig	Current	{
		get	{
			int	n = Wrap( ControllingDatasack.iValue )	;
			return	GetAvailableFuelConfigs(n)	;
		}
	}

}
