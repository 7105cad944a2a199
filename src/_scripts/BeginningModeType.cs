public static class BeginningModeType
{
	// no such mode among jetpack_newgame_choose_mode choices (0..6) any more
	public const int pilotless_mun_recharge = -2;
}
