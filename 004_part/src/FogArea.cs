/*
 * Blends a LightFaceEffect's fog settings from a snapshot toward the `target` values while the
 * effect's LookAtTarget stands inside a circular or rectangular area around this object, measured
 * on the XZ plane only. Start copies the effect's current fog values into `_origin`. Each Update
 * turns the target's horizontal distance into a blend factor from 0 to 1 and writes the
 * interpolated values back to the effect; a factor of zero writes nothing that frame. OnDestroy
 * puts the snapshot back, either onto the effect or, when there is no effect, straight into global
 * shader properties.
 */
using UnityEngine;
using System;

[System.Reflection.Obfuscation(Exclude = true)]
public class FogArea : MonoBehaviour
{
    public LightFaceEffect lfe;

    void Start()
    {
        Init();
    }

    void Update()
    {
        IsInArea();
    }

    void OnDestroy()
    {
        Back();
    }

    private void IsInArea()
    {
        if(lfe == null)
        {
            return;
        }
        if(lfe.LookAtTarget == null)
        {
            return;
        }
        if(areaType == AreaType.Circle)
        {
            IsInCircle();
            return;
        }
        IsInRect();
    }

    private void IsInCircle()
    {
        Vector3 pos = lfe.LookAtTarget.position;
        // Height is dropped, so only the horizontal distance counts: a target 100 units above the
        // centre still has a distance of 0.
        float dis = Vector2.Distance(new Vector2(pos.x, pos.z), new Vector2(this.transform.position.x, this.transform.position.z));

        float sc;
        if (dis < radius)
        {
            // The factor ramps up over the outer `smoothLength` band. With radius 50 and
            // smoothLength 20, a distance of 40 gives 0.5, and any distance of 30 or less clamps
            // to 1.
            sc = (radius - dis) / smoothLength;
            sc = sc > 1.0f ? 1.0f : sc;
        }
        else
        {
            sc = 0.0f;
        }
        // Outside the area, or on its very edge, the method returns before calling Lerp, so the
        // effect keeps the last values written to it.
        if (sc < float.Epsilon)
        {
            return;
        }
        Lerp(_origin,target,sc);
    }

    private void IsInRect()
    {
        if (lfe == null)
        {
            return;
        }
        if (lfe.LookAtTarget == null)
        {
            return;
        }
        Vector3 pos = lfe.LookAtTarget.position;
        // `width` is the half-extent along X and `radius` is the half-extent along Z, which makes
        // the area 2*width by 2*radius.
        float disWidth = Mathf.Abs(pos.x - this.transform.position.x);
        float disLength = Mathf.Abs(pos.z - this.transform.position.z);
        float sc;
        if (disWidth < width && disLength < radius)
        {
            float sc1 = (width - disWidth) / smoothWidth;
            sc1 = sc1 > 1.0f ? 1.0f : sc1;
            sc1 = sc1 < 0.0f ? 0.0f : sc1;

            float sc2 = (radius - disLength) / smoothLength;
            sc2 = sc2 > 1.0f ? 1.0f : sc2;
            sc2 = sc2 < 0.0f ? 0.0f : sc2;

            // Each axis fades on its own and the product combines them. sc1 0.5 with sc2 1 gives
            // 0.5, while sc1 0.5 with sc2 0.5 gives 0.25, so corners fade faster than edges.
            sc = sc1 * sc2;
        }
        else
        {
            sc = 0.0f;
        }
        if (sc < float.Epsilon)
        {
            return;
        }
        Lerp(_origin, target, sc);
    }

    /// <summary>
    /// A c of 0 yields `_origin` and a c of 1 yields `target`, applied to every fog channel of the
    /// effect.
    /// </summary>
    private void Lerp(FogProperty a, FogProperty b, float c)
    {
        if (lfe == null)
        {
            return;
        }
        lfe.FogColor = Color.Lerp(a.fogColor, b.fogColor, c);
        lfe.FogIntensity = Mathf.Lerp(a.fogIntensity,b.fogIntensity,c);
        lfe.FogStart = Mathf.Lerp(a.fogStart,b.fogStart,c);
        lfe.FogEnd = Mathf.Lerp(a.fogEnd,b.fogEnd,c);
        lfe.FogYStart = Mathf.Lerp(a.fogYStart,b.fogYStart,c);
        lfe.FogFadeStart = Mathf.Lerp(a.fogFadeStart,b.fogFadeStart,c);
        lfe.FogFadeEnd = Mathf.Lerp(a.fogFadeEnd,b.fogFadeEnd,c);
    }

    private void Back()
    {
        // Init skips its copy when `lfe` is null, so in this branch `_origin` still holds the
        // FogProperty defaults (a white colour and zeros), and those are written to the globals.
        if (lfe == null)
        {
            Shader.SetGlobalColor("_FogColor", _origin.fogColor);
            Shader.SetGlobalFloat("_FogIntensity", _origin.fogIntensity);
            Shader.SetGlobalFloat("_FogStart", _origin.fogStart);
            Shader.SetGlobalFloat("_FogEnd", _origin.fogEnd);
            Shader.SetGlobalFloat("_FogYStart", _origin.fogYStart);
            Shader.SetGlobalFloat("_FogFadeStart", _origin.fogFadeStart);
            Shader.SetGlobalFloat("_FogFadeEnd", _origin.fogFadeEnd);
            return;
        }
        lfe.FogColor = _origin.fogColor;
        lfe.FogIntensity = _origin.fogIntensity;
        lfe.FogStart = _origin.fogStart;
        lfe.FogEnd = _origin.fogEnd;
        lfe.FogYStart = _origin.fogYStart;
        lfe.FogFadeStart = _origin.fogFadeStart;
        lfe.FogFadeEnd = _origin.fogFadeEnd;
    }

    /// <summary>
    /// This must run before the first Lerp, because `_origin` is the starting point of every blend
    /// and the value Back restores.
    /// </summary>
    private void Init()
    {
        if(lfe == null)
        {
            return;
        }
        _origin.fogColor = lfe.FogColor;
        _origin.fogEnd = lfe.FogEnd;
        _origin.fogFadeEnd = lfe.FogFadeEnd;
        _origin.fogFadeStart = lfe.FogFadeStart;
        _origin.fogIntensity = lfe.FogIntensity;
        _origin.fogStart = lfe.FogStart;
        _origin.fogYStart = lfe.FogYStart;
    }

    [Serializable]
    public class FogProperty
    {
        public Color fogColor = Color.white;
        public float fogIntensity;
        public float fogStart;
        public float fogEnd;
        public float fogYStart;
        public float fogFadeStart;
        public float fogFadeEnd;
    }
    public enum AreaType
    {
        Circle,
        Rect,
    }
    public float radius = 50.0f;
    public float width = 50.0f;
    /// <summary>
    /// This is the fade band along the radius (circle) or along Z (rect); `smoothWidth` is the
    /// matching band along X.
    /// </summary>
    public float smoothLength = 20.0f;
    public float smoothWidth = 20.0f;
    public AreaType areaType;
    /// <summary>
    /// The field is private and not serialized, so its values come only from Init at runtime.
    /// </summary>
    FogProperty _origin = new FogProperty();
    [SerializeField]
    public FogProperty target = new FogProperty();

    void OnDrawGizmosSelected()
    {
        // The outer translucent shape marks where blending begins. The inner, more opaque shape
        // marks where the factor reaches 1.
        Gizmos.color = new Color(target.fogColor.r, target.fogColor.g, target.fogColor.b,0.35f);
        if(areaType == AreaType.Circle)
        {
            Gizmos.DrawSphere(transform.position, radius);
            Gizmos.color = new Color(target.fogColor.r, target.fogColor.g, target.fogColor.b, 0.7f);
            Gizmos.DrawSphere(transform.position, radius - smoothLength);
        }
        else
        {
            // The cube is 1 unit tall and uses full extents, which are double the half-extents
            // tested in IsInRect.
            Gizmos.DrawCube(transform.position,new Vector3(width * 2.0f, 1, radius * 2.0f));
            Gizmos.color = new Color(target.fogColor.r, target.fogColor.g, target.fogColor.b, 0.7f);
            Gizmos.DrawCube(transform.position, new Vector3((width - smoothWidth) * 2.0f, 1, (radius - smoothLength) * 2.0f)); 
        }
    }
}
