/*
 * Maps a control-law setting (0 linear, 1 quadratic, 2 cubic) to a label, a color, an icon and an
 * input-shaping curve, and cycles the power, cyclic and yaw settings stored in DSM.Settings. Each
 * lookup first folds an out-of-range setting back to LINEAR, so a bad stored value still gives a
 * usable result. For each law, ApplyFilter and InvertFilter undo each other, so a shaped value can
 * be mapped back to the raw input.
 */
using UnityEngine;

public static class ControlLawFunctions
{
  public const int LINEAR = 0;
  public const int QUADRATIC = 1;
  public const int CUBIC = 2;
  
  /// <summary>
  /// Indexed by the setting constants, so entries must stay in LINEAR, QUADRATIC, CUBIC order; this
  /// length also bounds the increment cycle.
  /// </summary>
  static readonly string[] TextStrings = new[]{
    "LINEAR",
    "QUADRATIC",
    "CUBIC",
  };
  
  static readonly Color[] ColorTable = new[]{
    Color.gray,
    Color.green,
    Color.cyan,
  };
  public static string GetText(int filterSetting)
  {
    // Out-of-range values fall back to index 0 rather than to the nearest end: -1 and 5 both give
    // LINEAR.
    if (filterSetting < 0) {
      filterSetting = 0;
    }
    if (filterSetting >= TextStrings.Length) {
      filterSetting = 0;
    }
    return TextStrings[filterSetting];
  }
  
  public static Color GetColor(int filterSetting)
  {
    if (filterSetting < 0) {
      filterSetting = 0;
    }
    if (filterSetting >= ColorTable.Length) {
      filterSetting = 0;
    }
    return ColorTable[filterSetting];
  }
  
  public static Texture2D GetGraphic(int filterSetting)
  {
    if (filterSetting < 0) {
      filterSetting = 0;
    }
    // Bounded by ColorTable, which holds the same three entries as TextStrings.
    if (filterSetting >= ColorTable.Length) {
      filterSetting = 0;
    }
    if (CUBIC == filterSetting) {
      return LAZY.t2d_control_law_cubic;
    }
    if (QUADRATIC == filterSetting) {
      return LAZY.t2d_control_law_quadratic;
    }
    return LAZY.t2d_control_law_linear;
  }
  
  public static void IncrementPowerFunction()
  {
    // Cycles 0, 1, 2, 0; a stored negative or too-large value also resets to 0.
    DSM.Settings.PowerControlFilter.iValue++;
    if ((DSM.Settings.PowerControlFilter.iValue < 0)
    || (DSM.Settings.PowerControlFilter.iValue >= TextStrings.Length)
    ) {
      DSM.Settings.PowerControlFilter.iValue = 0;
    }
  }
  
  public static void IncrementCyclicFunction()
  {
    DSM.Settings.CyclicControlFilter.iValue++;
    if ((DSM.Settings.CyclicControlFilter.iValue < 0)
    || (DSM.Settings.CyclicControlFilter.iValue >= TextStrings.Length)
    ) {
      DSM.Settings.CyclicControlFilter.iValue = 0;
    }
  }
  
	public static void IncrementYawFunction()
  {
    DSM.Settings.YawControlFilter.iValue++;
    if ((DSM.Settings.YawControlFilter.iValue < 0)
    || (DSM.Settings.YawControlFilter.iValue >= TextStrings.Length)
    ) {
      DSM.Settings.YawControlFilter.iValue = 0;
    }
  }
  
  public static float ApplyFilter(float input, int filterSetting)
  {
    if (filterSetting < 0) {
      filterSetting = 0;
    }
    if (filterSetting >= ColorTable.Length) {
      filterSetting = 0;
    }
    
    if (CUBIC == filterSetting) {
      return input * input * input;
    }
    if (QUADRATIC == filterSetting) {
      // Squaring loses the sign, so Mathf.Sign restores it: -0.5 gives -0.25. Cubing keeps the
      // sign by itself: -0.5 gives -0.125.
      return Mathf.Sign(input) * input * input;
    }
    return input;
  }
  
  public static float InvertFilter(float input, int filterSetting)
  {
    if (filterSetting < 0) {
      filterSetting = 0;
    }
    if (filterSetting >= ColorTable.Length) {
      filterSetting = 0;
    }
    
    // Takes the cube root of the magnitude and reapplies the sign, because Mathf.Pow with a
    // negative base and a fractional exponent gives NaN: -0.125 gives -0.5.
    if (CUBIC == filterSetting) {
      return Mathf.Sign(input) * Mathf.Pow(Mathf.Abs(input), 1f / 3f);
    }
    if (QUADRATIC == filterSetting) {
      // Undoes the signed square: -0.25 gives -0.5.
      return Mathf.Sign(input) * Mathf.Sqrt(Mathf.Abs(input));
    }
    return input;
  }
}
