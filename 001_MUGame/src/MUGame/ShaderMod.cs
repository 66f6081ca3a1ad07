using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// The scene blend behind full-screen panels: StartBlendShader turns the scene shaders' blend
    /// on (keyword SCENE_BLEND) and fades the global _SceneBlend up to 1 over BlendTime seconds;
    /// StopBlendShader fades it back to 0 and then turns the keyword off.
    /// </summary>
    public class ShaderMod : MUModule
    {
        public const string BlendKeyword = "SCENE_BLEND";
        public const string BlendProperty = "_SceneBlend";
        public const float BlendTime = 0.3f;

        public static ShaderMod Instance;

        private float mBlend = 0f;
        private float mTarget = 0f;

        public ShaderMod()
        {
            Instance = this;
        }

        public void StartBlendShader()
        {
            mTarget = 1f;
            Shader.EnableKeyword(BlendKeyword);
        }

        public void StopBlendShader()
        {
            mTarget = 0f;
        }

        public override void Update()
        {
            if (mBlend == mTarget)
            {
                return;
            }
            mBlend = Mathf.MoveTowards(mBlend, mTarget, Time.unscaledDeltaTime / BlendTime);
            Shader.SetGlobalFloat(BlendProperty, mBlend);
            if (mBlend == 0f)
            {
                Shader.DisableKeyword(BlendKeyword);
            }
        }
    }
}
