using UnityEngine;

public static class MyLayers
{
	// world-space markers that inset cameras leave out
	public static int i_Markers { get { return LayerMask.NameToLayer("Markers"); } }

	public static int MaskNotPlayer { get { return ~(1 << LayerMask.NameToLayer("player")); } }

	public static void SetLayerRecursively(GameObject go, string layerName)
	{
		SetLayerRecursively(go, LayerMask.NameToLayer(layerName));
	}

	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			SetLayerRecursively(child.gameObject, layer);
		}
	}
}
