/*
 * Finds the terrain behaviour and the object named "sun" on first access and caches them, and
 * passes through the current scene's light face effect. A flag records that a search ran, even if
 * it found nothing. OnSceneChanged clears the flags so the next access searches again.
 */
using MUEngine;
using UnityEngine;

public static class MUInstance
{
    private static TerrainBehaviour _terrainBhr;

    private static bool hasSearchedTerrainBhr;

    private static Light _sunLight;

    private static bool hasSearchedSunLight;

    public static TerrainBehaviour TerrainBhr
    {
        get
        {
            // The UnityEngine.Object cast makes a destroyed component compare as null, so a stale
            // reference also triggers a search.
            if ((Object)_terrainBhr == (Object)null && !hasSearchedTerrainBhr)
            {
                _terrainBhr = Object.FindObjectOfType<TerrainBehaviour>();
                hasSearchedTerrainBhr = true;
            }

            return _terrainBhr;
        }
    }

    public static LightFaceEffect LightEffect
    {
        get
        {
            if ((object)MURoot.Scene != null)
            {
                return MURoot.Scene.LightFaceEffect;
            }

            return null;
        }
    }

    public static Light SunLight
    {
        get
        {
            if ((Object)_sunLight == (Object)null && !hasSearchedSunLight)
            {
                GameObject gameObject = GameObject.Find("sun");
                if ((Object)gameObject != (Object)null)
                {
                    _sunLight = gameObject.GetComponent<Light>();
                }
                // This is set even when no "sun" object exists, so a missing sun is not searched
                // for on every access.
                hasSearchedSunLight = true;
            }

            return _sunLight;
        }
    }

    internal static void OnSceneChanged()
    {
        // The cached references are kept. Only one that is null or destroyed leads to a new
        // search.
        hasSearchedTerrainBhr = false;
        hasSearchedSunLight = false;
    }
}
