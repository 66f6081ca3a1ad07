/*
 * Holds the renderers of one LOD layer for ChunkBeh to switch on and off.
 */
using UnityEngine;

public class LodRendererCollection : MonoBehaviour
{
    public Renderer[] RendererArray;
}
