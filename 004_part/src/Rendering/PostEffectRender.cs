using System.Collections.Generic;
using UnityEngine;

namespace Rendering
{
    /// <summary>
    /// The camera's effect chain. Before each frame is handed on it publishes the effect values of
    /// mConst (DOF, glow, colour lookup, flash) as shader globals, then runs the registered image
    /// effects in order, each writing into the next one's source; with none the frame is copied
    /// through.
    /// </summary>
    public class PostEffectRender : MonoBehaviour
    {
        public Const mConst;

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (mConst == null)
            {
                Graphics.Blit(source, destination);
                return;
            }

            mConst.ApplyEffectValues();

            // A copy, because an effect may remove itself (a one-shot capture) while it runs.
            List<EffectImage> effects = new List<EffectImage>(mConst.ImageEffects);
            if (effects.Count == 0)
            {
                Graphics.Blit(source, destination);
                return;
            }

            RenderTexture current = source;
            for (int i = 0; i < effects.Count; i++)
            {
                bool last = i == effects.Count - 1;
                RenderTexture target = last ? destination : RenderTexture.GetTemporary(source.width, source.height, 0);
                effects[i](current, target);
                if (current != source)
                {
                    RenderTexture.ReleaseTemporary(current);
                }
                current = target;
            }
        }
    }
}
