using UnityEngine;

public class SpaceFlightRefueler : MonoBehaviour
{


    bool FillErUp;
    float FuelQuantityToLoad;
    SpaceFlightFuelConsumer consumer;

    /// <summary>
    /// An amount of 0 or less means fill until the consumer reports full.
    /// </summary>
    public static SpaceFlightRefueler Create(float FuelQuantityToLoad=0.0f)
    {
        SpaceFlightRefueler ret = new GameObject("SpaceFlightRefueler.Create();").AddComponent<SpaceFlightRefueler>();

        ret.FuelQuantityToLoad = FuelQuantityToLoad;
        if (FuelQuantityToLoad <= 0.0f)
        {
            ret.FillErUp = true;
        }
        return ret;
    }

    void Start()
    {
        consumer = FindObjectOfType<SpaceFlightFuelConsumer>();

        if (!consumer)
        {
            // this may cause a cascaded error, but it's worth reporting.
            Debug.LogError(GetType() + ".Start(): unable to find SpaceFlightFuelConsumer");

            // and now shut down.
            DestroyThyself();
            // Destroy waits until the end of the frame; disabling stops Update from using the null
            // consumer before then.
            enabled = false;
            return;
        }

        if (FillErUp)
        {
            SlidingMessage.Create("FILLING UP!");
        }
        else if (FuelQuantityToLoad > 0.0f)
        {
            SlidingMessage.Create(string.Format("REFUELING {0:0.0} SEC", FuelQuantityToLoad));
        }

    }

    void DestroyThyself() {
        Destroy(gameObject);
    }

    void Update()
    {
        // specify some extra margin, with a floor.
        float maxRefueling = 10 + SpaceFlightFuelConfig.Current.MaxFuelQuantity / 5.0f;

        float DeltaRefuel = maxRefueling * Time.deltaTime;

        if (FillErUp)
        {
            // Go until the fuel Monitor says it's full
            if (consumer.Refuel(DeltaRefuel))
            {
                DestroyThyself();
            }
        }
        else if (FuelQuantityToLoad > 0.0f)
        {
            // go until finished with requested refuel.

            // don't overruel our allowance
            if (DeltaRefuel > FuelQuantityToLoad) {
                // Clamping makes the total delivered equal the request, e.g. 5 at 30/s finishes in
                // about 0.17 s.
                DeltaRefuel = FuelQuantityToLoad;
            }
            // account for it, then apply it.
            FuelQuantityToLoad -= DeltaRefuel;
            // A true return ends early and drops any remaining allowance. Otherwise the allowance
            // reaches 0 and the next Update destroys the object.
            if (consumer.Refuel(DeltaRefuel))
            {
                DestroyThyself();
            }
        }
        else
        {
            DestroyThyself();
        }
    }
}
