/*
 * Puts this prefab's baked lightmap textures into the scene's global lightmap list and points its
 * renderers at them. LoadLightmaps reuses entries whose far lightmap is empty, appends new entries
 * when too few are free, and records the chosen global index for each prefab lightmap in
 * lightmapSlots. Each child MeshRenderer's baked index is then remapped through that table.
 * UnloadLightmaps reads the same table to clear those entries again, so it only has an effect
 * after a load that got past the empty check.
 */
using UnityEngine;

// Required for preloaded lightmaps. Add this script to the prefab's
// root game object.

public class PrefabLightmap : MonoBehaviour
{
    public Texture2D[] lightmaps;

    /// <summary>
    /// Maps each prefab lightmap index to its index in LightmapSettings.lightmaps; stays null until
    /// LoadLightmaps runs with at least one texture.
    /// </summary>
    private int[] lightmapSlots;

    private void Awake()
    {
        LoadLightmaps();
    }

    private void OnDestroy()
    {
    }

    public void LoadLightmaps()
    {
        if (lightmaps.Length == 0)
        {
            return;
        }

        // get array of games lightmaps and set the lightmapSlots
        LightmapData[] gameLightmaps = LightmapSettings.lightmaps;

        int x = 0;
        lightmapSlots = new int[lightmaps.Length];

        // Fills slots from free global entries in order and stops once every prefab lightmap has
        // one. Example: three global entries with only entry 1 empty and two prefab lightmaps
        // gives slot 0 = 1, then x = 1.
        for (int i = 0; i < gameLightmaps.Length; i++)
        {
            if (gameLightmaps[i].lightmapFar == null)
            {
                lightmapSlots[x++] = i;

                if (x == lightmapSlots.Length)
                    break;
            }
        }

        //See if there enough empty slots
        int extra = lightmaps.Length - x;

        // Continuing the example, extra = 1, so slot 1 = 3, the first index past the current
        // global array.
        for (int i = 0; i < extra; ++i)
            lightmapSlots[x++] = gameLightmaps.Length + i;

        //build our global lightmaps array
        LightmapData[] newLightmaps = new LightmapData[gameLightmaps.Length + extra];

        for (int i = 0; i < gameLightmaps.Length; i++)
            newLightmaps[i] = gameLightmaps[i];

        for (int i = 0; i < extra; i++)
            newLightmaps[gameLightmaps.Length + i] = new LightmapData();

        for (int i = 0; i < lightmaps.Length; i++)
            newLightmaps[lightmapSlots[i]].lightmapFar = lightmaps[i];

        LightmapSettings.lightmaps = newLightmaps;

        // adjust indices for all meshrenderers
        MeshRenderer[] renderers = (MeshRenderer[])GetComponentsInChildren<MeshRenderer>(true);
        foreach (MeshRenderer renderer in renderers)
        {
            if (renderer.lightmapIndex >= 0)
            {
                // A renderer baked with index 1 in the example now uses global entry 3; renderers
                // with a negative index are left alone.
                renderer.lightmapIndex = lightmapSlots[renderer.lightmapIndex];
            }
        }
    }

    public void UnloadLightmaps()
    {
        if (lightmapSlots == null)
        {
            return;
        }

        //decouple lightmaps
        LightmapData[] oldLightmaps = new LightmapData[LightmapSettings.lightmaps.Length];
        // The array length is kept, so appended entries stay with an empty far texture and a later
        // LoadLightmaps can reuse them.
        for (int i = 0; i < oldLightmaps.Length; ++i)
            oldLightmaps[i] = LightmapSettings.lightmaps[i];

        for (int i = 0; i < lightmapSlots.Length; ++i)
            oldLightmaps[lightmapSlots[i]].lightmapFar = null;

        LightmapSettings.lightmaps = oldLightmaps;
    }
}
