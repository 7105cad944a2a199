/*
 * Hands out one material per exact Color. The first request clones the colorizable resource
 * material; later requests reuse the clone, and cached entries are never removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColoredMaterials
{
  static Dictionary<Color, Material> coloredMaterials = new Dictionary<Color, Material>();
  static public Material Get(Color c)
  {
    if (false == coloredMaterials.ContainsKey(c)) {
      var material = Object.Instantiate(Resources.Load<Material>("Materials/colorizable_mtl"));
      material.color = c;
      coloredMaterials[c] = material;
    }
    return coloredMaterials[c];
  }
}
