/*
 * Builds the visible model for a player. Each builder returns a new root GameObject. The wrapped
 * ones return a "Pivot" parent with the loaded model hung one unit below it and scaled down. Every
 * builder takes an int so it fits the Func<int, GameObject> table, though none reads it.
 */
using UnityEngine;
using System;

public static class PlayerType1GeometryFactory {

	public static GameObject CreateGeometry_Capsule(int subtype)
	{
		return GameObject.CreatePrimitive(PrimitiveType.Capsule);
	}
	public static GameObject CreateGeometry_vehicle1(int subtype)
	{
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Models/vehicle1/vehicle1"));
		go.transform.localRotation = Quaternion.identity;


		return go;
	}
	public static GameObject CreateGeometry_vehicle2(int subtype)
	{
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Models/vehicle2/vehicle2"));
		go.transform.localRotation = Quaternion.identity;


		return go;
	}
	public static GameObject CreateGeometry_oldrocket1(int subtype)
	{
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/oldrocket1b"));
		// The instance has no parent yet, so these local values are world values until something
		// parents it.
		go.transform.localPosition = Vector3.up * 0.45f;
		go.transform.localScale = Vector3.one * 0.65f;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}
	/// <summary>
	/// Same layout as the random people builder but with one fixed model and no jetpack.
	/// </summary>
	public static GameObject CreateGeometry_SimplePeople_FireFighter_White(int subtype)
	{
		var parent = new GameObject("Pivot");
		parent.transform.localPosition = Vector3.zero;
		parent.transform.localRotation = Quaternion.identity;


		GameObject person = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/SimplePeople_FireFighter_White_prefab"));
		person.transform.SetParent(parent.transform);
		// Because the model hangs one unit below and is scaled to 0.65, the returned Pivot's
		// origin sits one unit above the model's own origin.
		person.transform.localPosition = Vector3.up * -1.0f;
		person.transform.localScale = Vector3.one * 0.65f;

		return parent;
	}
	public static GameObject CreateGeometry_SimplePeople_Random(int subtype)
	{
		GameObjectCollection gocSimplePeople = Resources.Load<GameObjectCollection>("Game1/SimplePeople");


		// The pivot
		var parent = new GameObject("Pivot");
		parent.transform.localPosition = Vector3.zero;
		parent.transform.localRotation = Quaternion.identity;


		// The random simple person
		GameObject person =  UnityEngine.Object.Instantiate(gocSimplePeople.PickRandom());
		person.transform.SetParent(parent.transform);
		person.transform.localPosition = Vector3.up * -1.0f;
		person.transform.localScale = Vector3.one * 0.65f;


		// The jetpack
		GameObject jetpack = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/SimplePeople_JetpackInsert"));
		jetpack.transform.SetParent(parent.transform);
		jetpack.transform.localPosition = Vector3.zero;
		jetpack.transform.localRotation = Quaternion.identity;


		return parent;
	}
	public static GameObject CreateGeometry_Snowman(int subtype)
	{
		var parent = new GameObject("Pivot");
		parent.transform.localPosition = Vector3.zero;
		parent.transform.localRotation = Quaternion.identity;


		GameObject snowman = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/snowman1_prefab"));
		snowman.transform.SetParent(parent.transform);
		snowman.transform.localPosition = Vector3.up * -1.0f;
		// The snowman uses 0.45 scale rather than the 0.65 used for the people.
		snowman.transform.localScale = Vector3.one * 0.45f;

		return parent;
	}






	/// <summary>
	/// Index-selected builder table. GeometryFuncDescriptions labels each entry at the same index,
	/// so an entry added, removed or reordered here must be matched there. For example, index 4 is
	/// "Random Simple People".
	/// </summary>
	public static Func<int, GameObject>[] CreateGeometryFuncs = new Func<int, GameObject>[] {
		CreateGeometry_Capsule,
		CreateGeometry_vehicle1,
		CreateGeometry_vehicle2,
		CreateGeometry_oldrocket1,
		CreateGeometry_SimplePeople_Random,
		CreateGeometry_SimplePeople_FireFighter_White,
		CreateGeometry_Snowman
	};

	/// <summary>
	/// Seven labels, one per builder above, in the same order.
	/// </summary>
	public static string[] GeometryFuncDescriptions = new string[] {
		"Capsule",
		"vehicle1",
		"vehicle2",
		"oldrocket1",
		"Random Simple People",
		"Firefighter",
		"snowman1"
	};
}
