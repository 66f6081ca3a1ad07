/*
 * Orbit camera around a target object, kept on a sphere described by a compass angle, a pitch and
 * a distance, all in degrees or units. Each frame it places the camera from the current values and
 * looks at a point raised above the target. It then reads zoom and rotation input, which moves the
 * m*Target* values and eases the current values toward them. Because placement runs before the
 * input step, input shows on screen one frame later. Input handling also stops whenever target is
 * null.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    /// <summary>
    /// Caps the per-frame step at 1/33 s. With SmoothTime 4 the easing factor dt*SmoothTime is then
    /// at most about 0.12, so one long frame cannot push a value past its target.
    /// </summary>
    private const float fMaxDT = 1.0f / 33.0f;

    public GameObject target = null;

    public float mDegree = 0;                        /// 观察角度(罗盘)
    public float mTargetDegree = 0;                  /// 目标观察角度

    public float mDistance = 7.0f;                    /// 视角距离
    public float mTargetDistance = 7.0f;              /// 目标视角距离

    public float mPitch = -45;                       /// 观察高度
    public float mTargetPitch = -45;                 /// 目标观察高度

    public bool RotateMoreFree = true;
    public float MAXDISTANCE = 22;
    public float MINDISTANCE = 1;
    public float FOCUSHEIGHT = 2;
    public float MINHEIGHT = 1;

    public float SmoothTime = 4;

    /// <summary>
    /// Written at the start of Update and read by UpdateZoom and UpdateRot in the same frame.
    /// </summary>
    public float dt;

    private Vector3 mousePosRot = Vector3.zero;


    public float zoomSpeed = 1f;
    public float rotateSpeed = 0.2f;
    public float rotateSpeedX = 200f;
    public float rotateSpeedY = 100f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (target == null) return;

        dt = Time.deltaTime;
        if (dt > fMaxDT)
        {
            dt = fMaxDT;
        }

        DrawLine();

        // Spherical to Cartesian offset. With pitch -45, distance 7 and degree 0: fH = 7·sin(-45°)
        // ≈ -4.95, fHeight ≈ 4.95, fHorizon = 0, fZ ≈ -4.95. The camera therefore sits 4.95 above
        // and 4.95 behind the focus point along -z.
        double fPitch = mPitch * 2.0f * System.Math.PI / 360.0;
        double fH = mDistance * System.Math.Sin(fPitch);
        double fHeight = mDistance * System.Math.Cos(fPitch);

        double fDegree = mDegree * 2.0f * System.Math.PI / 360.0;
        double fHorizon = fH * System.Math.Sin(fDegree);
        double fZ = fH * System.Math.Cos(fDegree);


        // 获取实际的目标位置
        var targetPos = GetTrueTarPos();
        Vector3 CamPos = targetPos + new Vector3((float)fHorizon, (float)fHeight, (float)fZ);

        GetComponent<Camera>().transform.position = CamPos;
        // Aims at the raised focus point with world up, so the view never rolls.
        GetComponent<Camera>().transform.LookAt(targetPos, Vector3.up);

        UpdateZoom();
        UpdateRot();
    }

    /// <summary>
    /// 获取实际的目标位置
    /// </summary>
    Vector3 GetTrueTarPos()
    {
        Vector3 retPos = target.transform.position;
        
        // Lifts the focus FOCUSHEIGHT units above the target's pivot, 2 by default.
        retPos += new Vector3(0, FOCUSHEIGHT, 0);


        return retPos;
    }

    // 处理鼠标滚轮 镜头拉进或者拉远      ///////////////////////////////////////	
    void UpdateZoom()
    {
        // Only the sign matters below. Each frame with any nonzero value moves mTargetDistance by
        // exactly zoomSpeed, whatever the wheel magnitude.
        var scrollWheelVal = Input.GetAxis("Mouse ScrollWheel");

        // With three touches, the value finally used is the vertical delta of the first touch, so
        // dragging it upward zooms in.
        if (Input.touchCount == 3)
        {
            Touch backTouch = Input.GetTouch(0);
            Touch frontTouch = Input.GetTouch(1);

            Vector2 backTouchDeltaPos = backTouch.deltaPosition;
            Vector2 frontTouchDeltaPos = frontTouch.deltaPosition;

            float f2fDot = Vector2.Dot(backTouchDeltaPos, frontTouchDeltaPos);

            if (f2fDot < 0)
            {
                scrollWheelVal = backTouchDeltaPos.magnitude;       
            }
            scrollWheelVal = backTouchDeltaPos.y;
        }

        if (scrollWheelVal < 0)
        {
            // 放远
            mTargetDistance += zoomSpeed;
        }
        else if (scrollWheelVal > 0)
        {
            // 拉近
            mTargetDistance -= zoomSpeed;
        }

        // Target distance stays within MINDISTANCE..MAXDISTANCE, 1..22 by default.
        mTargetDistance = Mathf.Clamp(mTargetDistance, MINDISTANCE, MAXDISTANCE);

        // 平滑視角
        float subtract = mDistance - mTargetDistance;
        // Closes dt*SmoothTime of the remaining gap each frame. For example, at dt 1/33 with
        // SmoothTime 4, going from 7 toward 8 moves to about 7.12 in one frame.
        mDistance -= subtract * dt * SmoothTime;

        mDistance = Mathf.Clamp(mDistance, MINDISTANCE, MAXDISTANCE);
    }

    /// <summary>
    /// 右键 旋转视角
    /// </summary>
    void UpdateRot()
    {
        // In this mode input changes only the target angles, and the current angles then ease
        // toward them. In the other branch, the current angles change directly from the mouse
        // offset.
        if (RotateMoreFree)
        {
            float mouseX = 0;
            float mouseY = 0;

            // 右键时
            if (Input.GetMouseButton(1))
            {
                mouseX = Input.GetAxis("Mouse X");
                mouseY = Input.GetAxis("Mouse Y");
            }

            // Two touches moving the same way (positive dot product) act as a rotation drag.
            // Touches moving in opposite directions are ignored here.
            if (Input.touchCount == 2)
            {
                Touch backTouch = Input.GetTouch(0);
                Touch frontTouch = Input.GetTouch(1);

                Vector2 backTouchDeltaPos = backTouch.deltaPosition;
                Vector2 frontTouchDeltaPos = frontTouch.deltaPosition;

                float f2fDot = Vector2.Dot(backTouchDeltaPos, frontTouchDeltaPos);

                if (f2fDot > 0)
                {
                    //视角轉動
                    mouseX = backTouchDeltaPos.x;
                    mouseY = backTouchDeltaPos.y;
                }
            }

            if (mouseX != 0 || mouseY != 0)
            {
                // Example: Mouse X 0.1 with rotateSpeedX 200 and dt 1/33 adds about 0.6 degrees to
                // the target compass angle.
                float disX = rotateSpeedX * mouseX;
                disX *= dt;                         
                this.mTargetDegree += disX;

                float disY = rotateSpeedY * mouseY;
                disY *= dt;                         
                this.mTargetPitch -= disY;
                // Pitch is kept within -150..-1 degrees for both the target and the eased value.
                this.mTargetPitch = Mathf.Clamp(mTargetPitch, -150, -1);
            }

            // 平滑視角
            var substract = mDegree - mTargetDegree;
            mDegree -= substract * dt * SmoothTime;

            var substract2 = mPitch - mTargetPitch;
            mPitch -= substract2 * dt * SmoothTime;

            mPitch = Mathf.Clamp(mPitch, -150, -1);
        }
        else
        {
            if (Input.GetMouseButtonDown(1))
            {
                mousePosRot = Input.mousePosition;    //鼠標按下 記錄鼠標位置
            }

            // The offset is measured from the press position, not from the last frame. Holding the
            // mouse still away from that point keeps rotating at a rate proportional to the
            // distance.
            if (Input.GetMouseButton(1) && Input.mousePosition != mousePosRot)
            {
                Vector3 Disvector3 = Input.mousePosition - mousePosRot;

                //方位角
                var disX = rotateSpeed * Disvector3.x;
                disX *= dt;                             // 应用帧速率
                this.mDegree = this.mDegree + disX;

                //俯仰角
                var disY = rotateSpeed * Disvector3.y;
                disY *= dt;                             // 应用帧速率
                this.mPitch = this.mPitch - disY;
                this.mPitch = Mathf.Clamp(mPitch, -150, -1);
            }
        }
    }

    /// <summary>
    /// Scene-view debug line from the camera to the focus point. It is drawn before this frame's
    /// placement, so it starts at last frame's camera position.
    /// </summary>
    void DrawLine()
    {
        Vector3 vPos1 = GetComponent<Camera>().transform.position;
        Debug.DrawLine(vPos1, GetTrueTarPos(), Color.red);
    }
}
