/*
 * Holds the render state for one camera and pushes every change straight to shader globals, so a
 * value set here reaches the shaders without waiting for a frame. Start creates the light face
 * camera as a child of the camera transform, along with its texture, and binds that texture
 * globally. LateUpdate needs Start to have run before it renders anything. PostEffectRender reads
 * this object through mConst and calls ApplyEffectValues before every frame of its effect chain.
 * The editor methods swap a scene camera in as the view and reuse the same Start, LateUpdate and
 * OnDestroy paths.
 */
using System.Collections.Generic;
using UnityEngine;
using TerrainX;

namespace Rendering
{
    /// <summary>
    /// The render state LightFaceEffect hands everything to. It keeps the light face camera (an
    /// orthographic camera that follows the look-at target and renders its light face texture),
    /// the DOF focus, the night values, and the effect values and image effects the camera's
    /// PostEffectRender runs each frame. Values reach the shaders as globals; nothing is drawn here.
    /// Start may run several times (LightFaceEffect re-enters it), so it only creates what is
    /// missing.
    /// </summary>
    public class Const
    {
        /// <summary>
        /// The light face texture is a fixed 256 by 256 with a 16-bit depth buffer and ignores the
        /// screen size.
        /// </summary>
        private const int LightFaceTextureSize = 256;

        private Transform mCameraTransform;
        private Camera mMainCamera;
        private Camera mLightFaceCamera;
        private RenderTexture mLightFaceTexture;
        /// <summary>
        /// When set, this camera replaces mMainCamera as the view in LateUpdate; only the editor
        /// methods set or clear it.
        /// </summary>
        private Camera mEditorCamera;
        private PostEffectRender mPostEffectRender;
        /// <summary>
        /// The list order is the order PostEffectRender runs the effects. AddImageEffect skips
        /// duplicates, but callers writing through ImageEffects bypass that check.
        /// </summary>
        private List<EffectImage> mImageEffects = new List<EffectImage>();
        private bool mDOFEditorMode = false;
        /// <summary>
        /// These are taken in the constructor and refreshed on each Start, not on every resize.
        /// </summary>
        private int mScreenWidth;
        private int mScreenHeight;

        public Const(Transform cameraTransform)
        {
            mCameraTransform = cameraTransform;
            mMainCamera = cameraTransform.GetComponent<Camera>();
            mScreenWidth = Screen.width;
            mScreenHeight = Screen.height;
        }

        public Camera MainCamera
        {
            get { return mMainCamera; }
            set { mMainCamera = value; }
        }

        public Camera LightFaceCamera
        {
            get { return mLightFaceCamera; }
        }

        public int ScreenWidth
        {
            get { return mScreenWidth; }
        }

        public int ScreenHeight
        {
            get { return mScreenHeight; }
        }

        public PostEffectRender postEffectRender
        {
            get { return mPostEffectRender; }
            set { mPostEffectRender = value; }
        }

        public List<EffectImage> ImageEffects
        {
            get { return mImageEffects; }
        }

        public TerrainXQualityLevel TerrainXQulity { get; set; }
        public bool isInStory { get; set; }

        #region Night
        /// <summary>
        /// The defaults here are not published until their setter runs once, so shaders keep their
        /// own values until then.
        /// </summary>
        private float mNightLevel = 0f;
        private Color mNightBackGroundColor = Color.black;

        public float NightLevel
        {
            get { return mNightLevel; }
            set
            {
                mNightLevel = value;
                Shader.SetGlobalFloat("_NightLevel", mNightLevel);
            }
        }

        public Color NightBackGroundColor
        {
            get { return mNightBackGroundColor; }
            set
            {
                mNightBackGroundColor = value;
                Shader.SetGlobalColor("_NightBackGroundColor", mNightBackGroundColor);
            }
        }
        #endregion

        #region LightFace
        private bool mLightEffectEnable = true;
        private bool mAllowWaterGrab = false;
        private Color mFirstLightFaceBackColor = Color.black;
        private Color mSecondLightFaceBackColor = Color.gray;
        private int mOrthographicSize = 25;
        private int mShadowOrthographicSize = 25;

        public Transform LookAtTarget { get; set; }
        public bool AllowFirstLightfaceTarget { get; set; }
        public bool AllowSecondLightfaceTarget { get; set; }

        public bool LightEffectEnable
        {
            get { return mLightEffectEnable; }
            set
            {
                mLightEffectEnable = value;
                // Besides the global, this flag also gates the per-frame light face render in
                // LateUpdate.
                Shader.SetGlobalFloat("_LightFaceEnable", mLightEffectEnable ? 1f : 0f);
            }
        }

        public bool AllowWaterGrab
        {
            get { return mAllowWaterGrab; }
            set
            {
                mAllowWaterGrab = value;
                if (mAllowWaterGrab)
                {
                    Shader.EnableKeyword("_WATER_GRAB");
                }
                else
                {
                    Shader.DisableKeyword("_WATER_GRAB");
                }
            }
        }

        public Color FirstLightFaceBackColor
        {
            get { return mFirstLightFaceBackColor; }
            set
            {
                mFirstLightFaceBackColor = value;
                Shader.SetGlobalColor("_FirstLightFaceBackColor", mFirstLightFaceBackColor);
            }
        }

        public Color SecondLightFaceBackColor
        {
            get { return mSecondLightFaceBackColor; }
            set
            {
                mSecondLightFaceBackColor = value;
                Shader.SetGlobalColor("_SecondLightFaceBackColor", mSecondLightFaceBackColor);
            }
        }

        /// <summary>
        /// This value is both the camera's half-height and the distance LateUpdate backs the camera
        /// off its target. With 25, the camera covers 50 units vertically and sits 25 units behind
        /// the target. Before Start it is only stored; Start then applies it.
        /// </summary>
        public int OrthographicSize
        {
            get { return mOrthographicSize; }
            set
            {
                mOrthographicSize = value;
                if (mLightFaceCamera != null)
                {
                    mLightFaceCamera.orthographicSize = mOrthographicSize;
                }
            }
        }

        /// <summary>
        /// Only a shader global; it never touches the light face camera.
        /// </summary>
        public int ShadowOrthographicSize
        {
            get { return mShadowOrthographicSize; }
            set
            {
                mShadowOrthographicSize = value;
                Shader.SetGlobalFloat("_ShadowOrthographicSize", mShadowOrthographicSize);
            }
        }

        public void SetOrthographicSize(int size)
        {
            OrthographicSize = size;
        }

        public void SetShadowOrthographicSize(int size)
        {
            ShadowOrthographicSize = size;
        }
        #endregion

        #region Glow
        public bool GlowEnable { get; set; }
        public float Intensity { get; set; }
        public float Threshold { get; set; }
        public Color ThresholdColor { get; set; }
        public int BlurIterations { get; set; }
        public float SepBlurSpread { get; set; }
        #endregion

        #region Lutify
        public bool LutifyEnable { get; set; }
        /// <summary>
        /// It is used only while LutifyEnable is on and the texture is not null.
        /// </summary>
        public Texture2D mLookUpTexture;
        public float mLutifyBlend = 1f;
        #endregion

        #region Flash
        public bool FlashEnable { get; set; }
        public float mFlashIntensity = 1f;
        #endregion

        #region DOF
        public bool DOFEnable { get; set; }
        public bool DOFNeedtarget { get; set; }
        public Transform DOFTarget { get; set; }
        /// <summary>
        /// LateUpdate overwrites this each frame while DOF follows a target.
        /// </summary>
        public float DOFDistance { get; set; }
        public float DOFMaxBlurRate { get; set; }
        public Vector2 DOFNearestDis { get; set; }
        public Vector2 DOFFarthestDis { get; set; }
        /// <summary>
        /// This caps the followed distance: a target 40 units away with FarthestDistance 30 gives
        /// DOFDistance 30.
        /// </summary>
        public int FarthestDistance { get; set; }

        /// <summary>
        /// The story editor shows the blur without a focus target.
        /// </summary>
        public void EnableDOFEditorMode(bool enable)
        {
            mDOFEditorMode = enable;
        }

        private bool DOFActive
        {
            // Example: with DOFEnable and DOFNeedtarget on, no target and editor mode off, the
            // value is false, so ApplyEffectValues publishes a max blur rate of 0.
            get { return DOFEnable && (!DOFNeedtarget || DOFTarget != null || mDOFEditorMode); }
        }
        #endregion

        public void AddPostEffectRender()
        {
            // The back-reference lets OnRenderImage read these values; without it the component
            // only copies frames through.
            mPostEffectRender = mCameraTransform.gameObject.AddComponent<PostEffectRender>();
            mPostEffectRender.mConst = this;
        }

        public void AddImageEffect(EffectImage effect)
        {
            // Delegate equality compares the target and the method, so the same method of the same
            // instance is stored once.
            if (!mImageEffects.Contains(effect))
            {
                mImageEffects.Add(effect);
            }
        }

        public void RemoveImageEffect(EffectImage effect)
        {
            // Only the first match is removed; an effect not in the list is ignored.
            mImageEffects.Remove(effect);
        }

        public void Start()
        {
            mScreenWidth = Screen.width;
            mScreenHeight = Screen.height;
            if (mLightFaceCamera == null)
            {
                GameObject go = new GameObject("LightFaceCamera");
                // As a child, the camera is destroyed with the main camera's GameObject.
                go.transform.SetParent(mCameraTransform, false);
                mLightFaceCamera = go.AddComponent<Camera>();
                mLightFaceCamera.orthographic = true;
                mLightFaceCamera.clearFlags = CameraClearFlags.SolidColor;
                // Disabled so it never renders on its own; it draws only through the explicit
                // Render in LateUpdate, once per frame.
                mLightFaceCamera.enabled = false;
            }
            // This is reapplied here because OrthographicSize set before the camera existed could
            // not reach it.
            mLightFaceCamera.orthographicSize = mOrthographicSize;
            if (mLightFaceTexture == null)
            {
                mLightFaceTexture = new RenderTexture(LightFaceTextureSize, LightFaceTextureSize, 16);
                mLightFaceTexture.name = "LightFaceTexture";
            }
            mLightFaceCamera.targetTexture = mLightFaceTexture;
            // The texture is bound globally, so any shader reading it sees the latest LateUpdate
            // render.
            Shader.SetGlobalTexture("_LightFaceTex", mLightFaceTexture);
        }

        public void OnEnable()
        {
            // This does nothing until AddPostEffectRender has created the component.
            if (mPostEffectRender != null)
            {
                mPostEffectRender.enabled = true;
            }
        }

        public void OnDisable()
        {
            if (mPostEffectRender != null)
            {
                mPostEffectRender.enabled = false;
            }
        }

        public void OnDestroy()
        {
            if (mLightFaceCamera != null)
            {
                // The whole host GameObject is destroyed, not just the Camera component. The
                // fields are nulled so a later Start builds fresh ones.
                Object.Destroy(mLightFaceCamera.gameObject);
                mLightFaceCamera = null;
            }
            if (mLightFaceTexture != null)
            {
                Object.Destroy(mLightFaceTexture);
                mLightFaceTexture = null;
            }
            // With the list empty, PostEffectRender falls back to a plain copy of the frame.
            mImageEffects.Clear();
        }

        /// <summary>
        /// Per frame: the DOF focus follows its target (capped at FarthestDistance), and the light
        /// face camera is placed in front of the look-at target (the main camera itself in a story)
        /// along the view direction and renders the light face texture.
        /// </summary>
        public void LateUpdate()
        {
            Camera view = mEditorCamera != null ? mEditorCamera : mMainCamera;
            if (view == null)
            {
                return;
            }

            // A fixed DOF with no target keeps whatever DOFDistance was last set.
            if (DOFEnable && DOFNeedtarget && DOFTarget != null)
            {
                DOFDistance = Mathf.Min(Vector3.Distance(view.transform.position, DOFTarget.position), FarthestDistance);
            }

            // In a story the light face camera follows the view camera itself rather than
            // LookAtTarget.
            Transform follow = isInStory ? view.transform : LookAtTarget;
            if (mLightEffectEnable && mLightFaceCamera != null && follow != null)
            {
                // Example: with the target at the origin, a view forward of (0,0,1) and a size of
                // 25, the camera goes to (0,0,-25) with the view's rotation.
                mLightFaceCamera.transform.position = follow.position - view.transform.forward * mOrthographicSize;
                mLightFaceCamera.transform.rotation = view.transform.rotation;
                // The second colour is used only when the second target is allowed and the first
                // is not; both allowed or neither allowed gives the first colour.
                mLightFaceCamera.backgroundColor = AllowSecondLightfaceTarget && !AllowFirstLightfaceTarget ? mSecondLightFaceBackColor : mFirstLightFaceBackColor;
                mLightFaceCamera.Render();
            }
        }

        /// <summary>
        /// The effect values PostEffectRender publishes before running the image effects; an
        /// effect that is off publishes its neutral value.
        /// </summary>
        public void ApplyEffectValues()
        {
            // Only the intensity is zeroed when glow is off; the other glow values are published
            // either way.
            Shader.SetGlobalFloat("_GlowIntensity", GlowEnable ? Intensity : 0f);
            Shader.SetGlobalFloat("_GlowThreshold", Threshold);
            Shader.SetGlobalColor("_GlowThresholdColor", ThresholdColor);
            Shader.SetGlobalFloat("_GlowBlurIterations", BlurIterations);
            Shader.SetGlobalFloat("_GlowSepBlurSpread", SepBlurSpread);

            bool lut = LutifyEnable && mLookUpTexture != null;
            // The texture slot is cleared and the blend is 0 whenever the lookup is off or has no
            // texture.
            Shader.SetGlobalTexture("_LookUpTex", lut ? mLookUpTexture : null);
            Shader.SetGlobalFloat("_LutifyBlend", lut ? mLutifyBlend : 0f);

            Shader.SetGlobalFloat("_FlashIntensity", FlashEnable ? mFlashIntensity : 0f);

            // Only the blur rate is neutralised; the distance and ranges are published even while
            // DOF is inactive.
            Shader.SetGlobalFloat("_DOFMaxBlurRate", DOFActive ? DOFMaxBlurRate : 0f);
            Shader.SetGlobalFloat("_DOFDistance", DOFDistance);
            Shader.SetGlobalVector("_DOFNearestDis", DOFNearestDis);
            Shader.SetGlobalVector("_DOFFarthestDis", DOFFarthestDis);
        }

        #region Editor
        public void InitCameraLightfaceForEditor(Camera sceneCamera)
        {
            mEditorCamera = sceneCamera;
            // Start still parents the light face camera under mCameraTransform; only the view used
            // by LateUpdate becomes the scene camera.
            Start();
        }

        public void UpdateCameraLightfaceForEditor()
        {
            LateUpdate();
        }

        public void DestoryCameraLightfaceForEditor()
        {
            // OnDestroy leaves mEditorCamera alone, so it is cleared here as a separate step,
            // returning LateUpdate to the main camera.
            OnDestroy();
            mEditorCamera = null;
        }
        #endregion
    }
}
