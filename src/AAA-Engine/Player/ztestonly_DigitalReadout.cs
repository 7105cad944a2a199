/*
 * Builds a digital readout bound to two debug datasacks, writes a random value from 0 to 100 with
 * one decimal every half second, and flashes the readout's color.
 */
using System.Collections;
using UnityEngine;

public class ztestonly_DigitalReadout : MonoBehaviour
{
	IEnumerator Start()
	{
		var root = new GameObject().transform;
		var drd = DigitalReadoutDriver.Create(root, DSM.SpaceFlightDebug1, DSM.SpaceFlightDebug2, 0.05f);
		drd.SetLabel("V:");
		StartCoroutine(Blink());
		while (true) {
			DSM.SpaceFlightDebug1.Value = string.Format("{0:0.0}", Random.Range(0f, 100f));
			yield return new WaitForSeconds(0.5f);
		}
	}
	IEnumerator Blink()
	{
		while (true) {
			// Four cycles per second: red for the first half of each 0.25 s cycle, yellow for the
			// second half.
			DSM.SpaceFlightDebug2.colorValue = (Time.time * 4 % 1) < 0.5f ? Color.red : Color.yellow;
			yield return null;
		}
	}
}
