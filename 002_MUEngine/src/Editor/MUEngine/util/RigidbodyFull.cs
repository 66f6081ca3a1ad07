using UnityEngine;

namespace MUEngine.Editor.MUEngine.util
{
    /// <summary>
    /// The bodies of a built ragdoll taken as one: position is the root part's position, and Apply
    /// gives each part its share of a push by the band it belongs to.
    /// </summary>
    public class RigidbodyFull
    {
        public Vector3 position;
        private RagdollBuilder mBuilder;

        public RigidbodyFull(RagdollBuilder builder)
        {
            mBuilder = builder;
            Transform root = builder.GetPart(eRadollParts.root);
            position = root != null ? root.position : builder.transform.position;
        }

        /// <summary>
        /// The band named by force_height takes the whole push; each other band takes it times its
        /// force_if_top/middle/bottom share.
        /// </summary>
        public void Apply(Force f, Vector3 forceVec)
        {
            for (int i = 0; i < (int)eRadollParts.armAchor; i++)
            {
                Transform part = mBuilder.GetPart((eRadollParts)i);
                Rigidbody rb = part != null ? part.GetComponent<Rigidbody>() : null;
                if (rb == null)
                {
                    continue;
                }
                ePhysicsForceHeight band = RagdollBuilder.GetHeight((eRadollParts)i);
                float share;
                if (band == f.def.force_height)
                {
                    share = 1f;
                }
                else if (band == ePhysicsForceHeight.PHYSICS_FORCE_HEIGHT_TOP)
                {
                    share = f.def.force_if_top;
                }
                else if (band == ePhysicsForceHeight.PHYSICS_FORCE_HEIGHT_MIDDLE)
                {
                    share = f.def.force_if_middle;
                }
                else
                {
                    share = f.def.force_if_bottom;
                }
                rb.AddForce(forceVec * share, ForceMode.Impulse);
            }
        }
    }
}
