/*
 * Holds the settings a heightmap level is built from, including size, height source, splat
 * material, feature prefabs and a per-cell callback. It also derives a radius and a minimum
 * landable entity count from the size.
 */
using UnityEngine;

public partial class HeightMapLevelController
{
    public class HMLConfiguration
    {
        public Vector3 Dimensions;
        public IHeightmapProvider HeightmapProvider;
        public System.Func<Material> GetSplatmapMaterial;
        public bool HasSplatMap;
        public GameObjectCollection TerrainFeaturesSmall;
        public int SplatmapScale = 2;
        public HeightmapMaterialScaleMode MaterialScaleMode;

        public System.Action<HeightMapLevelController.HMLConfiguration, Transform, Vector3>
            SquareCallback;

        public HMLConfiguration()
        {
        }

        /// <summary>
        /// Quarter of the horizontal diagonal: 640 by 640 gives a diagonal of about 905 and a
        /// radius of about 226.
        /// </summary>
        public float GetRadius()
        {
            Vector3 v = Dimensions;
            v.y = 0f;
            return (v.magnitude) / 4f;
        }

        /// <summary>
        /// The circle area is divided by 5000 and truncated: radius 226.3 gives about 160,850, so
        /// 32 entities.
        /// </summary>
        public void AddMinimumEntityCount(GameObject go)
        {
            MinimumLandableEntityCount melec = go.AddComponent<MinimumLandableEntityCount>();
            float area = GetRadius() * GetRadius() * Mathf.PI;
            int expected_entities = (int) (area / 5000f);
            melec.MinLandableEntityCount = expected_entities;
        }
    }
}
