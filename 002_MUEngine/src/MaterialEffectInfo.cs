using System.Collections.Generic;
using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// A shader swap: the shader to put on an entity's renderers and the values to set on it.
    /// </summary>
    public class MaterialEffectInfo
    {
        public string name;
        public string shaderName;
        public bool bTransparent;
        public EShaderPriority Priority;
        public Dictionary<string, float> materialFloatParamDic;
        public Dictionary<string, Color> materialColorParamDic;
        public Dictionary<string, Texture2D> materialTextureParamDic;
    }
}
