/*
 * Draws a button at a fixed screen position that cycles DSM.SpaceFlightStabilityEGPWSLevel, taking
 * its color and description from SpaceFlightStabilityEGPWSTypeName for the current level.
 */
using UnityEngine;

public class ToggleSpaceFlightEGPWS : MonoBehaviour
{
    public ToggleSpaceFlightEGPWS()
    {
    }

    void OnGUI()
    {
        GUI.depth = -10;

        int fs = 13;

        SpaceFlightStabilityEGPWSType egpws = (SpaceFlightStabilityEGPWSType)DSM.SpaceFlightStabilityEGPWSLevel.iValue;

        Rect r = MR.SR(.85f, .48f, .15F, .1f);
        GUI.color = SpaceFlightStabilityEGPWSTypeName.ButtonColor(egpws);
        string egpwsLevel = "EGPWS\n" + SpaceFlightStabilityEGPWSTypeName.Description(egpws);
        if (GUI.Button(r, egpwsLevel, OurStyles.BUTTONBASE(fs) ))
        {
            AUDIO.PlayAccept();

            //advance to next state
            DSM.SpaceFlightStabilityEGPWSLevel.iValue++;
            // Because the value wraps at 2, clicks alternate between 0 and 1; a value of 1 or more
            // becomes 0 on the next click.
            if (DSM.SpaceFlightStabilityEGPWSLevel.iValue >= 2)
                DSM.SpaceFlightStabilityEGPWSLevel.iValue = 0;
        }
    }
}
