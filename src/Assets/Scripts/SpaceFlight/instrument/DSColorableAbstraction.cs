using UnityEngine;
using UnityEngine.UI;

// one colour for whatever the object shows it with: renderers, UI Images and Texts
public class DSColorableAbstraction : MonoBehaviour
{
	Renderer[] renderers;
	Image[] images;
	Text[] texts;

	public static DSColorableAbstraction Attach(GameObject go)
	{
		DSColorableAbstraction ca = go.AddComponent<DSColorableAbstraction>();
		ca.renderers = go.GetComponentsInChildren<Renderer>();
		ca.images = go.GetComponentsInChildren<Image>();
		ca.texts = go.GetComponentsInChildren<Text>();
		return ca;
	}

	public void SetColor(Color c)
	{
		foreach (Renderer r in renderers)
		{
			r.material.color = c;
		}
		foreach (Image i in images)
		{
			i.color = c;
		}
		foreach (Text t in texts)
		{
			t.color = c;
		}
	}
}
