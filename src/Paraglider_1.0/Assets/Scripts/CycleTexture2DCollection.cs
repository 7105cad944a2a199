/*
 * Every Interval seconds, swaps the renderer's main texture to the next one in a collection,
 * wrapping at the end; the collection must not be empty.
 */
using UnityEngine;

public class CycleTexture2DCollection : MonoBehaviour
{
  public float Interval = 1;
  public Texture2DCollection T2DCollection;
  float age;
  int index;
  
	void Start()
	{
  	// Starting at Interval makes the first Update switch at once, so with several textures index 1
  	// is shown first.
  	age = Interval;
  	rndrr = GetComponent<Renderer>();
	}
  private Renderer rndrr;
  void AdvanceTexture()
  {
    index++;
    if (index >= T2DCollection.Texture2Ds.Length) {
      index = 0;
    }
    rndrr.material.mainTexture = T2DCollection.Texture2Ds[index];
  }
  void Update()
  {
    age += Time.deltaTime;
    if (age >= Interval) {
      age = 0;
      AdvanceTexture();
    }
  }
}
