using UnityEngine;

/// <summary>
/// Centre of a streamed area: it loads when the hero comes within RadiusIn and unloads beyond RadiusOut.
/// </summary>
public class AreaCenter : MonoBehaviour
{
    public float RadiusIn = 50f;
    public float RadiusOut = 80f;
}
