using UnityEngine;

/// <summary>
/// Tells the terrain shaders whether the terrain was baked with lightmaps.
/// </summary>
public static class TerrainLightMapIniter
{
    public static void LightMap(bool isTerrainLightmapped)
    {
        if (isTerrainLightmapped)
        {
            Shader.EnableKeyword("TERRAIN_LIGHTMAP_ON");
        }
        else
        {
            Shader.DisableKeyword("TERRAIN_LIGHTMAP_ON");
        }
    }
}
