/*
 * Builds a ragdoll on a skeleton whose bones are found by name under this object. FindParts looks
 * up the bone for each part once and caches the result. RagdollCalcColliders adds any missing
 * colliders. RagdollBuild calls it, gives each part a rigid body with its share of totalMass,
 * joins each non-root part to its parent's body with a CharacterJoint, and then hands all bodies
 * to physics through RagdollBuildSimplify. GetPart and GetHeight let other code find a part's bone
 * and the body band that part belongs to.
 */
using UnityEngine;

namespace MUEngine.Editor.MUEngine.util
{
    /// <summary>
    /// Turns a biped ("Bip001 ...") skeleton into a ragdoll at run time: colliders on its parts,
    /// then rigid bodies joined to their parent parts.
    /// </summary>
    public class RagdollBuilder : MonoBehaviour
    {
        // bone names of the parts, in the order of eRadollParts
        private static readonly string[] PartNames =
        {
            "Bip001 Pelvis", "Bip001 L Thigh", "Bip001 L Calf", "Bip001 R Thigh", "Bip001 R Calf",
            "Bip001 L UpperArm", "Bip001 R UpperArm", "Bip001 L Forearm", "Bip001 R Forearm",
            "Bip001 Spine1", "Bip001 Head", "Bip001 Prop1",
        };

        // the part each part is joined to
        private static readonly eRadollParts[] Parents =
        {
            eRadollParts.root, eRadollParts.root, eRadollParts.leftHips, eRadollParts.root, eRadollParts.rightHips,
            eRadollParts.middleSpine, eRadollParts.middleSpine, eRadollParts.leftArm, eRadollParts.rightArm,
            eRadollParts.root, eRadollParts.middleSpine, eRadollParts.rightElbow,
        };

        // share of the total mass per part
        private static readonly float[] MassShares =
        {
            0.25f, 0.1f, 0.05f, 0.1f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.15f, 0.1f, 0f,
        };

        /// <summary>
        /// Split across parts by MassShares, whose entries sum to 1. With the default of 20 the
        /// pelvis gets 0.25 * 20 = 5, each thigh 2, each calf and arm part 1, the spine 3 and the
        /// head 2.
        /// </summary>
        public float totalMass = 20f;

        /// <summary>
        /// Bone per part, indexed like PartNames; an entry is null when no bone of that name
        /// exists. FindParts fills it once and never refreshes it, so bones added or renamed later
        /// are not seen.
        /// </summary>
        private Transform[] mParts;

        public Transform GetPart(eRadollParts part)
        {
            // The lookup is lazy, so GetPart works before any build call; the part's index must be
            // within PartNames.
            FindParts();
            return mParts[(int)part];
        }

        public static ePhysicsForceHeight GetHeight(eRadollParts part)
        {
            // Knees are the bottom band, the pelvis and thighs the middle band, and every other
            // part (arms, spine, head and anything else) the top band. RigidbodyFull.Apply uses
            // these bands to scale a push per part.
            switch (part)
            {
                case eRadollParts.root:
                case eRadollParts.leftHips:
                case eRadollParts.rightHips:
                    return ePhysicsForceHeight.PHYSICS_FORCE_HEIGHT_MIDDLE;
                case eRadollParts.leftKnee:
                case eRadollParts.rightKnee:
                    return ePhysicsForceHeight.PHYSICS_FORCE_HEIGHT_BOTTOM;
                default:
                    return ePhysicsForceHeight.PHYSICS_FORCE_HEIGHT_TOP;
            }
        }

        /// <summary>Puts a collider on each part that has none (the weapon anchor takes none).</summary>
        public void RagdollCalcColliders()
        {
            FindParts();
            // Stops before armAchor, so that part and any after it never get a collider. A part
            // that already has a collider is left as it is, so repeated calls add nothing.
            for (int i = 0; i < (int)eRadollParts.armAchor; i++)
            {
                Transform part = mParts[i];
                if (part == null || part.GetComponent<Collider>() != null)
                {
                    continue;
                }
                eRadollParts kind = (eRadollParts)i;
                if (kind == eRadollParts.head)
                {
                    part.gameObject.AddComponent<SphereCollider>().radius = 0.12f;
                }
                else if (kind == eRadollParts.root || kind == eRadollParts.middleSpine)
                {
                    part.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.25f, 0.2f);
                }
                else
                {
                    CapsuleCollider cc = part.gameObject.AddComponent<CapsuleCollider>();
                    cc.radius = 0.06f;
                    cc.height = 0.4f;
                    // Direction 0 lays the capsule along the bone's local x axis.
                    cc.direction = 0;
                }
            }
        }

        /// <summary>Colliders, then a rigid body on each part joined to its parent part's body.</summary>
        public void RagdollBuild()
        {
            // This call also fills mParts through FindParts, and the loops below index that array
            // directly.
            RagdollCalcColliders();
            for (int i = 0; i < (int)eRadollParts.armAchor; i++)
            {
                Transform part = mParts[i];
                if (part == null)
                {
                    continue;
                }
                Rigidbody rb = part.GetComponent<Rigidbody>();
                if (rb == null)
                {
                    rb = part.gameObject.AddComponent<Rigidbody>();
                }
                // Mass is reassigned on every build, even for bodies that existed before.
                rb.mass = totalMass * MassShares[i];
            }
            // Starts at 1 because the root is listed as its own parent. By now each parent whose
            // bone was found has a body from the loop above. A part that already has a joint is
            // skipped, so a rebuild adds no second joint.
            for (int i = 1; i < (int)eRadollParts.armAchor; i++)
            {
                Transform part = mParts[i];
                Transform parent = mParts[(int)Parents[i]];
                if (part == null || parent == null || part.GetComponent<CharacterJoint>() != null)
                {
                    continue;
                }
                CharacterJoint joint = part.gameObject.AddComponent<CharacterJoint>();
                joint.connectedBody = parent.GetComponent<Rigidbody>();
            }
            RagdollBuildSimplify();
        }

        /// <summary>On a ragdoll already built: wakes its bodies and lets physics drive them again.</summary>
        public void RagdollBuildSimplify()
        {
            // Takes every rigid body under this object, inactive ones included, not only the part
            // bodies. Clearing isKinematic and velocity and calling WakeUp hands them to the
            // physics simulation, starting from rest.
            Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>(true);
            for (int i = 0; i < bodies.Length; i++)
            {
                bodies[i].isKinematic = false;
                bodies[i].velocity = Vector3.zero;
                bodies[i].WakeUp();
            }
        }

        private void FindParts()
        {
            // Once the array exists the search is not repeated, even if some entries are null.
            if (mParts != null)
            {
                return;
            }
            mParts = new Transform[PartNames.Length];
            for (int i = 0; i < PartNames.Length; i++)
            {
                mParts[i] = FindDeep(transform, PartNames[i]);
            }
        }

        private static Transform FindDeep(Transform parent, string name)
        {
            // Depth-first in child order: a child is checked, then its whole subtree, before the
            // next sibling, so the first match in that order wins when names repeat. The starting
            // transform itself is never compared.
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindDeep(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
