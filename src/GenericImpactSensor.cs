using UnityEngine;
using System;

public class GenericImpactSensor : MonoBehaviour
{
	Rigidbody rb;
	Action<Vector3> OnImpactImpulse;
	Func<bool> GetActive;
	bool ReportWhileStaying;

	public static GenericImpactSensor Attach(Rigidbody rb, Action<Vector3> OnImpactImpulse, Func<bool> GetActive, bool ReportWhileStaying)
	{
		GenericImpactSensor gis = rb.gameObject.AddComponent<GenericImpactSensor>();
		gis.rb = rb;
		gis.OnImpactImpulse = OnImpactImpulse;
		gis.GetActive = GetActive;
		gis.ReportWhileStaying = ReportWhileStaying;
		return gis;
	}

	void Report(Collision collision)
	{
		if (GetActive())
		{
			OnImpactImpulse(collision.relativeVelocity * rb.mass);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		Report(collision);
	}

	void OnCollisionStay(Collision collision)
	{
		if (ReportWhileStaying)
		{
			Report(collision);
		}
	}
}
