using System.Collections.Generic;
using MUEngine;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// The tutorial's highlight effects: each is an effect entity placed on a UI object, at an
    /// offset from it and drawn at the given order, until it is removed by its id.
    /// </summary>
    public class GuideMod : MUModule
    {
        public static GuideMod Instance;

        private Dictionary<int, Entity> mEffects = new Dictionary<int, Entity>();

        public GuideMod()
        {
            Instance = this;
        }

        public Entity AddEffect(GameObject go, string name, int x, int y, int order)
        {
            Vector3 offset = new Vector3(x, y, 0);
            Entity effect = MURoot.Scene.AddEffect(name, go.transform.position + offset, Quaternion.identity);
            effect.Parent = go.transform;
            // A parented entity loads at its parent's origin, so the offset is put back once loaded.
            effect.OnLoadResource = () => effect.Position = go.transform.position + offset;
            effect.SetEffectOrderInLayer(order);
            mEffects[effect.ID] = effect;
            return effect;
        }

        public void Remove(int id)
        {
            if (mEffects.Remove(id))
            {
                MURoot.Scene.DelEntity(id);
            }
        }

        public override void Dispose()
        {
            foreach (int id in mEffects.Keys)
            {
                MURoot.Scene.DelEntity(id);
            }
            mEffects.Clear();
        }
    }
}
