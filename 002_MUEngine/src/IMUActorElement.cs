/*
 * Actor element contract: write-only part slot and parent, renderer collection into a caller list
 * per LOD, and Load.
 */
using Debug = UnityEngine.Debug;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine
{
    public interface IMUActorElement
    {
        EPlayerElement PartType { set; }
        GameObject ParentObj { set; }
        void GetRenders(List<Renderer> renders , GOEActorElemLodLevel lod_level);
        void Load();
    }
}
