using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One placement of a prefab: its world transform and the baked lightmap data of its children
/// (index into the prefab's AreaObjRenderList.RenderArray, lightmap index and scale/offset).
/// </summary>
[System.Serializable]
public class TransformInfo
{
    public Vector3 WorldPos;
    public Vector3 WorldScale = Vector3.one;
    public Quaternion WorldRotation = Quaternion.identity;
    public List<int> bakedchildNameList = new List<int>();
    public List<int> childLightmapIndex = new List<int>();
    public List<Vector4> childLightmapScaleOffset = new List<Vector4>();
}
