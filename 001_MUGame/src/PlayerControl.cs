/*
 * Each frame, input is read first and then any walk started by a click moves forward. A walk is a
 * countdown of travel time along a fixed direction, not a check of distance to the point.
 * Animation clip names are built from the object's name, which is read once in Start.
 */
using UnityEngine;

/// <summary>
/// Arrow keys move the object relative to the main camera. A left-click on the walk surface walks
/// it to the clicked point.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public float mSpeed = 5.0f;

    private enum EAnimationType
    {
        Idle = 0,
        Run = 1,
    }

    /// <summary>
    /// Seconds left in the current click walk. Zero or less means no walk is in progress.
    /// </summary>
    private float mMoveTime = 0f;
    private Vector3 mMoveDir = Vector3.zero;
    private EAnimationType mAnimaType = EAnimationType.Idle;
    private string mName;
    private Animation mAnimation;

    // Use this for initialization
    void Start()
    {
        mName = gameObject.name;
        mAnimation = gameObject.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        InputUpdate();
        MoveUpdate();
    }

    void InputUpdate()
    {
        // Each held key is applied on its own, so Up+Right moves diagonally and Up+Down cancel
        // out.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            KeyWalk(KeyCode.UpArrow);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            KeyWalk(KeyCode.DownArrow);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            KeyWalk(KeyCode.LeftArrow);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            KeyWalk(KeyCode.RightArrow);
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The ray only reaches 1024 units and hits the walk-surface layer only.
            if (Physics.Raycast(ray, out hit, 1024, 1 << MUEngine.RenderLayerDef.RL_WALK_SURFACE))
            {
                float distance = Vector3.Distance(hit.point, transform.position);
                // Example: a point 10 units away at speed 5 gives 2 seconds of walking. Because
                // the direction is normalized, the distance covered is speed × time.
                mMoveTime = distance / mSpeed;
                mMoveDir = hit.point - transform.position;
                mMoveDir.Normalize();
                // Turns toward the hit point, including any height difference.
                transform.LookAt(hit.point);
                mAnimation.CrossFade(GetAnimationName(EAnimationType.Run), 0.3f);
                mAnimaType = EAnimationType.Run;
            }
        }
    }

    void KeyWalk(KeyCode code)
    {
        //上
        if (code == KeyCode.UpArrow)
        {
            Vector3 dir = Camera.main.transform.forward;
            // Flattening and renormalizing the camera forward keeps camera tilt from slowing the
            // walk or lifting the object. A 45° pitch leaves a horizontal part of only about 0.707
            // before renormalizing.
            dir.y = 0f;
            dir.Normalize();
            transform.position += mSpeed * dir * Time.deltaTime;
        }

        //下
        if (code == KeyCode.DownArrow)
        {
            Vector3 dir = Camera.main.transform.forward;
            dir.y = 0f;
            dir.Normalize();
            transform.position -= mSpeed * dir * Time.deltaTime;
        }

        //左
        if (code == KeyCode.LeftArrow)
        {
            // The camera's right vector is used without flattening.
            transform.position -= mSpeed * Camera.main.transform.right * Time.deltaTime;
        }

        //右
        if (code == KeyCode.RightArrow)
        {
            transform.position += mSpeed * Camera.main.transform.right * Time.deltaTime;
        }
    }

    void MoveUpdate()
    {
        if (mMoveTime <= 0f)
        {
            // The idle clip plays once when walk time runs out, tracked by mAnimaType. Arrow-key
            // movement never changes the animation.
            if (mAnimaType != EAnimationType.Idle)
            {
                mAnimation.CrossFade(GetAnimationName(EAnimationType.Idle), 0.3f);
                mAnimaType = EAnimationType.Idle;
            }
        }
        else
        {
            mMoveTime -= Time.deltaTime;
            // Moves a full frame step whenever any time remains.
            transform.position += mMoveDir * mSpeed * Time.deltaTime;
        }
    }

    string GetAnimationName(EAnimationType type)
    {
        if (type == EAnimationType.Idle)
        {
            return mName + "_stand";
        }
        else if (type == EAnimationType.Run)
        {
            return mName + "_run";
        }
        // Reached for any other enum value.
        return string.Empty;
    }
}
