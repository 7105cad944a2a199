/*
 * On wake, tints the terrain's splat textures on a copy of its TerrainData. Layers 0, 3, 6 and so
 * on get more red, layers 1, 4 and so on get more green, and the rest are copied unchanged.
 */
using UnityEngine;

public class ColorizeTerrainTextures : MonoBehaviour
{
  void Awake()
  {
    // Falls back to any Terrain in the scene when this object has none.
    var terrain = GetComponent<Terrain>();
    if (false == terrain) {
      terrain = Object.FindObjectOfType<Terrain>();
    }
    
    // Working on an instance leaves the shared TerrainData asset unchanged.
    var terrainData = Instantiate(terrain.terrainData);
    var splatPrototypes = terrainData.splatPrototypes;
    for (var i=0; i<splatPrototypes.Length; i++) {
      var splatPrototype = splatPrototypes[i];
      var texture2D = splatPrototype.texture;
      var texture2D2 = new Texture2D(texture2D.width, texture2D.height, TextureFormat.ARGB32, true);
      // GetPixels needs the source texture to be CPU-readable.
      var pixels = texture2D.GetPixels();
      for (var pixelIndex=0; pixelIndex<pixels.Length; pixelIndex++) {
        switch (i % 3) {
        case 0:
          var red = pixels[pixelIndex].r + 0.1f;
          // Offset, then gain, capped at 1: red 0.5 becomes 0.66, and green 0.5 becomes about
          // 0.583.
          red *= 1.1f;
          pixels[pixelIndex].r = Mathf.Min(red, 1f);
          break;
        case 1:
          var green = pixels[pixelIndex].g + 0.03f;
          green *= 1.1f;
          pixels[pixelIndex].g = Mathf.Min(green, 1f);
          break;
        }
      }
      texture2D2.SetPixels(pixels);
      texture2D2.Apply();
      splatPrototypes[i].texture = texture2D2;
    }
    terrainData.splatPrototypes = splatPrototypes;
    terrain.terrainData = terrainData;
  }
}
