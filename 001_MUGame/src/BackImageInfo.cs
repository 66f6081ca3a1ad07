/*
 * Bundles the texture, UI image and alpha tween that one background image needs.
 */
using UnityEngine;
using UnityEngine.UI;
using GOGUI;

using MUModule.Utils;

/// <summary>
/// 背景图所需要的资源
/// </summary>
public class BackImageInfo
{
    public Texture2D tex;
    public Image img;
    public TweenAlpha ta;
}
