using UnityEngine;

public static class SpaceFlightPowerIndicatorUtils {
    public static Color GetFuelStateColor(SpaceFlightFuelState state) {
        switch (state) {
        case SpaceFlightFuelState.NORMAL: return Color.black;
        case SpaceFlightFuelState.WARNING: return Color.yellow;
        case SpaceFlightFuelState.CRITICAL:
        // Critical and empty both flash red and yellow three times a second, half the period each.
        case SpaceFlightFuelState.EMPTY: return (Time.time * 3f % 1.0f) < .5f ? Color.red : Color.yellow;
        // Magenta marks a state this switch does not handle.
        default: return Color.magenta;
        }
    }

    public static Gradient SetupDefaultPowerColorRange() {
        Gradient gr = new Gradient();
        // Green jumps to yellow between 0.8 and 0.81, so the top fifth reads as a distinct band.
        gr.colorKeys = new GradientColorKey[] {
            new GradientColorKey(Color.black,0.0f),
            new GradientColorKey(Color.green * 0.7f,0.1f),
            new GradientColorKey(Color.green,0.8f),
            new GradientColorKey(Color.yellow,0.81f),
            new GradientColorKey(Color.yellow,1.0f),
        };
        gr.mode = GradientMode.Blend;
        return gr;
    }

    // return a brightness-modulated color according to an alpha value
    // this is used to give a hesitant-brightness power bar indicator
    public static Color GetGradientFlickerColor(Gradient gr, float alpha) {
        // The flicker ranges 0.9..1.0. Lerp clamps its factor, so from alpha 0.667 upward the bar
        // is steady at full brightness.
        float x = .95f + .05f * Mathf.Sin(Time.time * 50.0f);
        x=Mathf.Lerp(x,1.0f,alpha *1.5f);
        return gr.Evaluate(alpha) * x;
    }

    // just pass in the material, and let it sort it out
    public static void ApplyColorGradientFlicker(Material mtl, Gradient gr, float alpha) {
        mtl.color = GetGradientFlickerColor(gr,alpha);
    }

}
