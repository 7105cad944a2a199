using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class DSM
{
	static Dictionary<string, Datasack> Sacks = new Dictionary<string, Datasack>();

	static Datasack Get(string name, string initialValue, bool persist)
	{
		Datasack ds;
		if (!Sacks.TryGetValue(name, out ds) || !ds)
		{
			ds = Datasack.Create(name, initialValue, persist);
			Sacks[name] = ds;
		}
		return ds;
	}

	static Datasack Sack(string initialValue = "", [CallerMemberName] string name = null) { return Get(name, initialValue, false); }
	static Datasack Saved(string initialValue = "", [CallerMemberName] string name = null) { return Get(name, initialValue, true); }

	public static class Settings
	{
		static Datasack Saved([CallerMemberName] string name = null) { return Get("Settings/" + name, "", true); }

		public static Datasack ControlFiltersVisible => Saved();
		public static Datasack CyclicControlFilter => Saved();
		public static Datasack PowerControlFilter => Saved();
		public static Datasack YawControlFilter => Saved();
		public static Datasack DarkNightMode => Saved();
		public static Datasack SpaceFlightEnableSurveillanceCameras => Saved();
		public static Datasack SpaceFlightGravitySetting => Saved();
	}

	public static class SpaceFlightTutorial1
	{
		static Datasack Sack(string initialValue = "", bool persist = false, [CallerMemberName] string name = null) { return Get("SpaceFlightTutorial1/" + name, initialValue, persist); }

		public static Datasack Completed => Sack("", true);
		public static Datasack CompletedMARK => Sack("COMPLETED");
		public static Datasack LevelControl => Sack();
		public static Datasack SFChosenAsInitialFTUE => Sack("", true);
		public static Datasack Step => Sack("-1", true);
	}

	public static Datasack ButtelandHasLava => Sack();
	public static Datasack Checkbox1 => Sack();
	public static Datasack Checkbox2 => Sack();
	public static Datasack Checkbox3 => Sack();
	public static Datasack Checkbox4 => Sack();
	public static Datasack CheckboxComplete => Sack();
	public static Datasack Craterpaint1CraterCount => Sack("20");
	public static Datasack Craterpaint1IsInteractive => Sack();
	public static Datasack CurrentMissionName => Sack();
	public static Datasack FuelWarningMuted => Sack();
	public static Datasack Game1StillLoading => Sack();
	public static Datasack GameWasStartedInTutorialMode => Sack();
	public static Datasack GSS_NumberOfCapturableBases => Sack();
	public static Datasack GSS_NumberOfFuelingSites => Sack();
	public static Datasack HighLevelGameModeType => Sack();
	public static Datasack HighScoreSortByTime => Saved();
	public static Datasack POIShowFuelWhenLow => Sack();
	public static Datasack ScoreSign1_HEADER => Sack();
	public static Datasack ScoreSign1_LEFT => Sack();
	public static Datasack ScoreSign1_RIGHT => Sack();
	public static Datasack ScoreSign1_FOOTER => Sack();
	public static Datasack SettingEnableCameraShakingFromPower => Saved();
	public static Datasack SettingEnablePreviewLevels => Saved();
	public static Datasack SettingsEnableFaceting => Saved();
	public static Datasack SettingsEnableShadows => Saved("2");
	public static Datasack SettingsEnableStreaking => Saved("1");
	public static Datasack SettingsEnableThumbOverlayRig => Saved();
	public static Datasack SettingsJamKeyboardVsJoystick => Saved("1");
	public static Datasack SettingsUse3DScoreSign => Sack();
	public static Datasack SpaceFlightAltColor => Sack();
	public static Datasack SpaceFlightVxColor => Sack();
	public static Datasack SpaceFlightVyColor => Sack();
	public static Datasack SpaceFlightAltitudeHold => Sack();
	public static Datasack SpaceFlightApproachCameraAngleDown => Sack();
	public static Datasack SpaceFlightCompletedObjectivesCount => Sack();
	public static Datasack SpaceFlightContentArgument => Sack();
	public static Datasack SpaceFlightControlMarginSetting => Saved();
	public static Datasack SpaceFlightDamageConfigSetting => Saved();
	public static Datasack SpaceFlightEngineModeSetting => Saved();
	public static Datasack SpaceFlightFuelConfigSetting => Saved();
	public static Datasack SpaceFlightDebug1 => Sack();
	public static Datasack SpaceFlightDebug2 => Sack();
	public static Datasack SpaceFlightDisplayedLevel => Sack();
	public static Datasack SpaceFlightDisplayedPlayerShip => Sack();
	public static Datasack SpaceFlightEngineOnLatch => Sack();
	public static Datasack SpaceFlightEnginePSLevel => Sack();
	public static Datasack SpaceFlightGoalCount => Sack();
	public static Datasack SpaceFlightGoalLimit => Sack();
	public static Datasack SpaceFlightGroundUnevenness => Sack();
	public static Datasack SpaceFlightModeID => Sack();
	public static Datasack SpaceFlightNewCubeGOCChooser => Saved();
	public static Datasack SpaceFlightNewCubeTopoChooser => Saved();
	public static Datasack SpaceFlightNotifyMissionInterrupted => Sack();
	public static Datasack SpaceFlightNotifyPlayerLanded => Sack();
	public static Datasack SpaceFlightPowerLevel => Sack();
	public static Datasack SpaceFlightRadarAltimeterString => Sack();
	public static Datasack SpaceFlightRadarAltitude => Sack();
	public static Datasack SpaceFlightRadarAltitudeValid => Sack();
	public static Datasack SpaceFlightSelectedLevel => Saved();
	public static Datasack SpaceFlightSelectedPlayerShip => Saved();
	public static Datasack SpaceFlightShouldReturnToDebugNewgame => Sack();
	public static Datasack SpaceFlightStabilityAugmentationLevel => Saved("2");
	public static Datasack SpaceFlightStabilityEGPWSLevel => Saved("1");
	public static Datasack SpaceFlightVelocityX => Sack();
	public static Datasack SpaceFlightVelocityY => Sack();
	public static Datasack SpaceFlightZeroLandingGameResult => Sack();
	public static Datasack ThisLegAltitudeHoldUsed => Sack();
	public static Datasack ThisLegDamageTaken => Sack();
	public static Datasack ThisLegThirdPersonUsed => Sack();
	public static Datasack UserIntent => Sack();
}
