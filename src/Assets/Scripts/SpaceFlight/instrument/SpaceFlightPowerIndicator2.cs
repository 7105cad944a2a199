/*
 * Shows engine power with a colored light and a needle. Create places the prefab the same way as
 * the first indicator. Update colors the light from DSM.SpaceFlightPowerLevel and eases the needle
 * toward that level rather than jumping to it.
 */
using UnityEngine;

public class SpaceFlightPowerIndicator2 : MonoBehaviour
{
    public GameObject LightObject;
    public RectTransform NeedleObject;
    public Gradient ColorRange;

    const float INSTRUMENT_ZOFFSET = -0.025f;
    const float INSTRUMENT_SIZE = 0.05f;

    const float INSTRUMENT_SNAPPINESS = 8.0f;

    float AccumulatedReading;


    DSColorableAbstraction ca;

    public static void Create(Transform parent)
    {
        GameObject go = MonoBehaviour.Instantiate(Resources.Load<GameObject>("Prefabs/EnginePowerIndicator2_Prefab"), parent);
        go.transform.localPosition = Vector3.forward * INSTRUMENT_ZOFFSET;

        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one * INSTRUMENT_SIZE;
    }

    void Reset()
    {
        ColorRange = SpaceFlightPowerIndicatorUtils.SetupDefaultPowerColorRange();
    }


    void Start()
    {
        if (LightObject)
        { 
            // When LightObject is unset, ca stays null and only the needle animates.
            ca = DSColorableAbstraction.Attach(LightObject);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        float normalizedPowerLevel = DSM.SpaceFlightPowerLevel.fValue;


        if (ca) {
            ca.SetColor(SpaceFlightPowerIndicatorUtils.GetGradientFlickerColor(ColorRange, normalizedPowerLevel));
        }

        // With t = 8 × deltaTime, at 60 fps t is about 0.133, so each frame closes about 13% of
        // the gap. Mathf.Lerp clamps t to 1, so a frame of 0.125 s or longer snaps straight to the
        // level.
        AccumulatedReading = Mathf.Lerp(AccumulatedReading, normalizedPowerLevel, INSTRUMENT_SNAPPINESS * Time.deltaTime);

        // A reading of 0 maps to 135°, 0.5 to 0° and 1 to -135°. Clamping keeps readings outside
        // 0..1 at the end stops.
        float angle = Mathf.Lerp(135.0f, -135.0f, AccumulatedReading);

        // Negative rotation is down and positive rotation is up with Z axis
        NeedleObject.localRotation = Quaternion.Euler(0, 0, angle);
    }
}
