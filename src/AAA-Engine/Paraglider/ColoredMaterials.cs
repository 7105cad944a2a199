using System.Collections.Generic;
using UnityEngine;

public class ColoredMaterials
{
  static Dictionary<Color, Material> coloredMaterials = new Dictionary<Color, Material>();
  static public Material Get(Color c)
  {
    if (false == coloredMaterials.ContainsKey(c)) {
      var obreezHerd = Object.Instantiate(Resources.Load<Material>("Materials/colorizable_mtl"));
      obreezHerd.color = c;
      coloredMaterials[c] = obreezHerd;
    }
    return coloredMaterials[c];
  }
}
