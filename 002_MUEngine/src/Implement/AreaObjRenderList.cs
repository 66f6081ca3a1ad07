using UnityEngine;

/// <summary>
/// The renderers of a streamed prefab whose baked lightmap data is applied on placement.
/// </summary>
public class AreaObjRenderList : MonoBehaviour
{
    public Renderer[] RenderArray = new Renderer[0];
}
