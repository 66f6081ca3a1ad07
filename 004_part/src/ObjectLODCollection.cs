/*
 * Lists the ObjectLOD components of one LOD layer for ChunkBeh to collect.
 */
using UnityEngine;

public class ObjectLODCollection : MonoBehaviour
{
    public ObjectLOD[] ObjectLodArray;
}
