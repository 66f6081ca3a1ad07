/*
 * Represents one LOD layer of a chunk; ChangeObjectLodFunc tells subscribed ObjectLOD handlers the
 * layer's own level and the chunk's new level.
 */
using UnityEngine;

public class XLod
{
    public delegate int ObjectLODHandler(ELod selfLod, ELod value);
    public ELod mLod;

    public GameObject mLodObj;
    public ObjectLOD[] LodArr;
    public Renderer[] RendererArr;
    public event ObjectLODHandler ChangeObjectLod;
    public int ChangeObjectLodFunc(ELod value)
    {
        if (ChangeObjectLod != null)
        {
            return ChangeObjectLod(this.mLod, value);
        }

        return 0;
    }
}
