/*
 * Shows engine power as a colored light. Create instantiates the prefab just in front of its
 * parent at reduced scale. Start gives the light its own material copy so that recoloring it
 * leaves other renderers alone. Update recolors that copy each frame from
 * DSM.SpaceFlightPowerLevel, and OnDestroy frees it.
 */
using UnityEngine;

public class SpaceFlightPowerIndicator1 : MonoBehaviour
{
    public GameObject LightObject;
    public Gradient ColorRange;

    const float INSTRUMENT_ZOFFSET = -0.025f;
    const float INSTRUMENT_SIZE = 0.05f;

    Material mtl;

    public static void Create(Transform parent)
    {
        GameObject go = MonoBehaviour.Instantiate(Resources.Load<GameObject>("Prefabs/EnginePowerIndicator1b_Prefab"), parent);
        go.transform.localPosition = Vector3.forward * INSTRUMENT_ZOFFSET;

        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one * INSTRUMENT_SIZE;
    }

    void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor, which fills in the
        // default gradient.
        ColorRange = SpaceFlightPowerIndicatorUtils.SetupDefaultPowerColorRange();
    }


    void Start()
    {
        Renderer r = LightObject.GetComponent<Renderer>();

        // equivalent to normal material, but this one will get it's own
        mtl = new Material(r.sharedMaterial);

        // Both slots point at the copy, so color writes go only to this renderer.
        r.material = mtl;
        r.sharedMaterial = mtl;
    }

    void OnDestroy()
    {
        // A material made with new is not freed along with the GameObject, so it is destroyed
        // here.
        Destroy(mtl);
    }

    // Update is called once per frame
    void Update()
    {
        float normalizedPowerLevel = DSM.SpaceFlightPowerLevel.fValue;

        SpaceFlightPowerIndicatorUtils.ApplyColorGradientFlicker(mtl, ColorRange, normalizedPowerLevel);

    }
}
