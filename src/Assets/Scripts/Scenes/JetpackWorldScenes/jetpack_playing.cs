/*
 * Sets up a jetpack mission in a fixed order: escape handling, game init, gravity from the
 * difficulty, the level delegate and timers, then a wait while Game1StillLoading counts down once
 * per frame. Only after that does it create the player, hand it to other systems, and add the goal
 * arrow and POI finder. Last, it hides the loading overlay unless a guest level controls it.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CommonStatisticsAccumulator))]
public class jetpack_playing : MonoBehaviour {
	IEnumerator Start ()
	{
		HighLevelGameModeUtility.SelectJetpack();
		results.OverrideReplayButton = null;
		Game1.ConfigurePreDelegateCall();
		FocusWatchPauseOnDeviceOnly.Create();
		var esc = gameObject.AddComponent<Escape>();
		esc.WhereTo = "jetpack_newgame";
		esc.NeedPauseOverlay = true;
		esc.OnEscape = delegate {
			Game1.GameOver(MissionStatusType.Abandoned);
		};
		Game1.InitGame ();
		results.EnableNextButton = true;
		LoadingOverlay.SetGuestLevelWillControl(false);
		Physics.gravity = Vector3.down * Game1.Difficulty.Gravity;
		Game1.InvokeLevelDelegate ();
		Game1.StartMissionTimers ();
		Game1.SetStillLoading ();
		while (DSM.Game1StillLoading.iValue > 0) {
			yield return null;
			DSM.Game1StillLoading.iValue--;
		}
		Game1.pt1c = PlayerType1Controller.Create ();
		DisableRenderersWhenPlayerNear.PlayerTransform = Game1.pt1c.transform;
		STATE.ThePlayer = Game1.pt1c.gameObject;
		yield return null;
		DirectionalSpatialArrowIndicator.Create(
			new Vector3(0.9f,0.2f),
			delegate(){
				// Each arrow callback checks that the player still exists before reading it.
				if (!Game1.pt1c) {
					return 0;
				}
				return -Game1.pt1c.transform.eulerAngles.y;
			},
			delegate(){
				if (!Game1.pt1c) {
					return Vector3.zero;
				}
				float extra = 2;
				if (MR.LS) {
					extra = 5;
				}
				return Game1.pt1c.transform.position + Game1.pt1c.transform.right*extra;
			},
			delegate(){
				return Game1.CurrentDirectionalGoal;
			},
			delegate(){
				return Game1.CurrentGoalColor;
			});
		POIFinder.Create();
		if (!LoadingOverlay.IsGuestLevelWillControl()) {
			LoadingOverlay.SetActive(false);
		}
	}
}
