/*
 * Animates the main texture offset of the renderer's shared material: each frame the offset either
 * moves by Direction * Speed per second or follows curveX and curveY over time since enable. The
 * offset read when the material was first fetched is written back on disable and destroy. Since
 * the shared material is changed, every renderer using it moves too.
 */
using System.Reflection;
using UnityEngine;

[Obfuscation(Exclude = true)]
public class UVAnimation : MonoBehaviour
{
    private Material mat;
    private float mTime;
    public Vector2 Direction = Vector2.zero;
    private Vector2 localOffset = Vector2.zero;
    private Vector2 oldOffset;
    public float Speed;
    public bool allowCurve;
    public AnimationCurve curveX;
    public AnimationCurve curveY;

    private void SetValue()
    {
        if ((this.mat != null) && this.mat.HasProperty("_MainTex"))
        {
            this.mat.SetTextureOffset("_MainTex", this.localOffset);
        }
    }

    private void GetMat()
    {
        if (this.mat == null)
        {
            // The material is fetched only once, so oldOffset is the offset seen at first enable.
            this.mat = base.gameObject.GetComponent<Renderer>().sharedMaterial;
            if (this.mat != null)
            {
                if (this.mat.HasProperty("_MainTex"))
                {
                    this.oldOffset = this.mat.GetTextureOffset("_MainTex");
                }
                else
                {
                    this.oldOffset = Vector2.zero;
                }
                this.localOffset = this.oldOffset;
            }
        }
    }

    private void Update()
    {
        // Curves are used only when allowCurve is set and both curves exist; mTime restarts at 0
        // on each enable.
        if (this.allowCurve && ((this.curveX != null) && (this.curveY != null)))
        {
            this.mTime += Time.deltaTime;
            this.localOffset.x = this.curveX.Evaluate(this.mTime);
            this.localOffset.y = this.curveY.Evaluate(this.mTime);
        }
        else
        {
            // Example: Direction (1, 0) and Speed 0.5 move the offset by 1 in x every 2 seconds.
            this.localOffset += (Time.deltaTime * this.Direction) * this.Speed;
        }
        this.SetValue();
    }

    private void Start()
    {
        this.mTime = 0f;
        this.GetMat();
    }

    private void OnEnable()
    {
        this.mTime = 0f;
        this.GetMat();
    }

    private void OnDisable()
    {
        this.localOffset = this.oldOffset;
        this.SetValue();
    }

    private void OnDestroy()
    {
        this.localOffset = this.oldOffset;
        this.SetValue();
    }
}
