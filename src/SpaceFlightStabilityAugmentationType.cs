/*
 * Maps the two mode enums to the short label and Unity color shown for each mode, through pairs of
 * switch lookups that fall back to a standby label for any value not listed.
 */
using UnityEngine;

public enum SpaceFlightStabilityAugmentationType { STBY, LOW, MED, HIGH };

public enum SpaceFlightStabilityEGPWSType { STANDBY, ORIGINAL, MODIFIED };

public static class SpaceFlightStabilityAugmentationTypeName {
    /// <summary>
    /// STBY, and any integer cast to the enum that lies outside its members, reaches the fallback
    /// and reads STDBY.
    /// </summary>
    public static string Description(SpaceFlightStabilityAugmentationType aug) {
        switch (aug) {
            case SpaceFlightStabilityAugmentationType.LOW:
                return "MASS";
            case SpaceFlightStabilityAugmentationType.MED:
                return "TILT";
            case SpaceFlightStabilityAugmentationType.HIGH:
                return "FULL";
        }
        return "STDBY";
    }

    public static Color ButtonColor(SpaceFlightStabilityAugmentationType aug) {
        switch (aug) {
            case SpaceFlightStabilityAugmentationType.LOW:
                return Color.yellow;
            case SpaceFlightStabilityAugmentationType.MED:
                return Color.cyan;
            case SpaceFlightStabilityAugmentationType.HIGH:
                return Color.green;
        }
        // Gray marks standby, matching the STDBY fallback label above.
        return Color.gray;
    }
}

public static class SpaceFlightStabilityEGPWSTypeName {
    /// <summary>
    /// Only ORIGINAL reads ENABLE; MODIFIED and STANDBY both read STDBY.
    /// </summary>
    public static string Description(SpaceFlightStabilityEGPWSType egpws) {
        switch (egpws) {
            case SpaceFlightStabilityEGPWSType.ORIGINAL:
                return "ENABLE";
        }
        return "STDBY";
    }

    public static Color ButtonColor(SpaceFlightStabilityEGPWSType egpws) {
        switch (egpws) {
            case SpaceFlightStabilityEGPWSType.ORIGINAL:
                return Color.green;
        }
        // MODIFIED shares this yellow fallback with STANDBY.
        return Color.yellow;
    }
}
