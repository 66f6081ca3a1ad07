using UnityEngine;

/// <summary>
/// A planar mirror (water, polished floor). It registers with the main camera's LightFaceEffect,
/// which each frame asks the nearest mirror to render the reflection and hands that texture to the
/// others. The mirror plane passes through RealCenter with the transform's up as its normal.
/// </summary>
public class MirrorReflect : MonoBehaviour
{
    public int mTextureSize = 256;
    public string mTextureName = "_ReflectionTex";

    private Renderer mRenderer;
    private Camera mReflectCamera;
    private RenderTexture mTexture;
    private LightFaceEffect mLfe;

    public Vector3 RealCenter
    {
        get
        {
            if (mRenderer == null)
            {
                mRenderer = GetComponent<Renderer>();
            }
            return mRenderer != null ? mRenderer.bounds.center : transform.position;
        }
    }

    void OnEnable()
    {
        if (Camera.main != null)
        {
            mLfe = Camera.main.GetComponent<LightFaceEffect>();
        }
        if (mLfe != null)
        {
            mLfe.AddReflect(this);
        }
    }

    void OnDisable()
    {
        if (mLfe != null)
        {
            mLfe.DelReflect(this);
        }
    }

    void OnDestroy()
    {
        if (mReflectCamera != null)
        {
            Destroy(mReflectCamera.gameObject);
            mReflectCamera = null;
        }
        if (mTexture != null)
        {
            Destroy(mTexture);
            mTexture = null;
        }
    }

    /// <summary>
    /// With shared == null the mirror renders its own reflection of the main camera and returns
    /// it; otherwise it shows the shared texture. Returns the texture now shown, null when there is
    /// nothing to render from.
    /// </summary>
    public Texture _Update(Texture shared)
    {
        Texture tex = shared;
        if (tex == null)
        {
            tex = RenderReflection();
        }
        if (tex == null)
        {
            return null;
        }
        if (mRenderer == null)
        {
            mRenderer = GetComponent<Renderer>();
        }
        if (mRenderer != null && mRenderer.sharedMaterial != null)
        {
            mRenderer.sharedMaterial.SetTexture(mTextureName, tex);
        }
        return tex;
    }

    private Texture RenderReflection()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return null;
        }
        if (mTexture == null)
        {
            mTexture = new RenderTexture(mTextureSize, mTextureSize, 16);
            mTexture.name = "MirrorReflect_" + GetInstanceID();
        }
        if (mReflectCamera == null)
        {
            GameObject go = new GameObject("MirrorReflectCamera");
            mReflectCamera = go.AddComponent<Camera>();
            mReflectCamera.enabled = false;
        }

        // The main camera mirrored through the plane: position and view direction are reflected,
        // the camera keeps the main camera's lens and looks at the mirrored scene.
        Vector3 normal = transform.up;
        Vector3 center = RealCenter;
        Vector3 camPos = cam.transform.position;
        Vector3 reflectedPos = camPos - 2f * Vector3.Dot(camPos - center, normal) * normal;
        Vector3 forward = cam.transform.forward;
        Vector3 reflectedForward = forward - 2f * Vector3.Dot(forward, normal) * normal;

        mReflectCamera.CopyFrom(cam);
        mReflectCamera.enabled = false;
        mReflectCamera.transform.position = reflectedPos;
        mReflectCamera.transform.rotation = Quaternion.LookRotation(reflectedForward, normal);
        mReflectCamera.targetTexture = mTexture;
        mReflectCamera.Render();
        return mTexture;
    }
}
