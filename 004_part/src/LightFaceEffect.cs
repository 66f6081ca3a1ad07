/*
 * Acts as the camera-side hub for scene lighting and post effects. It keeps serialized settings
 * for fog, glow, depth of field, colour grading, flash, hero reflection and wind. Some setters
 * write shader globals directly; others forward the value to a lazily built Const object that owns
 * the post-effect state. Start applies one of four quality presets, which in turn set light
 * shadows, QualitySettings, camera far clip, mirror components and bone weights. Unity callbacks
 * (OnEnable, LateUpdate, OnDisable, OnDestroy) are passed on to Const. OnPreRender renders only
 * the nearest registered mirror and shares its texture with the others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rendering;
using FastShadowReceiver;
using TerrainX;

/// <summary>
/// Meant to sit on the main camera: static SetQuality looks it up with Camera.main.GetComponent,
/// and ConstInit takes the Camera from this same GameObject.
/// </summary>
[AddComponentMenu("WELTEBEX/LightFaceEffect")]
[HelpURL("http://docs.example/doc/index.php?s=/page/5")]
[System.Reflection.Obfuscation(Exclude = true)]
public class LightFaceEffect: MonoBehaviour
{
    /// <summary>
    /// C# identifiers cannot start with a digit, so each preset carries an "l_" prefix;
    /// LoadLutifyPreset strips it to get the texture name.
    /// </summary>
    public enum LutifyPresetID {
        l_1800,
    };

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public bool IOSDontCombineHighMesh = false;
    /// <summary>
    /// The five custom ambient colours and CustomTreeNL are pushed to shader globals only once, in
    /// Start; changing them later has no effect until Start runs again.
    /// </summary>
    public Color CustomAmbientEquator = Color.white;
    public Color CustomAmbientGround = Color.white;
    public Color CustomAmbientSky = Color.white;
    public Color CustomAmbientTreeMid = Color.white;
    public Color CustomAmbientTree = Color.white;
    public float CustomTreeNL = 2.0f;
    public AreaLayoutMgr AreaMgr;
    public bool isDeleteAnimator = true;
    public WeatherManager wm;
    public TerrainBehaviour tb;
    public LieHuoTerrainBehaviour ltb;
    public Light MainLight;
    public MeshShadowReceiver FastShadow;
    public LightProjector LightProjector;
    /// <summary>
    /// Created on first read of engineFeatureMgr and given a back-reference to this component.
    /// </summary>
    private EngineFeatureMgr _engineFeatureMgr;
    public EngineFeatureMgr engineFeatureMgr
    {
        get
        {
            if (_engineFeatureMgr == null)
            {
                _engineFeatureMgr = new EngineFeatureMgr();
                _engineFeatureMgr.lfe = this;
            }
            return _engineFeatureMgr;
        }
    }

    [HideInInspector]
    [SerializeField]
    private Color nightBackGroundColor = Color.black;

    /// <summary>
    /// nightLevel is not serialized, so it starts at 0 on every load; the setter mirrors each value
    /// into Const.
    /// </summary>
    public float NightLevel
    {
        get { return nightLevel; }
        set
        {
            nightLevel = value;
            mConst.NightLevel = value;
        }
    }
    private float nightLevel = 0;

    public Color NightBackGroundColor
    {
        get
        {
            return nightBackGroundColor;
        }
        set
        {
            nightBackGroundColor = value;
            mConst.NightBackGroundColor = value;
        }
    }

    /// <summary>
    /// Static, so every LightFaceEffect instance reads and writes the same story flag.
    /// </summary>
    public static bool _isInStory = false;
    public bool IsInStory
    {
        get
        {
            return _isInStory;
        }

        // Does nothing when the value is unchanged. Otherwise it runs ltb's update once on
        // entering story mode, mirrors the flag into the weather manager's isStay and into Const,
        // and reapplies shadow settings, because projector bounds and shadow resolution depend on
        // story mode.
        set
        {
            if (_isInStory == value) return;
            _isInStory = value;
            if (_isInStory)
            {
                if(ltb!=null)
                {
                    ltb._Update();
                }
            }
            if (wm != null) wm.isStay = value;
            mConst.isInStory = value;
            ChangeShadowSetting_AntiAliasing();
        }
    }

    /// <summary>
    /// Start returns early once _mIsStart is set, so this has an effect only before the first start
    /// or after CameraLightFaceDestroyForEditror clears the flag.
    /// </summary>
    public void ForceStart()
    {
        this.Start();
    }

    [HideInInspector]
    [SerializeField]
    private Color roleDiffuseColor = Color.white;
    [HideInInspector]
    [SerializeField]
    private float roleDiffuseStr = 1.0f;
    [SerializeField]
    private Color sceneSpecColor = Color.white;
    #region Static Member
    /// <summary>
    /// Static, so a level stored by SetQuality before any instance exists is still what Start reads
    /// later.
    /// </summary>
    private static TerrainXQualityLevel mTerrainXQuality;

    /// <summary>
    /// If the main camera has no LightFaceEffect, only the static level is stored and applied later
    /// by Start. Otherwise it goes through the TerrainXQulity setter and SetCorrectQuality runs the
    /// matching preset right away.
    /// </summary>
    public static void SetQuality(TerrainXQualityLevel quality)
    {
        LightFaceEffect lfe = Camera.main.GetComponent<LightFaceEffect>();

        if (lfe == null)
        {
            mTerrainXQuality = quality;
            return;
        }

        lfe.TerrainXQulity = quality;
        lfe.SetCorrectQuality();
    }

    public static TerrainXQualityLevel GetQuality()
    {
        return mTerrainXQuality;
    }

    public Color RoleDiffuseColor
    {
        get
        {
            return roleDiffuseColor;
        }
        set
        {
            roleDiffuseColor = value;
            Shader.SetGlobalColor("_roleDiffuseColor", roleDiffuseColor);
        }
    }

    public float RoleDiffuseStr
    {
        get
        {
            return roleDiffuseStr;
        }
        set
        {
            roleDiffuseStr = value;
            Shader.SetGlobalFloat("_RoleDiffuseStr", roleDiffuseStr);
        }
    }

    public Color SceneSpecColor
    {
        get { return sceneSpecColor; }
        set
        {
            sceneSpecColor = value;
            Shader.SetGlobalColor("_SceneSpecColor", sceneSpecColor);
        }
    }

    [SerializeField]
    private bool openSceneSpec = false;

    /// <summary>
    /// When false, Start replaces SceneSpecColor with the main light's colour, or white if no light
    /// is found; when true, the serialized colour is kept.
    /// </summary>
    public bool OpenSceneSpec
    {
        get { return openSceneSpec; }
        set { openSceneSpec = value; }
    }
    #endregion



    /// <summary>
    /// Read from Const, which ConstInit fills with this GameObject's Camera component.
    /// </summary>
    public Camera MainCamera
    {
        get {
            return mConst.MainCamera;
        }
    }

    /// <summary>
    /// Copied into Const only by ConstInit; SetOrthographicSize and SetShadowOrthographicSize
    /// change Const without updating these fields.
    /// </summary>
    public int orthographicSize = 25;
    public int shadowOrthographicSize = 25;

    #region LightFace

    [SerializeField]
    bool lightEffectEnable = true;
    [SerializeField]
    bool allowWaterGrab = false;
    [SerializeField]
    bool allowFirstLightfaceTarget = false;
    [SerializeField]
    bool allowSecondLightfaceTarget = false;
    [SerializeField]
    Transform mLookAtTarget = null;
    [HideInInspector]
    [SerializeField]
    Color mFirstLightFaceBackColor = new Color(0, 0, 0, 1f);
    [HideInInspector]
    [SerializeField]
    Color mSecondLightFaceBackColor = Color.gray;

    /// <summary>
    /// Default flags read by the Wonderful and High presets; Mid and Low presets override most of
    /// them with false.
    /// </summary>
    public bool defaultLightdaceEnable = false;
    public bool defaultAllowWaterGrab = false;
    public bool defaultGlowEnable = false;
    public bool defaultDOFEnable = false;
    public bool defaultAllowFirstLightfaceTarget = false;
    public bool defaultAllowSecondLightfaecTarget = false;

    /// <summary>
    /// Lazily builds Const from this transform and then runs ConstInit. _mConst is assigned first,
    /// so the mConst reads inside ConstInit return the new object instead of recursing.
    /// </summary>
    public Const mConst
    {
        get
        {
            if (_mConst == null)
            {
                _mConst = new Const(this.gameObject.transform);
                ConstInit();
            }
            return _mConst;
        }
    }
    Const _mConst = null;

    public TerrainXQualityLevel TerrainXQulity
    {
        get
        {
            return mTerrainXQuality;
        }
        // Does nothing when the level is unchanged. Otherwise it updates the static
        // EngineFeatureMgr level, the shared static field, Const and the weather manager, in that
        // order.
        set
        {
            if (mTerrainXQuality != value)
            {
                EngineFeatureMgr.quality = value;
                mTerrainXQuality = value;
                mConst.TerrainXQulity = value;
                if (wm != null)
                {
                    wm.setQuality(value);
                }
            }
        }
    }
    public bool LightEffectEnable
    {
        get
        {
            return lightEffectEnable;
        }
        set
        {
            lightEffectEnable = value;
            mConst.LightEffectEnable = lightEffectEnable;
        }
    }
    public bool AllowWaterGrab
    {
        get
        {
            return allowWaterGrab;
        }

        // The unchanged-value early return keeps Const from being touched when nothing changes;
        // the two light-face target setters below follow the same rule.
        set
        {
            if (allowWaterGrab == value)
                return;
            else
                allowWaterGrab = value;

            mConst.AllowWaterGrab = value;
        }
    }
    public bool AllowFirstLightfaceTarget
    {
        get
        {
            return allowFirstLightfaceTarget;
        }

        set
        {
            if (allowFirstLightfaceTarget == value)
                return;
            else
                allowFirstLightfaceTarget = value;

            mConst.AllowFirstLightfaceTarget = value;
        }
    }
    public bool AllowSecondLightfaceTarget
    {
        get
        {
            return allowSecondLightfaceTarget;
        }

        set
        {
            if (allowSecondLightfaceTarget == value)
                return;
            else
                allowSecondLightfaceTarget = value;

            mConst.AllowSecondLightfaceTarget = value;
        }
    }

    public Camera LightFaceCamera
    {
        get
        {
            return mConst.LightFaceCamera;
        }
    }

    public Transform LookAtTarget
    {
        get { return mLookAtTarget; }
        // Fans the target out to Const, to ltb as its hero and to the light projector's m_target.
        // The projector's target may later be replaced by ChangeShadowSetting_AntiAliasing while
        // in story mode.
        set
        {
            mLookAtTarget = value;
            mConst.LookAtTarget = mLookAtTarget;

            if (ltb != null) ltb.hero = mLookAtTarget;

            if (LightProjector != null)
            {
                LightProjector.m_target = value;
            }
        }
    }
    public int ScreenWidth
    {
        get
        {
            return mConst.ScreenWidth;
        }
    }
    public int ScreenHeight
    {
        get
        {
            return mConst.ScreenHeight;
        }
    }

    public void SetOrthographicSize(int size)
    {
        mConst.SetOrthographicSize(size);
    }

    public void SetShadowOrthographicSize(int size)
    {
        mConst.SetShadowOrthographicSize(size);
    }

    public Color FirstLightFaceBackColor
    {
        get
        {
            return mFirstLightFaceBackColor;
        }

        set
        {
            mFirstLightFaceBackColor = value;
            mConst.FirstLightFaceBackColor = mFirstLightFaceBackColor;
        }
    }
    public Color SecondLightFaceBackColor
    {
        get
        {
            return mSecondLightFaceBackColor;
        }

        set
        {
            mSecondLightFaceBackColor = value;
            mConst.SecondLightFaceBackColor = mSecondLightFaceBackColor;
        }
    }
    [HideInInspector]
    [SerializeField]
    bool isCustomHeroReflection = false;
    [HideInInspector]
    [SerializeField]
    private Cubemap mHeroReflectionCube = null;
    public bool CustomHeroReflection
    {
        get
        {
            return isCustomHeroReflection;
        }
        // Turning the keyword on also sets _PC_HDR_ARG to 5. Start chooses 1 or 5 based on the
        // release flag instead.
        set
        {
            if (isCustomHeroReflection == value) return;
            isCustomHeroReflection = value;
            if (isCustomHeroReflection)
            {
                Shader.EnableKeyword("_HERO_CUSTOM_REFLECTION");
                Shader.SetGlobalFloat("_PC_HDR_ARG", 5.0f);
            }
            else
            {
                Shader.DisableKeyword("_HERO_CUSTOM_REFLECTION");
            }
        }
    }
    public Cubemap HeroReflectionCube
    {
        get
        {
            return mHeroReflectionCube;
        }
        set
        {
            mHeroReflectionCube = value;
            Shader.SetGlobalTexture("_HeroCustomReflection", mHeroReflectionCube);
        }
    }
    [HideInInspector]
    [SerializeField]
    private float mHeroReflectionIntensity = 1.0f;
    public float HeroReflectionIntensity
    {
        get
        {
            return mHeroReflectionIntensity;
        }
        set
        {
            mHeroReflectionIntensity = value;
            Shader.SetGlobalFloat("_HeroCustomReflectionIntensity", mHeroReflectionIntensity);
        }
    }
    [HideInInspector]
    [SerializeField]
    float lightmapDiff = 1.0f;
    public float LightmapDiff
    {
        get
        {
            return lightmapDiff;
        }
        set
        {
            lightmapDiff = value;
            Shader.SetGlobalFloat("_LightmapDiff", value);
        }
    }
    [HideInInspector]
    [SerializeField]
    private Color diffuseEnd = Color.white;
    /// <summary>
    /// These sky-colour properties only store their values and push nothing to shaders or Const;
    /// SkyColorInit writes fixed white colours regardless of them.
    /// </summary>
    public Color DifuseEnd
    {
        get
        {
            return diffuseEnd;
        }
        set
        {
            diffuseEnd = value;
        }
    }
    [HideInInspector]
    [SerializeField]
    private Color sunEnd = Color.white;
    public Color SunEnd
    {
        get
        {
            return sunEnd;
        }
        set
        {
            sunEnd = value;
        }
    }
    [HideInInspector]
    [SerializeField]
    private Color specEnd = Color.white;
    public Color SpecEnd
    {
        get
        {
            return specEnd;
        }
        set
        {
            specEnd = value;
        }
    }
    [HideInInspector]
    [SerializeField]
    private Color skyColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    public Color SkyColor
    {
        get
        {
            return skyColor;
        }
        set
        {
            skyColor = value;
        }
    }
    [HideInInspector]
    [SerializeField]
    private Color nightFog = Color.white;
    public Color NightFog
    {
        get
        {
            return nightFog;
        }
        set
        {
            nightFog = value;
        }
    }
    [HideInInspector]
    [SerializeField]
    private float skyDuration = 3.0f;
    public float SkyDuration
    {
        get
        {
            return skyDuration;
        }
        set
        {
            skyDuration = value;
        }
    }
    [HideInInspector]
    [SerializeField]
    Color fogColor = Color.white;
    [HideInInspector]
    [SerializeField]
    float fogIntensity = 1.0f;
    [HideInInspector]
    [SerializeField]
    float fogStart = 5f;
    [HideInInspector]
    [SerializeField]
    float fogEnd = 100f;
    [HideInInspector]
    [SerializeField]
    float fogYStart = 0f;
    [HideInInspector]
    [SerializeField]
    float fogFadeStart = 20f;
    [HideInInspector]
    [SerializeField]
    float fogFadeEnd = 50f;
    /// <summary>
    /// Each fog setter writes its shader global immediately; FogInit pushes all seven values
    /// together, and Update repeats that every frame while realtimeView is on.
    /// </summary>
    public Color FogColor
    {
        get
        {
            return fogColor;
        }
        set
        {
            fogColor = value;
            Shader.SetGlobalColor("_FogColor", fogColor);
        }
    }
    public float FogIntensity
    {
        get
        {
            return fogIntensity;
        }
        set
        {
            fogIntensity = value;
            Shader.SetGlobalFloat("_FogIntensity", fogIntensity);
        }
    }
    public float FogStart
    {
        get
        {
            return fogStart;
        }
        set
        {
            fogStart = value;
            Shader.SetGlobalFloat("_FogStart", fogStart);
        }
    }
    public float FogEnd
    {
        get
        {
            return fogEnd;
        }
        set
        {
            fogEnd = value;
            Shader.SetGlobalFloat("_FogEnd", fogEnd);
        }
    }
    public float FogYStart
    {
        get
        {
            return fogYStart;
        }
        set
        {
            fogYStart = value;
            Shader.SetGlobalFloat("_FogYStart", fogYStart);
        }
    }
    public float FogFadeStart
    {
        get
        {
            return fogFadeStart;
        }
        set
        {
            fogFadeStart = value;
            Shader.SetGlobalFloat("_FogFadeStart", fogFadeStart);
        }
    }
    public float FogFadeEnd
    {
        get
        {
            return fogFadeEnd;
        }
        set
        {
            fogFadeEnd = value;
            Shader.SetGlobalFloat("_FogFadeEnd", fogFadeEnd);
        }
    }


    #endregion

    #region Glow
    [HideInInspector]
    [SerializeField]
    private bool _glowEnable = true;
    [HideInInspector]
    [SerializeField]
    private float _glowIntensity = 0.5f;
    [HideInInspector]
    [SerializeField]
    private float _glowThreshold = 0.2f;
    [HideInInspector]
    [SerializeField]
    private Color _glowThresholdColor = Color.white;
    [HideInInspector]
    [SerializeField]
    private int _glowBlurIterations = 1;
    [HideInInspector]
    [SerializeField]
    private float _glowSepBlurSpread = 2.0f;

    /// <summary>
    /// Glow setters mirror into Const under different names (Intensity, Threshold, ThresholdColor,
    /// BlurIterations, SepBlurSpread), the names ConstInit also uses.
    /// </summary>
    public bool GlowEnable
    {
        get
        {
            return _glowEnable;
        }

        set
        {
            _glowEnable = value;
            mConst.GlowEnable = _glowEnable;
        }
    }
    public float GlowIntensity
    {
        get
        {
            return _glowIntensity;
        }

        set
        {
            _glowIntensity = value;
            mConst.Intensity = _glowIntensity;
        }
    }
    public float GlowThreshhold
    {
        get
        {
            return _glowThreshold;
        }
        set
        {
            _glowThreshold = value;
            mConst.Threshold = _glowThreshold;
        }
    }
    public Color GlowThreshholdColor
    {
        get
        {
            return _glowThresholdColor;
        }
        set
        {
            _glowThresholdColor = value;
            mConst.ThresholdColor = _glowThresholdColor;
        }
    }
    public int GlowBlurIterations
    {
        get
        {
            return _glowBlurIterations;
        }
        set
        {
            _glowBlurIterations = value;
            mConst.BlurIterations = _glowBlurIterations;
        }
    }
    public float GlowSepBlurSpread
    {
        get
        {
            return _glowSepBlurSpread;
        }
        set
        {
            _glowSepBlurSpread = value;
            mConst.SepBlurSpread = _glowSepBlurSpread;
        }
    }
    #endregion
    #region Lutify

    [SerializeField]
    private bool _lutifyEnable = false;
    public bool LutifyEnable
    {
        get
        {
            return _lutifyEnable;
        }
        set
        {
            _lutifyEnable = value;
            mConst.LutifyEnable = value;
        }
    }

    [SerializeField]
    private Texture2D _lutifyTexture = null;
    public Texture2D LutifyTexture
    {
        get
        {
            return _lutifyTexture;
        }
        set
        {
            _lutifyTexture = value;
            mConst.mLookUpTexture = _lutifyTexture;
        }
    }

    [SerializeField]
    private float _lutifyBlend = 1.0f;
    public float LutifyBlend
    {
        get { return _lutifyBlend; }
        set
        {
            _lutifyBlend = value;
            mConst.mLutifyBlend = value;
        }
    }

    [SerializeField]
    private Texture2D[] _lutifyTextures;
    /// <summary>
    /// For example, l_1800 becomes "1800", and the first texture in _lutifyTextures whose name
    /// equals that string becomes LutifyTexture through its setter, which also updates Const. If no
    /// name matches, the current texture stays.
    /// </summary>
    public void LoadLutifyPreset(LutifyPresetID id)
    {
        string str = id.ToString();
        //去掉前面的l_两个字符
        str = str.Substring(2, str.Length - 2);
        for (int i = 0, imax = _lutifyTextures.Length; i < imax; ++i)
        {
            if(_lutifyTextures[i].name == str)
            {
                LutifyTexture = _lutifyTextures[i];
                break;
            }
        }
    }
    #endregion
    #region Flash
    [HideInInspector]
    [SerializeField]
    private bool flash = false;

    public bool FlashEnable
    {
        get
        {
            return flash;
        }
        set
        {
            flash = value;
            mConst.FlashEnable = value;
        }
    }
    [HideInInspector]
    [SerializeField]
    float flashIntensity = 1.0f;
    public float FlashIntensity
    {
        get
        {
            return flashIntensity;
        }

        set
        {
            flashIntensity = value;
            mConst.mFlashIntensity = value;
        }
    }
    #endregion
    #region DOF
    [HideInInspector]
    [SerializeField]
    private bool mDOFEnable = true;
    [HideInInspector]
    [SerializeField]
    private bool mDOFNeedTarget = true;
    [HideInInspector]
    [SerializeField]
    private Transform mDOFTarget;
    [HideInInspector]
    [SerializeField]
    private float mDOFDistance = 10f;
    [HideInInspector]
    [SerializeField]
    private float mDOFMaxBlueRate = 1.5f;
    [HideInInspector]
    [SerializeField]
    private int mDOFFarthestDistance = 80;
    /// <summary>
    /// The getter reads Const, not the serialized field, so it reports what Const currently holds;
    /// the setter writes both. The other DOF properties below work the same way.
    /// </summary>
    public int FarthestDistance
    {
        get
        {
            return mConst.FarthestDistance;
        }
        set
        {
            mDOFFarthestDistance = value;
            mConst.FarthestDistance = value;
        }
    }
    /// <summary>
    /// Written only through the write-only InStoryEditor property.
    /// </summary>
    private bool _inStoryEditor = false;
    [HideInInspector]
    [SerializeField]
    private Vector2 mDOFNearDis = new Vector2(10f, 20f);
    [HideInInspector]
    [SerializeField]
    private Vector2 mDOFFarDis = new Vector2(20f, 50f);
    public Transform DOFTarget
    {
        get
        {
            return mConst.DOFTarget;
        }

        set
        {
            mDOFTarget = value;
            mConst.DOFTarget = value;
        }
    }
    public bool DOFNeedTarget
    {
        get
        {
            return mConst.DOFNeedtarget;
        }
        set
        {
            mDOFNeedTarget = value;
            mConst.DOFNeedtarget = value;
        }
    }
    public float DOFDistance
    {
        get
        {
            return mConst.DOFDistance;
        }
        set
        {
            mDOFDistance = value;
            mConst.DOFDistance = value;
        }
    }
    public bool DOFEnable
    {
        get
        {
            return mConst.DOFEnable;
        }
        set
        {
            mDOFEnable = value;
            mConst.DOFEnable = value;
        }
    }
    public float DOFMaxBlurRate
    {
        get
        {
            return mConst.DOFMaxBlurRate;
        }
        set
        {
            mDOFMaxBlueRate = value;
            mConst.DOFMaxBlurRate = value;
        }
    }
    public Vector2 DOFNearestDis
    {
        get
        {
            return mConst.DOFNearestDis;
        }
        set
        {
            mDOFNearDis = value;
            mConst.DOFNearestDis = value;
        }
    }
    public Vector2 DOFFarthestDis
    {
        get
        {
            return mConst.DOFFarthestDis;
        }
        set
        {
            mDOFFarDis = value;
            mConst.DOFFarthestDis = value;
        }
    }

    /// <summary>
    /// Write-only; it switches Const's DOF editor mode on or off.
    /// </summary>
    public bool InStoryEditor
    {
        set
        {
            _inStoryEditor = value;
            mConst.EnableDOFEditorMode(_inStoryEditor);
        }
    }
    #endregion
    #region Terrain
    [HideInInspector]
    [SerializeField]
    private Vector2 _windDir;
    [HideInInspector]
    [SerializeField]
    private float _windSpeed;
    public Vector2 WindDir
    {
        get
        {
            return _windDir;
        }
        set
        {
            _windDir = value;
            Shader.SetGlobalVector("_windDir", _windDir);
        }
    }
    public float WindSpeed
    {
        get
        {
            return _windSpeed;
        }
        // Start writes a fixed 1.0 to _gWindSpeed, so the stored _windSpeed reaches shaders only
        // through this setter.
        set
        {
            _windSpeed = value;
            Shader.SetGlobalFloat("_gWindSpeed", _windSpeed);
        }
    }
    #endregion

    #region Effect
    /// <summary>
    /// Each read allocates the screen-sized texture once, with no depth buffer, and registers
    /// GetScreenShotTexture as an image effect. The returned texture holds the frame only after the
    /// next pass through the effect chain, and the effect then removes itself.
    /// </summary>
    public Texture ScreenShot
    {
        get
        {
            if (_screenShot == null)
            {
                _screenShot = new RenderTexture(Screen.width, Screen.height, 0);
            }

            AddImageEffect(GetScreenShotTexture);

            return _screenShot;
        }
    }
    private RenderTexture _screenShot = null;
    #endregion


    public bool allowGrassEffectRender = false;
    public bool isLoginScene = false;
    public bool realtimeView = false;
    /// <summary>
    /// Applies camera, main-light and global shadow settings from the current quality level,
    /// login-scene flag, story flag and whether FastShadow is present. It is called from IsInStory
    /// and from every quality preset after TerrainXQulity is set, because it reads that level.
    /// </summary>
    private void ChangeShadowSetting_AntiAliasing()
    {
        // Const's camera is preferred; Camera.main is the fallback. Either way HDR and occlusion
        // culling are turned off and MSAA on.
        if (MainCamera != null)
        {
            MainCamera.allowHDR = false;
            MainCamera.allowMSAA = true;
            MainCamera.useOcclusionCulling = false;
        }
        else if (Camera.main != null)
        {
            Camera.main.allowHDR = false;
            Camera.main.allowMSAA = true;
            Camera.main.useOcclusionCulling = false;
        }

        if (!isLoginScene && MainLight != null)
        {
            MainLight.shadowStrength = 1;
            MainLight.shadowResolution = LightShadowResolution.FromQualitySettings;
            MainLight.shadowBias = 0;
            MainLight.shadowNormalBias = 0;
            MainLight.shadowNearPlane = 0.1f;
        }

        // Low and Mid drop real-time main-light shadows. Higher levels use soft shadows in the
        // login scene or when FastShadow is absent, and hard shadows otherwise.
        if (TerrainXQulity == TerrainXQualityLevel.Low ||
            TerrainXQulity == TerrainXQualityLevel.Mid)
        {
            if (MainLight != null)
            {
                MainLight.shadows = LightShadows.None;
            }
        }
        else
        {
            if (MainLight != null)
            {
                if (isLoginScene || FastShadow == null)
                {
                    MainLight.shadows = LightShadows.Soft;
                }
                else
                {
                    MainLight.shadows = LightShadows.Hard;
                }
            }
        }

        if (FastShadow != null)
        {
            // FastShadow stays active only when the level compares at or below High in the enum's
            // order.
            FastShadow.gameObject.SetActive(TerrainXQulity <= TerrainXQualityLevel.High);
            // LightProjector is used without a null check here, so it must be assigned whenever
            // FastShadow is. In story mode the projector follows the main camera with a 20-unit
            // box (extents 10) and a 10-unit far plane; otherwise it follows LookAtTarget with
            // extents 8 and a 5-unit far plane.
            if (IsInStory)
            {
                LightProjector.m_targetBounds.extents = Vector3.one * 10;
                LightProjector.m_nearClipPlane = 0;
                LightProjector.m_farClipPlane = 10;
                LightProjector.m_target = Camera.main.transform;
            }
            else
            {
                LightProjector.m_targetBounds.extents = Vector3.one * 8;
                LightProjector.m_nearClipPlane = 0;
                LightProjector.m_farClipPlane = 5;
                LightProjector.m_target = LookAtTarget;
            }
        }

		QualitySettings.shadowCascades = 0;
		QualitySettings.shadowProjection = ShadowProjection.CloseFit;
		// Login scene uses a short 8-unit shadow distance, with resolution from level: High or
		// Wonderful gives High, Mid gives Medium, anything else Low. Other scenes use 40 units
		// without FastShadow or 50 with it, and Medium resolution only for Wonderful or story
		// mode.
		if (isLoginScene)
        {
            QualitySettings.shadowDistance = 8;

            if (TerrainXQulity == TerrainXQualityLevel.High || TerrainXQulity == TerrainXQualityLevel.Wonderful)
            {
                QualitySettings.shadowResolution = ShadowResolution.High;
            }
            else if (TerrainXQulity == TerrainXQualityLevel.Mid)
            {
                QualitySettings.shadowResolution = ShadowResolution.Medium;
            }
            else
            {
                QualitySettings.shadowResolution = ShadowResolution.Low;
            }
        }
        else
        {
            if (FastShadow == null)
            {
                QualitySettings.shadowDistance = 40;
            }
            else
            {
                QualitySettings.shadowDistance = 50;
            }

            if (TerrainXQulity == TerrainXQualityLevel.Wonderful|| IsInStory)
            {
                QualitySettings.shadowResolution = ShadowResolution.Medium;
            }
            else
            {
                QualitySettings.shadowResolution = ShadowResolution.Low;
            }
        }
    }

    /// <summary>
    /// Four-bone skinning only in the login scene at High or Wonderful; every other case gets two
    /// bones. It reads the static level, so callers set TerrainXQulity first.
    /// </summary>
    private void ChangeBoneNum()
    {
        if (isLoginScene)
        {
            if (mTerrainXQuality == TerrainXQualityLevel.High||
            	mTerrainXQuality==TerrainXQualityLevel.Wonderful)
            {
				QualitySettings.blendWeights = BlendWeights.FourBones;
            }
            else
            {
                QualitySettings.blendWeights = BlendWeights.TwoBones;
            }
        }
        else
        {
            QualitySettings.blendWeights = BlendWeights.TwoBones;
        }
    }

    void Start()
    {
        // Guard so repeated calls from ForceStart or the editor hook do not apply presets twice.
        if (_mIsStart) return;

        if (TerrainXUtils.IsRelease) Shader.EnableKeyword("IS_RELEASE");
        else Shader.DisableKeyword("IS_RELEASE");

        // With custom hero reflection on, _PC_HDR_ARG is 1 in release builds and 5 otherwise, and
        // the cubemap and intensity fields are pushed because their setters may not have run.
        if (CustomHeroReflection)
        {
            if (TerrainXUtils.IsRelease)
            {
                Shader.SetGlobalFloat("_PC_HDR_ARG", 1.0f);
            }
            else {
                Shader.SetGlobalFloat("_PC_HDR_ARG", 5.0f);
            }
            Shader.EnableKeyword("_HERO_CUSTOM_REFLECTION");
            Shader.SetGlobalTexture("_HeroCustomReflection", mHeroReflectionCube);
            Shader.SetGlobalFloat("_HeroCustomReflectionIntensity", mHeroReflectionIntensity);
        }
        else
        {
            Shader.DisableKeyword("_HERO_CUSTOM_REFLECTION");
        }
        FogInit();
        SkyColorInit();
        // ConstInit runs before the presets so that the preset setters forwarding to Const see a
        // fully configured object.
        ConstInit();

        EngineFeatureMgr.quality = mTerrainXQuality;
        EngineFeatureMgr.Set();

        // While playing, Wonderful is applied through the High preset, whose TerrainXQulity
        // assignment stores High as the level. Only outside play mode does the Wonderful preset
        // run.
        if (mTerrainXQuality == TerrainXQualityLevel.Wonderful)
        {
            if (Application.isPlaying)
            {
                SetHighQuality();
            }
            else
            {
                SetWonderfulQuality();
            }
        }
        else if (mTerrainXQuality == TerrainXQualityLevel.High)
        {
            SetHighQuality();
        }
        else if(mTerrainXQuality == TerrainXQualityLevel.Mid)
        {
            SetMidQuality();
        }
        else
        {
            SetLowQuality();
        }

        Shader.SetGlobalFloat("_RainSmoothAdd", 1.0f);

        Shader.SetGlobalColor("_roleDiffuseColor", roleDiffuseColor);
        Shader.SetGlobalFloat("_RoleDiffuseStr", roleDiffuseStr);

        Shader.SetGlobalVector("_windDir", _windDir);
        Shader.SetGlobalFloat("_gSwing", 1.0f);
        // Wind speed is set to a fixed 1.0 here, not to _windSpeed, while wind direction uses the
        // serialized value.
        Shader.SetGlobalFloat("_gWindSpeed", 1.0f);

        Shader.SetGlobalColor("custom_AmbientEquator", CustomAmbientEquator);
        Shader.SetGlobalColor("custom_AmbientGround", CustomAmbientGround);
        Shader.SetGlobalColor("custom_AmbientSky", CustomAmbientSky);

        Shader.SetGlobalFloat("custom_NL_Tree", CustomTreeNL);
        Shader.SetGlobalColor("custom_AmbientTreeMid", CustomAmbientTreeMid);
        Shader.SetGlobalColor("custom_AmbientTree", CustomAmbientTree);

        if (isLoginScene)
        {
            Shader.SetGlobalFloat("_IsLoginScene", 1);
        }
        else
        {
            Shader.SetGlobalFloat("_IsLoginScene", 0);
        }
        // Falls back to a scene object named "sun" when no main light is assigned; it runs after
        // the presets, so their shadow setup used the light as it was then.
        if (MainLight == null)
        {
            GameObject sunGO = GameObject.Find("sun");
            if (sunGO != null)
            {
                MainLight = sunGO.GetComponent<Light>();
            }
        }

        // When OpenSceneSpec is false, assigning through the SceneSpecColor setter also writes the
        // global; the explicit write that follows covers both branches.
        if (OpenSceneSpec == false)
        {
            if (MainLight != null)
            {
                SceneSpecColor = MainLight.color;
            }
            else
            {
                SceneSpecColor = Color.white;
            }
        }
        else
        {
            Shader.SetGlobalColor("_SceneSpecColor", SceneSpecColor);
        }
        Shader.SetGlobalColor("_SceneSpecColor", SceneSpecColor);

        // Set before the lightmap call, so the component counts as started even if that call
        // fails.
        _mIsStart = true;
        TerrainLightMapIniter.LightMap(isTerrainlightmapped);
    }

    public bool isTerrainlightmapped=true;

    private bool _mIsStart = false;
    public bool CanCombineTree = true;

    #region Init
    /// <summary>
    /// Copies every serialized setting into Const, then ends with Const.Start. It runs from the
    /// mConst getter on first use, from Start and from every OnEnable.
    /// </summary>
    private void ConstInit()
    {
        if (ltb != null) ltb.hero = mLookAtTarget;

        mConst.TerrainXQulity = TerrainXQulity;
        mConst.NightLevel = NightLevel;
        mConst.NightBackGroundColor = NightBackGroundColor;

        mConst.MainCamera = gameObject.GetComponent<Camera>();

        mConst.LightEffectEnable = lightEffectEnable;
        mConst.AllowWaterGrab = allowWaterGrab;
        mConst.AllowFirstLightfaceTarget = allowFirstLightfaceTarget;
        mConst.AllowSecondLightfaceTarget = allowSecondLightfaceTarget;
        mConst.FirstLightFaceBackColor = mFirstLightFaceBackColor;
        mConst.SecondLightFaceBackColor = mSecondLightFaceBackColor;
        mConst.LookAtTarget = mLookAtTarget;
        mConst.OrthographicSize = orthographicSize;
        mConst.ShadowOrthographicSize = shadowOrthographicSize;

        mConst.GlowEnable = _glowEnable;
        mConst.Intensity = _glowIntensity;
        mConst.Threshold = _glowThreshold;
        mConst.ThresholdColor = _glowThresholdColor;
        mConst.BlurIterations = _glowBlurIterations;
        mConst.SepBlurSpread = _glowSepBlurSpread;

        mConst.FlashEnable = flash;
        mConst.mFlashIntensity = flashIntensity;

        //DOF
        mConst.DOFEnable = mDOFEnable;
        mConst.DOFNeedtarget = mDOFNeedTarget;
        // An existing DOF target in Const is kept; only a missing one falls back to the look-at
        // target.
        mConst.DOFTarget = mConst.DOFTarget == null ? mLookAtTarget : mConst.DOFTarget;
        mConst.DOFDistance = mDOFDistance;

        //Lutify
        mConst.LutifyEnable = _lutifyEnable;
        mConst.mLookUpTexture = _lutifyTexture;
        mConst.mLutifyBlend = _lutifyBlend;

        mConst.DOFMaxBlurRate = mDOFMaxBlueRate;
        mConst.FarthestDistance = mDOFFarthestDistance;
        mConst.DOFNearestDis = mDOFNearDis;
        mConst.DOFFarthestDis = mDOFFarDis;
        // Reuses a PostEffectRender already on this GameObject and points it at this Const;
        // otherwise Const adds its own.
        mConst.postEffectRender = GetComponent<PostEffectRender>();
        if(mConst.postEffectRender == null)
        {
            mConst.AddPostEffectRender();
        }
        else
        {
            mConst.postEffectRender.mConst = mConst;
        }

        mConst.Start();
    }
    public void FogInit()
    {
        Shader.SetGlobalColor("_FogColor", fogColor);
        Shader.SetGlobalFloat("_FogIntensity", fogIntensity);
        Shader.SetGlobalFloat("_FogStart", fogStart);
        Shader.SetGlobalFloat("_FogEnd", fogEnd);
        Shader.SetGlobalFloat("_FogYStart", fogYStart);
        Shader.SetGlobalFloat("_FogFadeStart", fogFadeStart);
        Shader.SetGlobalFloat("_FogFadeEnd", fogFadeEnd);
    }
    public void SkyColorInit()
    {
        // These three colours and the skybox tint are fixed values; the DifuseEnd, SunEnd and
        // SpecEnd fields are not used here.
        Shader.SetGlobalColor("_DiffuseEnd", Color.white);
        Shader.SetGlobalColor("_SunEnd", Color.white);
        Shader.SetGlobalColor("_SpecEnd", Color.white);
        Shader.SetGlobalFloat("_LightmapDiff", lightmapDiff);
        if (RenderSettings.skybox != null)
        {
            RenderSettings.skybox.SetColor("_Tint", new Color(0.5f, 0.5f, 0.5f, 0.5f));
        }
    }
    /// <summary>
    /// Runs ConstInit before Const's OnEnable so that the re-enabled effects use the current
    /// serialized values.
    /// </summary>
    void OnEnable()
    {
        ConstInit();
        mConst.OnEnable();
    }

    void OnDisable()
    {
        mConst.OnDisable();
    }

    void OnDestroy()
    {
        mConst.OnDestroy();
    }

    /// <summary>
    /// The fake-shadow layer is forced back into the main camera's culling mask every frame, so other code
    /// cannot hide it.
    /// </summary>
    void Update()
    {
        //防止引擎设置屏蔽主摄像机
        if ((Camera.main.cullingMask & (1 << MUEngine.RenderLayerDef.RL_FAKE_SHADOW)) == 0)
        {
            // OR-ing the bit leaves every other layer in the mask unchanged.
            Camera.main.cullingMask = Camera.main.cullingMask | (1 << MUEngine.RenderLayerDef.RL_FAKE_SHADOW);
        }
        // With realtimeView on, fog, light-face, glow and role-diffuse values are re-pushed every
        // frame, so edits made straight to the serialized fields take effect without going through
        // setters.
        if (realtimeView)
        {
            FogInit();
            mConst.LightEffectEnable = lightEffectEnable;
            mConst.AllowWaterGrab = allowWaterGrab;
            mConst.AllowFirstLightfaceTarget = allowFirstLightfaceTarget;
            mConst.AllowSecondLightfaceTarget = allowSecondLightfaceTarget;

            mConst.GlowEnable = _glowEnable;
            mConst.Intensity = _glowIntensity;
            mConst.Threshold = _glowThreshold;
            mConst.ThresholdColor = _glowThresholdColor;
            mConst.BlurIterations = _glowBlurIterations;
            mConst.SepBlurSpread = _glowSepBlurSpread;

            Shader.SetGlobalColor("_roleDiffuseColor", roleDiffuseColor);
            Shader.SetGlobalFloat("_RoleDiffuseStr", roleDiffuseStr);
        }
    }

    /// <summary>
    /// Gives editor code a way to drive Const's LateUpdate when Unity's own LateUpdate is not being
    /// called.
    /// </summary>
    public void EditorUpdate()
    {
        LateUpdate();
    }

    void LateUpdate()
    {
        mConst.LateUpdate();
    }

    public void AddImageEffect(EffectImage effect)
    {
        mConst.AddImageEffect(effect);
    }

    public void RemoveImageEffect(EffectImage effect)
    {
        mConst.RemoveImageEffect(effect);
    }

    /// <summary>
    /// Same steps as SetHighQuality except that it stores Wonderful as the level. TerrainXQulity is
    /// assigned before ChangeBoneNum and ChangeShadowSetting_AntiAliasing because both read it, and
    /// EngineFeatureMgr.Set comes last to pick up the quality that setter stored.
    /// </summary>
    private void SetWonderfulQuality()
    {
        Debug.Log("Set Wonderful Quality");
        LightEffectEnable = defaultLightdaceEnable;
        GlowEnable = defaultGlowEnable;
        DOFEnable = defaultDOFEnable;
        GRLightCamera.Quality = TerrainXQualityLevel.High;
        GRLightCamera grca = Camera.main.GetComponent<GRLightCamera>();
        if (grca != null)
        {
            grca.enabled = true;
        }

        // Far clip drops by preset: 360 for Wonderful and High, 250 for Mid, 150 for Low.
        Camera.main.farClipPlane = 360f;
        this.AllowWaterGrab = defaultAllowWaterGrab;
        TerrainXQulity = TerrainXQualityLevel.Wonderful;

        MirrorReflect[] mrs = GameObject.FindObjectsOfType<MirrorReflect>();
        foreach (var r in mrs)
        {
            r.enabled = true;
        }

        ChangeBoneNum();
        ChangeShadowSetting_AntiAliasing();
        EngineFeatureMgr.Set();
    }

    private void SetHighQuality()
    {
        Debug.Log("Set High Quality");
        LightEffectEnable = defaultLightdaceEnable;
        GlowEnable = defaultGlowEnable;
        DOFEnable = defaultDOFEnable;

        GRLightCamera.Quality = TerrainXQualityLevel.High;
        GRLightCamera grca = Camera.main.GetComponent<GRLightCamera>();
        if (grca != null)
        {
            grca.enabled = true;
        }

        Camera.main.farClipPlane = 360f;
        this.AllowWaterGrab = defaultAllowWaterGrab;
        TerrainXQulity = TerrainXQualityLevel.High;

        MirrorReflect[] mrs = GameObject.FindObjectsOfType<MirrorReflect>();
        foreach (var mr in mrs)
        {
            mr.enabled = true;
        }

        ChangeBoneNum();
        ChangeShadowSetting_AntiAliasing();
        EngineFeatureMgr.Set();
    }

    /// <summary>
    /// Mid keeps the default light-face flag but forces glow, DOF and water grab off, puts
    /// GRLightCamera at Low and disables it, and disables every MirrorReflect in the scene. In the
    /// login scene it also turns colour grading off.
    /// </summary>
    private void SetMidQuality()
    {
        Debug.Log("Set Mid Quality");
        LightEffectEnable = defaultLightdaceEnable;
        GlowEnable = false;
        DOFEnable = false;

        GRLightCamera.Quality = TerrainXQualityLevel.Low;
        GRLightCamera grca = Camera.main.GetComponent<GRLightCamera>();

        if (grca != null)
        {
            grca.enabled = false;
        }

        Camera.main.farClipPlane = 250f;
        this.AllowWaterGrab = false;
        TerrainXQulity = TerrainXQualityLevel.Mid;

        MirrorReflect[] mrs = GameObject.FindObjectsOfType<MirrorReflect>();
        foreach (var mr in mrs)
        {
            mr.enabled = false;
        }

        ChangeBoneNum();
        ChangeShadowSetting_AntiAliasing();
        EngineFeatureMgr.Set();
        if (isLoginScene)
        {
            LutifyEnable = false;
        }
    }

    /// <summary>
    /// Like Mid but with light-face effects also off and a shorter far clip.
    /// </summary>
    private void SetLowQuality()
    {
        Debug.Log("Set Low Quality");
        LightEffectEnable = false;
        GlowEnable = false;
        DOFEnable = false;

        GRLightCamera.Quality = TerrainXQualityLevel.Low;
        GRLightCamera grca = Camera.main.GetComponent<GRLightCamera>();

        if (grca != null)
        {
            grca.enabled = false;
        }

        Camera.main.farClipPlane = 150f;
        this.AllowWaterGrab = false;
        TerrainXQulity = TerrainXQualityLevel.Low;

        MirrorReflect[] mrs = GameObject.FindObjectsOfType<MirrorReflect>();
        foreach (var mr in mrs)
        {
            mr.enabled = false;
        }

        ChangeBoneNum();
        ChangeShadowSetting_AntiAliasing();
        EngineFeatureMgr.Set();
        if (isLoginScene)
        {
            LutifyEnable = false;
        }
    }

    /// <summary>
    /// The checks are separate ifs, not else-ifs. Each preset stores the same level it was chosen
    /// for, so the later checks fail and only one preset runs per call.
    /// </summary>
    public void SetCorrectQuality()
    {
        if (TerrainXQulity == TerrainXQualityLevel.Wonderful)
        {
            SetWonderfulQuality();
        }

        if (TerrainXQulity == TerrainXQualityLevel.High)
        {
            SetHighQuality();
        }

        if (TerrainXQulity == TerrainXQualityLevel.Mid)
        {
            SetMidQuality();
        }

        if (TerrainXQulity == TerrainXQualityLevel.Low)
        {
            SetLowQuality();
        }
    }
    #endregion

    #region 美术编辑器使用

    /// <summary>
    /// Uses the scene camera as look-at target and widens both orthographic sizes to 50 before
    /// Start, so ConstInit copies these values into Const.
    /// </summary>
    public void CameraLightFaceStartForEditor(Camera sceneCamera)
    {
        mLookAtTarget = sceneCamera.transform;
        orthographicSize = 50;
        shadowOrthographicSize = 50;
        Start();        //调用光脸Start, mLookAtTarget点不为空
        mConst.InitCameraLightfaceForEditor(sceneCamera);
    }

    public void CameraLightFaceUpdateForEditor()
    {
        mConst.UpdateCameraLightfaceForEditor();
    }

    /// <summary>
    /// Clears the start flag so a later CameraLightFaceStartForEditor can run Start again.
    /// </summary>
    public void CameraLightFaceDestroyForEditror()
    {
        _mIsStart = false;
        mConst.DestoryCameraLightfaceForEditor();
    }

    #endregion

    #region 获取截图
    /// <summary>
    /// The first blit passes the frame through unchanged; the second copies it into the screenshot
    /// texture. The effect then unregisters itself, so one ScreenShot read captures one frame.
    /// </summary>
    void GetScreenShotTexture(RenderTexture source, RenderTexture dest)
    {
        Graphics.Blit(source, dest);
        Graphics.Blit(source, _screenShot);

        RemoveImageEffect(GetScreenShotTexture);
    }
    #endregion

    #region 光影参考
    /// <summary>
    /// Ignores a mirror that is already listed, so each mirror appears at most once.
    /// </summary>
    public void AddReflect(MirrorReflect mr)
    {
        if (MrList == null)
        {
            MrList = new List<MirrorReflect>();
        }
        if (!MrList.Contains(mr))
        {
            MrList.Add(mr);
        }
    }
    public void DelReflect(MirrorReflect mr)
    {
        if (MrList != null && MrList.Contains(mr))
        {
            MrList.Remove(mr);
        }
    }
    List<MirrorReflect> MrList;
    /// <summary>
    /// Only in play mode: it finds the listed mirror whose RealCenter is nearest this camera. The
    /// starting distance of 10000 means a mirror that far or farther is never chosen. For example,
    /// with mirrors at distances 12 and 5 the one at 5 wins.
    /// </summary>
    void OnPreRender()
    {
        if (!UnityEngine.Application.isPlaying)
        {
            return;
        }

        if (MrList == null)
        {
            return;
        }

        int targetID = -1;
        float minDis = 10000;

        for (int i = 0; i < MrList.Count; i++)
        {
            MirrorReflect mr = MrList[i];
            // Entries for destroyed mirrors compare equal to null and are skipped rather than
            // removed.
            if (mr == null)
            {
                continue;
            }
            float dis = Vector3.Distance(transform.position, mr.RealCenter);
            if (dis < minDis)
            {
                targetID = i;
                minDis = dis;
            }
        }

        if (targetID == -1)
        {
            return;
        }

        MirrorReflect mrTarget = MrList[targetID];

        if (mrTarget == null)
        {
            return;
        }

        // Only the nearest mirror renders, by getting a null texture. If it returns a texture,
        // every other live mirror is given that texture instead of rendering its own; if it
        // returns null, the others are not updated this frame.
        Texture texR = mrTarget._Update(null);

        if (texR == null)
        {
            return;
        }

        for (int i = 0; i < MrList.Count; i++)
        {
            if (i == targetID)
            {
                continue;
            }
            MirrorReflect mr = MrList[i];
            if (mr == null)
            {
                continue;
            }

            mr._Update(texR);
        }
    }
    #endregion
}
