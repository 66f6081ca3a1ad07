using UnityEngine;

/// <summary>
/// 显示控制
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class EffectAutoVisible : MonoBehaviour
{
    public EffectAutoVisible()
    {
    }

    // Use this for initialization
    void Start()
    {
    } 
}
