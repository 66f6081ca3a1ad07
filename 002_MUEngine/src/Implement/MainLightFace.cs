using UnityEngine;

/// <summary>
/// Marks the scene's main light-flare object; the scene finds it when a level is entered.
/// </summary>
public class MainLightFace : MonoBehaviour
{
}
