/*
 * Runs a full-screen shader pass while the act is active. Each Replace* setter splits a
 * space-separated "name=value" string into its own per-type dictionary, and texture values are
 * loaded right away. Once the entity's resources are ready, OnTrigger builds a material from the
 * shader name and registers ImageEffect with the scene's LightFaceEffect. On every call
 * ImageEffect pushes all dictionary values onto the material and blits through it. OnDestroy
 * unregisters the callback and destroys the material.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true)]
    [ActTypeName(ActType.ImageEffect)]
    [DisplayName("全屏特效")]
    internal class MUActImageEffect : MUActComponent
    {
        /// <summary>
        /// Captured in OnTrigger; OnDestroy only unregisters and destroys the material when this is
        /// non-null.
        /// </summary>
        private LightFaceEffect lfe;

        private string repTextures;
        private string repColors;
        private string repFloats;
        private string repVector4s;
        private string effectShader;
        /// <summary>
        /// Created lazily in the first successful OnTrigger and reused by later triggers until
        /// OnDestroy destroys it.
        /// </summary>
        private Material effectMaterial = null;

        /// <summary>
        /// These four dictionaries are rebuilt from scratch by their setters and read on each
        /// ImageEffect call; one stays null until its setter runs, and ImageEffect then skips that
        /// type.
        /// </summary>
        private Dictionary<string, Texture2D> materialTextureParamDic;
        private Dictionary<string, UnityEngine.Color> materialColorParamDic;
        private Dictionary<string, float> materialFloatParamDic;
        private Dictionary<string, Vector4> materialVector4ParamDic;

        public MUActImageEffect()
        {
        }

        // 复制构造
        protected MUActImageEffect(MUActImageEffect src)
            : base(src)
        {
            // Assigning through the setters reparses each string and reloads textures in the copy.
            // Each setter splits its value, so strings never assigned are skipped.
            ShaderName = src.ShaderName;
            if (src.ReplaceTextures != null) ReplaceTextures = src.ReplaceTextures;
            if (src.ReplaceColors != null) ReplaceColors = src.ReplaceColors;
            if (src.ReplaceFloats != null) ReplaceFloats = src.ReplaceFloats;
            if (src.ReplaceVector4s != null) ReplaceVector4s = src.ReplaceVector4s;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActImageEffect(this);
        }

        [DisplayName("Shader名称")]
        public string ShaderName { get { return effectShader; } set { effectShader = value; } }

        /// <summary>
        /// 材质替换贴图，格式为 属性名=贴图路径 属性名=贴图路径
        /// </summary>
        [DisplayName("贴图参数")]
        public string ReplaceTextures
        {
            get
            {
                return repTextures;
            }
            set
            {
                repTextures = value;
                // Split on a null value throws, so the copy constructor checks for null first; two
                // spaces in a row give an empty token, which becomes an empty property name.
                string[] keyValuePairs = value.Split(' ');
                materialTextureParamDic = new Dictionary<string, Texture2D>();
                foreach (var keyValuePair in keyValuePairs)
                {
                    var strs = keyValuePair.Split('=');
                    if (strs.Length == 1)
                    {
                        // A bare name with no '=' maps to a null texture; a token with two or more
                        // '=' signs is dropped, and a name seen twice keeps its last value.
                        materialTextureParamDic[keyValuePair] = null;
                    }
                    else if (strs.Length == 2)
                    {
                        // Resources.Load gives null for a missing path, and the cast gives null
                        // for an asset that is not a Texture2D, so both cases set a null texture;
                        // e.g. "_MainTex=Fx/noise _Mask" yields _MainTex with the loaded texture
                        // and _Mask with null.
                        materialTextureParamDic[strs[0]] = UnityEngine.Resources.Load(strs[1]) as Texture2D;
                    }
                }
            }
        }

        /// <summary>
        /// 材质替换颜色，格式为 属性名=R,G,B,A 属性名=R,G,B,A
        /// </summary>
        [DisplayName("颜色参数")]
        public string ReplaceColors
        {
            get
            {
                return repColors;
            }
            set
            {
                repColors = value;
                string[] keyValuePairs = value.Split(' ');
                materialColorParamDic = new Dictionary<string, UnityEngine.Color>();
                foreach (var keyValuePair in keyValuePairs)
                {
                    var strs = keyValuePair.Split('=');
                    if (strs.Length == 1)
                    {
                        materialColorParamDic[keyValuePair] = UnityEngine.Color.black;
                    }
                    else if (strs.Length == 2)
                    {
                        string[] tmpStrs = strs[1].Split(',');
                        // With fewer than four components the property falls back to black, e.g.
                        // "_Tint=1,0,0" gives black while "_Tint=1,0,0,1" gives red; components
                        // past the fourth are ignored.
                        if (tmpStrs.Length < 4)
                        {
                            materialColorParamDic[strs[0]] = UnityEngine.Color.black;
                        }
                        else
                        {
                            // float.Parse throws on text that is not a number; repColors and the
                            // new, partly filled dictionary are already assigned by that point.
                            materialColorParamDic[strs[0]] = new UnityEngine.Color(float.Parse(tmpStrs[0]), float.Parse(tmpStrs[1]), float.Parse(tmpStrs[2]), float.Parse(tmpStrs[3]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 材质替换浮点数，格式为 属性名=值
        /// </summary>
        [DisplayName("浮点参数")]
        public string ReplaceFloats
        {
            get
            {
                return repFloats;
            }
            set
            {
                repFloats = value;
                string[] keyValuePairs = value.Split(' ');
                materialFloatParamDic = new Dictionary<string, float>();
                foreach (var keyValuePair in keyValuePairs)
                {
                    var strs = keyValuePair.Split('=');
                    if (strs.Length == 1)
                    {
                        // A bare name maps to -1 rather than being skipped, so ImageEffect still
                        // sets that float.
                        materialFloatParamDic[keyValuePair] = -1;
                    }
                    else if (strs.Length == 2)
                    {
                        materialFloatParamDic[strs[0]] = float.Parse(strs[1]);
                    }
                }
            }
        }

        /// <summary>
        /// 材质替换向量，格式为 属性名=1.0,2.0,3.0,4.0 属性名=1.0,2.0,3.0,4.0
        /// </summary>
        [DisplayName("向量参数")]
        public string ReplaceVector4s
        {
            get
            {
                return repVector4s;
            }
            set
            {
                repVector4s = value;
                string[] keyValuePairs = value.Split(' ');
                materialVector4ParamDic = new Dictionary<string, Vector4>();
                foreach (var keyValuePair in keyValuePairs)
                {
                    var strs = keyValuePair.Split('=');
                    if (strs.Length == 1)
                    {
                        // A bare name or fewer than four components both give Vector4.zero,
                        // following the same rules as the color parser.
                        materialVector4ParamDic[keyValuePair] = Vector4.zero;
                    }
                    else if (strs.Length == 2)
                    {
                        string[] tmpStrs = strs[1].Split(',');
                        if (tmpStrs.Length < 4)
                        {
                            materialVector4ParamDic[strs[0]] = Vector4.zero;
                        }
                        else
                        {
                            materialVector4ParamDic[strs[0]] = new Vector4(float.Parse(tmpStrs[0]), float.Parse(tmpStrs[1]), float.Parse(tmpStrs[2]), float.Parse(tmpStrs[3]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the state flags so each start begins with the component untriggered, enabled flag
        /// off, not ignored and not finished.
        /// </summary>
        public override void Start()
        {
            base.Start();
            Enable = false;
            hasTriggered = false;
            IsIgored = false;
            LifeOver = false;
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();
            // A trigger that arrives before the entity's resources are PrepareOK is dropped, and
            // lfe is not captured.
            if (Entity.ResStatus != ResStatus.PrepareOK)
            {
                return;
            }
            lfe = MURoot.Scene.LightFaceEffect;
            if (lfe != null && effectShader != null)
            {
                if (effectMaterial == null)
                {
                    // Shader.Find returns null for an unknown name; then no material is made, and
                    // no effect is added on this trigger.
                    Shader shader = Shader.Find(effectShader);
                    if (shader != null)
                    {
                        effectMaterial = new Material(shader);
                    }
                }
                if (effectMaterial != null)
                {
                    // Wraps ImageEffect in a new EffectImage each time; OnDestroy passes a second
                    // wrapper around the same method when removing it.
                    lfe.AddImageEffect(new EffectImage(ImageEffect));
                }
            }
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }

        public override void OnDestroy()
        {
            if (lfe != null)
            {
                // The material is destroyed only in this branch, so it is released only when a
                // LightFaceEffect was captured at trigger time.
                lfe.RemoveImageEffect(new EffectImage(ImageEffect));
                if (effectMaterial != null)
                {
                    UnityEngine.Object.Destroy(effectMaterial);
                    effectMaterial = null;
                }
            }
            base.OnDestroy();
        }

        /// <summary>
        /// 图形效果
        /// </summary>
        private void ImageEffect(RenderTexture source, RenderTexture destination)
        {
            // All parameters are applied again before each blit, so a dictionary replaced by a
            // setter takes effect on the next call; textures go first, then colors, floats and
            // vectors.
            if (materialTextureParamDic != null && materialTextureParamDic.Count > 0)
            {
                foreach (var e in materialTextureParamDic)
                {
                    effectMaterial.SetTexture(e.Key, e.Value);
                }
            }

            if (materialColorParamDic != null && materialColorParamDic.Count > 0)
            {
                foreach (var e in materialColorParamDic)
                {
                    effectMaterial.SetColor(e.Key, e.Value);
                }
            }

            if (materialFloatParamDic != null && materialFloatParamDic.Count > 0)
            {
                foreach (var e in materialFloatParamDic)
                {
                    effectMaterial.SetFloat(e.Key, e.Value);
                }
            }

            if (materialVector4ParamDic != null && materialVector4ParamDic.Count > 0)
            {
                foreach (var e in materialVector4ParamDic)
                {
                    effectMaterial.SetVector(e.Key, e.Value);
                }
            }
            // Renders source into destination through the configured material.
            Graphics.Blit(source, destination, effectMaterial);
        }
    }
}
