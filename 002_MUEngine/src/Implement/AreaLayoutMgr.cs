using UnityEngine;

/// <summary>
/// Lists the streamed areas of a scene (MUSceneDynamicArea loads and unloads them around the hero).
/// </summary>
public class AreaLayoutMgr : MonoBehaviour
{
    public AreaInfo[] AreaInfo = new AreaInfo[0];
}
