using UnityEngine;

/// <summary>
/// One image effect of the camera's effect chain: it reads source and must write the frame on to
/// dest.
/// </summary>
public delegate void EffectImage(RenderTexture source, RenderTexture dest);
