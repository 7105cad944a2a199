/*
 * The startup scene: on a run where the stored choice is empty, it picks at random, with even
 * odds, whether the space-flight tutorial is chosen and reports only a positive pick. It then
 * ensures the focus watcher exists, counts and reports the launch, and moves to the "ftue" scene.
 */
using UnityEngine;

public class zeroscene : MonoBehaviour
{

	void Start ()
    {
        if (string.IsNullOrEmpty(DSM.SpaceFlightTutorial1.SFChosenAsInitialFTUE.Value))
        {
            // The integer Range excludes its upper bound, so this yields 0 or 1.
            if (Random.Range(0,2)==0)
            {
                AppEventHelper.NotifySelectedForSpaceFlightTutorial();
                DSM.SpaceFlightTutorial1.SFChosenAsInitialFTUE.bValue = true;
            }
            else DSM.SpaceFlightTutorial1.SFChosenAsInitialFTUE.bValue = false;
        }

        zerosceneFocusWatcher.Create();
        Statistics.AppLaunchCounter++;
        AppEventHelper.ApplicationLaunched();
        STATE.GotoScene("ftue", false, false);
    }

}
