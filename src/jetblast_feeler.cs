using System;
using System.Runtime.CompilerServices;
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

	private bool enaDelay;

	public static jetblast_feeler Attach(Transform nozzle, Func<float> GetAmount, Func<float> GetDistance)
	{
		jetblast_feeler jetblast_feeler = new GameObject("jetblast_feeler.Attach()").AddComponent<jetblast_feeler>();
		jetblast_feeler.nozzle = nozzle;
		jetblast_feeler.GetAmount = GetAmount;
		jetblast_feeler.GetDistance = GetDistance;
		GameObject original = Resources.Load<GameObject>("Prefabs/jetblast_basic_prefab");
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(original);
		Transform child = gameObject.transform.GetChild(0);
		jetblast_feeler.ps = child.GetComponent<ParticleSystem>();
		jetblast_feeler.em = jetblast_feeler.ps.emission;
		jetblast_feeler.multiplier = jetblast_feeler.em.rateOverTimeMultiplier;
		return jetblast_feeler;
	}

	private void Update()
	{
		bool flag = false;
		float num = GetAmount();
		if (num > 0f)
		{
			Vector3 vector = Quaternion.Euler(90f, 0f, 0f) * UnityEngine.Random.insideUnitCircle * 0.1f;
			Ray ray = new Ray(nozzle.position, nozzle.forward + vector);
			RaycastHit hitInfo;
			if (Physics.Raycast(ray, out hitInfo, GetDistance()) && !hitInfo.collider.isTrigger)
			{
				flag = true;
				this.ps.transform.position = hitInfo.point;
				this.ps.transform.LookAt(hitInfo.point + hitInfo.normal);
				num *= 1f - hitInfo.distance / GetDistance();
			}
			else
			{
				num = 0f;
			}
		}
		em.enabled = (enaDelay && flag);
		em.rateOverTimeMultiplier = num * multiplier;
		enaDelay = flag;
	}

	private void OnDrawGizmos()
	{
		Vector3 position = nozzle.position;
		float num = GetDistance();
		Vector3 to = position + nozzle.forward * num;
		Gizmos.DrawLine(position, to);
	}
}
