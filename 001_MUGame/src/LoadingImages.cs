using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings of the loading screen's backgrounds: the Resources paths of the images, how long each
/// shows (a random time between the two bounds, in seconds) and how long a cross-fade takes.
/// </summary>
public class LoadingImages : MonoBehaviour
{
    public List<string> ImagesPath = new List<string>();
    public float showMinInterval = 5f;
    public float showMaxInterval = 8f;
    public float alphaInterval = 1f;
}
