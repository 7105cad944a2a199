using UnityEngine;

public class ToggleSpaceflightStabilityAugmentation : MonoBehaviour
{
    public ToggleSpaceflightStabilityAugmentation()
    {
    }

    void OnGUI()
    {
        GUI.depth = -10;

        int fs = 13;

        SpaceFlightStabilityAugmentationType augmentation = (SpaceFlightStabilityAugmentationType)DSM.SpaceFlightStabilityAugmentationLevel.iValue;

        Rect r = MR.SR(.85f, .26f, .15F, .1f);
        GUI.color = SpaceFlightStabilityAugmentationTypeName.ButtonColor(augmentation);
        string augmentationLevel = "STABILITY\n" + SpaceFlightStabilityAugmentationTypeName.Description(augmentation);
        if (GUI.Button(r, augmentationLevel, OurStyles.BUTTONBASE(fs) ))
        {
            AUDIO.PlayAccept();

            //advance to next state
            DSM.SpaceFlightStabilityAugmentationLevel.iValue++;
            if (DSM.SpaceFlightStabilityAugmentationLevel.iValue >= 4)
                DSM.SpaceFlightStabilityAugmentationLevel.iValue = 0;
        }
    }
}
