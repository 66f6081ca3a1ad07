using UnityEngine;

/// <summary>
/// A view driven by MUControlViewRoot: it is parented under the root, gets LateUpdate every frame
/// while IsValid, and OnDestroy once when it turns invalid or the root goes away.
/// </summary>
public interface IMUControlView
{
    GameObject gameObject { get; }
    bool IsValid { get; }
    void LateUpdate();
    void OnDestroy();
}
