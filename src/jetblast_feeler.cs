/*
 * Places a jet blast particle effect where a nozzle's ray meets solid geometry. Attach creates the
 * feeler, instantiates the blast prefab, and caches the emission module and base rate. Each Update
 * casts a slightly jittered ray along the nozzle and moves the particles to the hit, facing the
 * surface normal. Emission is scaled by the amount and by closeness.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class jetblast_feeler : MonoBehaviour
{
	private Transform nozzle;

	private Func<float> GetAmount;

	private Func<float> GetDistance;

	private ParticleSystem ps;

	private ParticleSystem.EmissionModule em;

	private float multiplier;

	/// <summary>
	/// Holds whether the previous frame hit, so emission turns on only after two hits in a row.
	/// </summary>
	private bool enaDelay;

	public static jetblast_feeler Attach(Transform nozzle, Func<float> GetAmount, Func<float> GetDistance)
	{
		jetblast_feeler jetblast_feeler = new GameObject("jetblast_feeler.Attach()").AddComponent<jetblast_feeler>();
		jetblast_feeler.nozzle = nozzle;
		jetblast_feeler.GetAmount = GetAmount;
		jetblast_feeler.GetDistance = GetDistance;
		GameObject prefab = Resources.Load<GameObject>("Prefabs/jetblast_basic_prefab");
		GameObject blast = UnityEngine.Object.Instantiate(prefab);
		Transform child = blast.transform.GetChild(0);
		jetblast_feeler.ps = child.GetComponent<ParticleSystem>();
		jetblast_feeler.em = jetblast_feeler.ps.emission;
		jetblast_feeler.multiplier = jetblast_feeler.em.rateOverTimeMultiplier;
		return jetblast_feeler;
	}

	private void Update()
	{
		bool hit = false;
		float amount = GetAmount();
		if (amount > 0f)
		{
			// The jitter is a random point within radius 0.1, rotated into the world XZ plane.
			Vector3 spread = Quaternion.Euler(90f, 0f, 0f) * UnityEngine.Random.insideUnitCircle * 0.1f;
			Ray ray = new Ray(nozzle.position, nozzle.forward + spread);
			RaycastHit hitInfo;
			if (Physics.Raycast(ray, out hitInfo, GetDistance()) && !hitInfo.collider.isTrigger)
			{
				hit = true;
				ps.transform.position = hitInfo.point;
				ps.transform.LookAt(hitInfo.point + hitInfo.normal);
				// Linear falloff: a hit at 25% of the maximum distance keeps 75% of the amount.
				amount *= 1f - hitInfo.distance / GetDistance();
			}
			else
			{
				amount = 0f;
			}
		}
		em.enabled = (enaDelay && hit);
		// Scales the prefab's own base rate, which was captured in Attach.
		em.rateOverTimeMultiplier = amount * multiplier;
		enaDelay = hit;
	}

	private void OnDrawGizmos()
	{
		Vector3 position = nozzle.position;
		float distance = GetDistance();
		Vector3 to = position + nozzle.forward * distance;
		Gizmos.DrawLine(position, to);
	}
}
