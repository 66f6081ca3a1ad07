using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where the prefabs of a streamed area go: prefab name to its placements.
/// </summary>
public class TerrainLayoutInfo : MonoBehaviour
{
    public Dictionary<string, TransformInfoList> record = new Dictionary<string, TransformInfoList>();
}
