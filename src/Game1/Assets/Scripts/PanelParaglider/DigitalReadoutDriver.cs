/*
 * Binds a prefab's text readout to two datasacks: one supplies the text through Value, the other
 * the text color through colorValue. Both update through OnChanged events while the component is
 * enabled. Create instantiates the prefab, scales its first child and hands over the datasacks,
 * and subscriptions follow the component's enable state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DigitalReadoutDriver : MonoBehaviour
{
  Datasack DSValueToDisplay;
  Datasack DSColorToDisplay;

  public Text TextReadout;
  public Text TextLabel;

  public static DigitalReadoutDriver Create(Transform parent, Datasack dataSource, Datasack colorSource, float scale)
  {
    // Instantiating an active prefab runs OnEnable before the datasacks are assigned, which is why
    // OnEnable and OnDisable check them first.
    var instance = Instantiate(Resources.Load<GameObject>("Prefabs/DigitalReadout_Prefab"), parent);
    var scaler = instance.transform.GetChild(0);
      scaler.localScale = Vector3.one * scale;
    var ret = instance.GetComponent<DigitalReadoutDriver>();
    ret.SetDatasacks(dataSource, colorSource);
    return ret;
  }
  public void SetLabel(string label)
  {
    this.TextLabel.text = label;
  }

  /// <summary>
  /// Unsubscribing from the old datasacks before the swap and subscribing after it keeps handlers
  /// from being left on stale datasacks or added twice.
  /// </summary>
  private void SetDatasacks(Datasack dsData, Datasack dsColor)
  {
    OnDisable();
    DSValueToDisplay = dsData;
    DSColorToDisplay = dsColor;
    OnEnable();
  }

  void Start()
  {
    // Pushes the current values once, so the readout is correct before any change event arrives.
    UpdateDataValue(DSValueToDisplay.Value);
    UpdateColorValue(DSColorToDisplay.colorValue);
  }

  void UpdateColorValue(Color c)
  {
    this.TextReadout.color = c;
  }
  void OnDSColorChanged(Datasack ds)
  {
    UpdateColorValue(ds.colorValue);
  }

  void UpdateDataValue(string s)
  {
    TextReadout.text = s;
  }
  void OnDSValueChanged(Datasack ds)
  {
    UpdateDataValue(ds.Value);
  }

  void OnEnable()
  {
    if (DSValueToDisplay) {
      DSValueToDisplay.OnChanged += this.OnDSValueChanged;
    }
    if (DSColorToDisplay) {
      DSColorToDisplay.OnChanged += this.OnDSColorChanged;
    }
  }
  void OnDisable()
  {
    if (DSValueToDisplay) {
      DSValueToDisplay.OnChanged -= this.OnDSValueChanged;
    }
    if (DSColorToDisplay) {
      DSColorToDisplay.OnChanged -= this.OnDSColorChanged;
    }
  }
}
