using System.Collections.Generic;

/// <summary>
/// The placements of one prefab in a streamed area.
/// </summary>
[System.Serializable]
public class TransformInfoList
{
    public List<TransformInfo> List = new List<TransformInfo>();
}
