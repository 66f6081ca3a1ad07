/*
 * Defines a lit region that hands its colour to LightAreaObjects inside it. The region is a sphere
 * of `mRadius` or, when `mIsCube`, an XZ box sized by the transform's scale. Each frame it scans
 * every LightAreaObject in the scene and claims those not yet held by any area. The Vector3
 * overload is what a claimed object calls to check that it is still inside.
 */
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
[AddComponentMenu("GOWE/LightArea")]
public class LightArea : MonoBehaviour
{
    public Color mLightColor = Color.white;
    public float mRadius = 10.0f;
    public bool mIsCube = false;
    private Transform mSelf;


    void Start()
    {
        // IsInArea and Position read `mSelf`, so they depend on Start having run.
        mSelf = transform;
    }

    // Claims the scene's light-area objects that walk in; each one drops the area itself once it
    // has left (LightAreaObject.InvokeUpdate).
    void Update()
    {
        LightAreaObject[] objs = FindObjectsOfType<LightAreaObject>();
        for (int i = 0; i < objs.Length; i++)
        {
            IsInArea(objs[i]);
        }
    }

    // pos ---  离开光照区域的物体
    public bool IsInArea(Vector3 pos)
    {
        if (mIsCube)
        {
            float distanceX = Mathf.Abs(mSelf.position.x - pos.x);
            float distanceZ = Mathf.Abs(mSelf.position.z - pos.z);
            // The box half-extents are half the local scale, so a scale of 10 accepts positions
            // within 5 on X and on Z, whatever the height. The sphere branch uses full 3D distance
            // instead.
            if (distanceX < this.transform.localScale.x / 2.0f && distanceZ < this.transform.localScale.z / 2.0f)
            {
                return true;
            }
        }
        else
        {
            if (Vector3.Distance(mSelf.position, pos) < mRadius)
            {
                return true;
            }
        }
        return false;
    }

    // obj 是进入光照区域的物体
    public void IsInArea(LightAreaObject obj)
    {
        // The first area to claim an object keeps it until the object itself clears the claim on
        // leaving, even if areas overlap.
        if (obj.LightArea != null)
            return;

        if (mIsCube)
        {
            float distanceX = Mathf.Abs(mSelf.position.x - obj.transform.position.x);
            float distanceZ = Mathf.Abs(mSelf.position.z - obj.transform.position.z);
            if (distanceX < this.transform.localScale.x / 2.0f && distanceZ < this.transform.localScale.z / 2.0f)
            {
                obj.LightArea = this;
            }
        }
        else
        {
            if (Vector3.Distance(mSelf.position, obj.transform.position) < mRadius)
            {
                obj.LightArea = this;
            }
        }
    }

    public Vector3 Position
    {
        get
        {
            return mSelf.position;
        }
    }

    void OnDrawGizmosSelected()
    {
        // This sets the alpha on the field itself, so the stored colour that objects receive also
        // ends up with alpha 0.5.
        mLightColor.a = 0.5f;
        Gizmos.color = mLightColor;
        if (!mIsCube)
        {
            Gizmos.DrawSphere(transform.position, mRadius);
        }
        else
        {
            Gizmos.DrawCube(transform.position, transform.localScale);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Syrinor.png");
    }
}
