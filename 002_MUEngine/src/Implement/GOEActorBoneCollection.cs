/*
 * Maps bone transforms by the Animator.StringToHash of their names, so FindBone can look a bone up
 * by name without walking the hierarchy.
 */
using UnityEngine;
using System.Collections;

namespace MUEngine.Implement
{
    class GOEActorBoneCollection
    {
        System.Collections.Hashtable mBonesLookup;

        public GOEActorBoneCollection(Transform[] bones)
        {
            mBonesLookup = new System.Collections.Hashtable();
            if (bones != null)
            {
                foreach (Transform t in bones)
                {
                    if (t != null)
                    {
                        int nameHash = Animator.StringToHash(t.name);
                        // Bones with the same name, or with names that share a hash, overwrite
                        // each other; the last one in the array wins.
                        mBonesLookup[nameHash] = t ;
                    }
                }
            }
        }

        public Transform FindBone( string bone_name )
        {
            int hashVal = Animator.StringToHash(bone_name);
            // Returns null for an unknown name.
            if (!mBonesLookup.ContainsKey(hashVal))
            {
                return null;
            }

            return mBonesLookup[hashVal] as Transform;
        }
    }
}
