using UnityEngine;

/// <summary>
/// One streamed area: its centre (AreaCenter), the root its detailed objects are loaded under
/// (TerrainLayoutInfo), and the low-detail objects shown while it is not loaded.
/// </summary>
[System.Serializable]
public class AreaInfo
{
    public GameObject CenterRoot;
    public GameObject RealRoot;
    public GameObject[] LowObjs = new GameObject[0];
}
