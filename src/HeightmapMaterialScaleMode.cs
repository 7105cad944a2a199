public enum HeightmapMaterialScaleMode
{
	NO_MAIN_TEXTURE_SCALE = 0,
	INDIVIDUAL_TILE,
	ENTIRE_HEIGHTMAP,
}
