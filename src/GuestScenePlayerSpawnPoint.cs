/*
 * Places the player controller at a chosen position and yaw. If `jetpack_playing` is not loaded
 * when one of these wakes, the scene's cameras and lights are turned off and the `jetpack_playing`
 * scene is loaded instead. Spawn points made in code come from `Create` or
 * `CreateWithRandomCircularRegard`, which also asks for a ground cast. When `OverrideNormalSpawn`
 * is set, `Update` waits for `Game1.pt1c`, teleports it here once, and then removes this
 * component.
 */
using UnityEngine;

public class GuestScenePlayerSpawnPoint : MonoBehaviour
{
	// Runtime
	public bool CastToGround;
	public bool OverrideNormalSpawn;

	public static GuestScenePlayerSpawnPoint Create(Vector3 pos, float facing)
	{
		GameObject go = new GameObject("GuestScenePlayerSpawnPoint.Create();");
		GuestScenePlayerSpawnPoint result = go.AddComponent<GuestScenePlayerSpawnPoint>();
		result.transform.position = pos;
		// `facing` is a yaw in degrees about the world up axis.
		result.transform.rotation = Quaternion.Euler(0f, facing, 0f);
		return result;
	}
	
	private void Awake()
	{
		jetpack_playing jpp = FindObjectOfType<jetpack_playing>();
		if (!jpp)
		{
			Game1.SetNextPlayable(new Game1Playable("test", delegate {Debug.Log(string.Format("GuestScenePlayerSpawnPoint.Awake(): back-launching game"));}, null));

			// Whole GameObjects are deactivated, not just their Camera or Light components.
			Camera[] camsToDisable = FindObjectsOfType<Camera>();
			foreach (Camera cam in camsToDisable)
			{
				cam.gameObject.SetActive(false);
			}

			Light[] lightsToDisable = FindObjectsOfType<Light>();
			foreach (Light lyt in lightsToDisable)
			{
				lyt.gameObject.SetActive(false);
			}

			Game1.PreconfigureFastSpinupCurrentScene();

			STATE.GotoScene("jetpack_playing", true, false);
		}
	}

	public static GuestScenePlayerSpawnPoint CreateWithRandomCircularRegard(Vector3 point, float range, Vector2 rangeSpan)
	{
		// This is the integer overload of `Random.Range`, so the facing is a whole degree from 0
		// to 359.
		float facing = Random.Range(0, 360);
		Quaternion rotation = Quaternion.Euler(0, facing, 0);

		// The offset is built in the facing's local frame and then rotated. For example, with
		// range 10, both spans 0 and facing 90, (0, y, 10) becomes (10, y, 0), so the spawn ends
		// up ahead of `point` along its own facing.
		Vector3 position = new Vector3(
			Random.Range(-rangeSpan.x, rangeSpan.x),
			Random.Range(2f, 5f),
			(range + Random.Range(-rangeSpan.y, rangeSpan.y))
		);
		GuestScenePlayerSpawnPoint result = Create(point + rotation * position, facing);
		result.CastToGround = true;
		return result;
	}

	public void TeleportPlayerHere(PlayerType1Controller pt1c)
	{
		pt1c.transform.position = transform.position;
		pt1c.transform.rotation = transform.rotation;
		if (CastToGround)
		{
			// A miss within 500 units leaves the player at the raw spawn position.
			Ray dcast = new Ray(pt1c.transform.position, Vector3.down);
			RaycastHit hit;
			bool didHit = Physics.Raycast(dcast, out hit, 500f);
			if (didHit)
			{
				Debug.Log(GetType() + ".TeleportPlayerHere(): CastToGround hit " + hit.collider.name + " at " + hit.point);
				pt1c.transform.position = hit.point + Vector3.up * 1.1f;
			}
		}
		pt1c.UpdateCamera();
	}

	private void Update()
	{
		if (OverrideNormalSpawn && Game1.pt1c)
		{
			TeleportPlayerHere(Game1.pt1c);
			// `Destroy(this)` removes only this component and leaves its GameObject in place.
			Destroy(this);
		}
	}

	/// <summary>
	/// Draws a unit square around the position, edges from it to a tip 5 units forward, and a
	/// yellow drop line to y = 0.
	/// </summary>
	private void OnDrawGizmos()
	{
		Vector3 p = transform.position;
		Vector3 q = transform.position + transform.forward * 5f;
		Vector3 r = transform.up;
		for (int th = 0; th < 4; th++)
		{
			Vector3 p0 = p + Quaternion.AngleAxis(th * 90, transform.forward) * r;
			Vector3 p1 = p + Quaternion.AngleAxis((th + 1) * 90, transform.forward) * r;
			Gizmos.DrawLine(p0, p1);
			Gizmos.DrawLine(p0, q);
		}

		Vector3 pfloor = transform.position;
		pfloor.y = 0f;
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(transform.position, pfloor);
	}
}
