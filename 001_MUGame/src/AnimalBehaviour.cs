/*
 * Drives a wandering animal as a per-frame state machine: Update first checks whether the camera
 * target or a test object has come within alertArea, then runs the handler for curState. Moving
 * behaviours are entered through a Start* method that builds a route with GetMovePath and loads
 * its first segment with MoveNextPath before calling ChangeState, which sets curState and plays
 * the matching clip. When a stand, idle, birth clip or move ends, RandomNextAction picks the next
 * behaviour from canRandEvent. A finished scare leads to standing, an escape back to firstPos, or,
 * after dieActionCount scares, Death and later Revive at firstPos.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MUEngine;


public class AnimalBehaviour : MonoBehaviour
{
    /// <summary>
    /// Behaviour states; ChangeState picks the clip and wrap mode for each, Update picks the
    /// per-frame handler, and only Stand, Idle, Move and MoveRand can be chosen at random.
    /// </summary>
    enum ActionState
    {
        None = 0, //无状态
        Stand = 1, //站立
        Idle = 2,//待机动作
        Move = 3,//路径移动
        MoveRand = 4,//随机移动
        Stress = 5,//受惊--对象只是方向
        StressByTime = 6,//受惊--时间
        Brith = 7,//刷新
        Death = 8,//死亡
        Escape = 9,//逃跑
    }



    /// <summary>
    /// Patrol waypoints, visited in order and wrapping from the last back to index 0 through
    /// GetNextPathPoint; patrol is offered only when there are at least two.
    /// </summary>
    public List<Vector3> pathList = new List<Vector3>();
    public string brithActionName = string.Empty;//出生播放动作
    public string idleActionName = string.Empty;//待机播放动作
    public string stressActionName = "walk";//惊吓动作名称
    public string moveActionName = "walk";//移动动作名称
    public string standActionName = "stand";//站立动作名称
    /// <summary>
    /// Copied into moveNormalSpeed at Start and again when an escape ends.
    /// </summary>
    public float moveSpeed = 2;//移动速度
    /// <summary>
    /// Zero switches scares to the timed, stand-still variant (StressByTime); otherwise it is the
    /// scare run speed and, with stressActionTime, sets the run length: 3 * 4 = 12 units by
    /// default.
    /// </summary>
    public float stressSpeed = 4;//惊吓速度
    public float escapeSpeed = 4;//逃跑速度
    public float standMinTime = 2;//最小站立时间
    public float standMaxTime = 10;//最大站立时间
    /// <summary>
    /// Length of a timed scare, and the time factor of the scare run length.
    /// </summary>
    public float stressActionTime = 3;//惊吓时间[对象只有自己时候起作用]
    public float alertArea = 3;//警戒范围
    /// <summary>
    /// Half-width in degrees of the random yaw added to the flee direction, so 90 gives a spread of
    /// -90 to +90.
    /// </summary>
    public float alertAngle = 90;//警戒扰动角度
    public float reviveTime = 10;//刷新时间
    /// <summary>
    /// Zero or less disables death; otherwise the scare that brings the count to this value (the
    /// fifth by default) calls Death.
    /// </summary>
    public int dieActionCount = 5;//死亡上限惊吓次数
    public float randomMoveRange = 10;//随机跑动范围
    /// <summary>
    /// After a running scare, ending at least this far from firstPos starts an escape back there;
    /// zero or less disables this.
    /// </summary>
    public float backBrithRange = 22;//刷新返回距离

    /// <summary>
    /// When set, CheckStress uses this object instead of target, and clears it after the first
    /// scare it causes.
    /// </summary>
    public GameObject testHitObj = null;//测试碰撞对象


    /// <summary>
    /// -1 means no waypoint reached yet; otherwise the index of the last waypoint reached.
    /// </summary>
    int curPathPoint = -1;//目前路径点
    Vector3 moveStartPos = Vector3.zero;//移动起点
    Vector3 moveEndPos = Vector3.zero;//移动终点
    /// <summary>
    /// Divisor of the interpolation fraction t; MoveNextPath sets it for each segment.
    /// </summary>
    float moveDist = 1;//移动距离-计算得出
    Vector3 stressDir = Vector3.zero;//惊吓方向
    /// <summary>
    /// Behaviours RandomNextAction can choose from; Stand is always added, so the list is never
    /// empty.
    /// </summary>
    List<ActionState> canRandEvent = new List<ActionState>();//可随机事件列表

    ActionState curState = ActionState.None;//当前状态
    Animation animation;//动画表现
    float moveTime = 0;//当前移动时间--插值用
    float restWaitTime = 0;//休息等待时间
    /// <summary>
    /// True while a scare runs; it keeps CheckStress from starting another until the scare ends.
    /// </summary>
    bool stressing = false;//是否正在惊吓中--
    int stressActionCount = 0;//惊吓次数

    Vector3 diePos = new Vector3(500, -100, 500);//死亡位置
    float dieTime = 0;//死亡等待时间
    Vector3 firstPos = Vector3.zero;//记录开始位置

    /// <summary>
    /// Speed used by UpdateMove: escapeSpeed during an escape, moveSpeed otherwise.
    /// </summary>
    float moveNormalSpeed = 2;

    /// <summary>
    /// Remaining route points; after MoveNextPath its first element is the end of the current
    /// segment and the start of the next.
    /// </summary>
    List<Vector3> movePath = new List<Vector3>();//移动路径
    // Use this for initialization
    void Start()
    {

        curPathPoint = -1;
        curState = ActionState.None;
        stressActionCount = 0;
        stressing = false;
        // If the camera target cannot be read, target stays null and only testHitObj can cause a
        // scare.
        try
        {
            target = MURoot.MUCamera.LookAtTarget;
        }
        catch
        {
            target = null;
        }
        // firstPos anchors random moves, escapes and revival.
        firstPos = transform.position;
        animation = GetComponent<Animation>();
        moveNormalSpeed = moveSpeed;

        // Example: three waypoints, randomMoveRange 10 and no idle clip give {Stand, Move,
        // MoveRand}, each picked with chance 1/3.
        canRandEvent.Add(ActionState.Stand);

        if (pathList.Count > 1)
        {
            canRandEvent.Add(ActionState.Move);
        }
        if (randomMoveRange > 0)
        {
            canRandEvent.Add(ActionState.MoveRand);
        }
        if (!String.IsNullOrEmpty(idleActionName))
        {
            canRandEvent.Add(ActionState.Idle);
        }
        RandomNextAction();
    }

    // Update is called once per frame
    void Update()
    {
        var deltaTime = Time.deltaTime;

        // CheckStress runs before the state handler, so a new scare replaces the state and is
        // updated in the same frame.
        if (!stressing)
        {
            CheckStress();
        }


        //分状态更新
        switch (curState)
        {
            case ActionState.Stand:
                UpdateStand(deltaTime);
                break;
            case ActionState.Idle:
                UpdateIdle(deltaTime);
                break;
            case ActionState.Move:
                UpdateMove(deltaTime);
                break;
            case ActionState.MoveRand:
                UpdateMove(deltaTime);
                break;
            case ActionState.Stress:
                UpdateStress(deltaTime);
                break;
            case ActionState.StressByTime:
                UpdateStressByTime(deltaTime);
                break;
            case ActionState.Brith:
                UpdateBrith(deltaTime);
                break;
            case ActionState.Death:
                UpdateDeath(deltaTime);
                break;
            // Move, MoveRand and Escape share UpdateMove; they differ only in setup and in what
            // EndMove does.
            case ActionState.Escape:
                UpdateMove(deltaTime);
                break;
            default:
                break;
        }



    }


    /// <summary>
    /// Without an Animation component the state never changes. Re-entering the current state is
    /// ignored, so the clip is not restarted; callers set their timers and segments before calling
    /// this.
    /// </summary>
    void ChangeState(ActionState state)
    {
        if (animation == null)
        {
            return;
        }
        if (curState == state)
        {
            return;
        }

        curState = state;


        switch (state)
        {
            case ActionState.Stand:
                animation.wrapMode = WrapMode.Loop;
                animation.Play(standActionName);
                break;
            case ActionState.Idle:
                animation.wrapMode = WrapMode.Once;
                animation.Play(idleActionName);
                break;
            case ActionState.Move:
            case ActionState.MoveRand:
                animation.wrapMode = WrapMode.Loop;
                animation.Play(moveActionName);
                break;
            case ActionState.Stress:
                {

                    animation.wrapMode = WrapMode.Loop;
                    animation.Play(stressActionName);
                    break;
                }
            case ActionState.StressByTime:
                {
                    animation.wrapMode = WrapMode.Once;
                    animation.Play(stressActionName);
                    break;
                }
            case ActionState.Brith:
                {
                    animation.wrapMode = WrapMode.Once;
                    animation.Play(brithActionName);
                    break;
                }
            // Death plays the stand clip while the animal is parked at diePos.
            case ActionState.Death:
                animation.wrapMode = WrapMode.Loop;
                animation.Play(standActionName);
                break;
            case ActionState.Escape:
                {
                    // Escape runs the move clip at double speed and moves at escapeSpeed; EndMove
                    // puts both back.
                    animation[moveActionName].speed = 2;
                    moveNormalSpeed = escapeSpeed;
                    animation.wrapMode = WrapMode.Loop;
                    animation.Play(moveActionName);
                    break;
                }
            default:
                break;
        }
    }




    void UpdateStand(float delta)
    {
        // Counts down the random wait set by StartStand.
        restWaitTime -= delta;
        if (restWaitTime <= 0)
        {
            RandomNextAction();
        }
    }

    void UpdateIdle(float delta)
    {

        if (animation == null)
        {
            return;
        }

        // The idle clip plays once; when it stops, the next behaviour is picked.
        if (!animation.IsPlaying(idleActionName))
        {
            RandomNextAction();
        }
    }

    void UpdateBrith(float delta)
    {

        if (animation == null)
        {
            return;
        }

        // The birth clip plays once after Revive, then normal behaviour resumes.
        if (!animation.IsPlaying(brithActionName))
        {
            RandomNextAction();
        }

    }


    /// <summary>
    /// Draws the patrol route in the editor as a closed loop, including the wrap from the last
    /// waypoint back to the first that GetNextPathPoint uses.
    /// </summary>
    void OnDrawGizmos()
    {


        if (pathList.Count <= 1)
        {
            return;
        }

        for (int i = 0; i < pathList.Count - 1; i++)
        {
            Gizmos.DrawLine(pathList[i], pathList[i + 1]);
        }

        Gizmos.DrawLine(pathList[pathList.Count - 1], pathList[0]);


    }
    void UpdateMove(float delta)
    {
        moveTime += delta;
        // t is the fraction of the segment covered: with moveDist 6 and speed 2, after 1.5 s t =
        // 0.5.
        float t = (moveTime * moveNormalSpeed) / moveDist;

        // At the end of a segment, snap to moveEndPos and load the next one; only when the route
        // is used up does EndMove pick a new behaviour.
        if (t >= 1.0f)
        {
            Vector3 lerpedPos = Vector3.Slerp(moveStartPos, moveEndPos, 1.0f);
            SetLegalPosition(lerpedPos);

            if (!MoveNextPath())
            {
                EndMove();
            }

        }
        else
        {
            Vector3 lerpedPos = Vector3.Slerp(moveStartPos, moveEndPos, t);
            SetLegalPosition(lerpedPos);
        }
    }

    /// <summary>
    /// Like UpdateMove but at stressSpeed; when the flee route is used up the scare ends and the
    /// count decides between death, escape and standing.
    /// </summary>
    void UpdateStress(float delta)
    {
        moveTime += delta;
        float t = (moveTime * stressSpeed) / moveDist;

        if (t >= 1.0f)
        {
            Vector3 lerpedPos = Vector3.Slerp(moveStartPos, moveEndPos, 1.0f);

            SetLegalPosition(lerpedPos);

            if (!MoveNextPath())
            {
                stressing = false;

                stressActionCount += 1;

                // Example with defaults: scares one to four end otherwise, the fifth calls Death.
                if (dieActionCount > 0 && stressActionCount >= dieActionCount)
                {
                    Death();
                }
                else if (backBrithRange > 0 && Vector3.Distance(firstPos, transform.position) >= backBrithRange)
                {
                    StartEscape();
                }
                else
                {
                    StartStand();
                }
            }

        }
        else
        {
            Vector3 lerpedPos = Vector3.Slerp(moveStartPos, moveEndPos, t);
            SetLegalPosition(lerpedPos);
        }
    }

    void UpdateStressByTime(float delta)
    {
        // Timed scare: the animal does not move, only stressPlayTime counts down, and it never
        // leads to an escape.
        stressPlayTime -= delta;

        if (stressPlayTime <= 0)
        {
            stressing = false;

            stressActionCount += 1;

            if (dieActionCount > 0 && stressActionCount >= dieActionCount)
            {
                Death();
            }
            else
            {
                StartStand();
            }

        }
    }

    void UpdateDeath(float delta)
    {
        // Waits reviveTime seconds at diePos before Revive.
        dieTime -= delta;

        if (dieTime <= 0)
        {
            Revive();
        }
    }

    /// <summary>
    /// Needs at least two waypoints, which holds whenever Move is in canRandEvent. On the first
    /// patrol, starting within 1 unit of waypoint 0 counts as having reached it and heads for
    /// waypoint 1; otherwise it heads for waypoint 0.
    /// </summary>
    void StartMove()
    {

        moveStartPos = transform.position;


        if (curPathPoint == -1)
        {
            if (Vector3.Distance(transform.position, pathList[0]) < 1)
            {
                curPathPoint = 0;
                moveEndPos = pathList[1];
            }
            else
            {
                moveEndPos = pathList[0];
            }
        }
        else
        {
            moveEndPos = pathList[GetNextPathPoint(curPathPoint)];
        }

        moveDist = Vector3.Distance(moveStartPos, moveEndPos);
        // A target under 1 unit away is skipped: curPathPoint advances and the point after it
        // becomes the target. Example: curPathPoint 2 of 4 points sets curPathPoint 3 and targets
        // point 0.
        if (moveDist < 1)
        {
            moveEndPos = pathList[GetNextPathPoint(++curPathPoint)];
            moveDist = Vector3.Distance(moveStartPos, moveEndPos);
        }




        //开始寻路规划
        if (GetMovePath(moveStartPos, moveEndPos, out movePath) == 0)
        {
            if (MoveNextPath())
            {
                ChangeState(ActionState.Move);
            }
            else
            {
                StartStand();
            }
        }
        else
        {
            StartStand();
        }

    }

    /// <summary>
    /// Consumes the route from the front. Example: [A, B, C] gives segment A to B leaving [B, C],
    /// then B to C leaving [C], then returns false and clears the list. Each segment also turns the
    /// animal along it and restarts moveTime.
    /// </summary>
    bool MoveNextPath()
    {
        if (movePath.Count < 2)
        {
            movePath.Clear();
            return false;
        }

        moveStartPos = movePath[0];
        moveEndPos = movePath[1];
        moveDist = Vector3.Distance(moveStartPos, moveEndPos);
        movePath.RemoveAt(0);
        transform.forward = (moveEndPos - moveStartPos).normalized;
        moveTime = 0;
        return true;
    }

    int GetNextPathPoint(int curPoint)
    {
        // Wraps around: with 4 waypoints, 3 gives 0.
        curPoint++;
        if (curPoint >= pathList.Count)
        {
            curPoint = 0;
        }
        return curPoint;
    }

    void StartRandomMove()
    {
        moveStartPos = transform.position;

        //随机出来目标点并纠正高度
        moveEndPos = new Vector3(UnityEngine.Random.Range(firstPos.x - randomMoveRange, firstPos.x + randomMoveRange), transform.position.y, UnityEngine.Random.Range(firstPos.z - randomMoveRange, firstPos.z + randomMoveRange));

        if (GetMovePath(moveStartPos, moveEndPos, out movePath) == 0)
        {



            if (MoveNextPath())
            {
                ChangeState(ActionState.MoveRand);
            }
            else
            {
                StartStand();
            }
        }
        else
        {
            StartStand();
        }
    }

    void StartEscape()
    {
        moveStartPos = transform.position;

        // Heads straight back to firstPos; ChangeState(Escape) sets the faster speed and EndMove
        // ends the run.
        moveEndPos = firstPos;

        if (GetMovePath(moveStartPos, moveEndPos, out movePath) == 0)
        {
            if (MoveNextPath())
            {
                ChangeState(ActionState.Escape);
            }
            else
            {
                StartStand();
            }

        }
        else
        {
            StartStand();
        }
    }


    void StartStand()
    {
        // Random wait between standMinTime and standMaxTime seconds, reset even if already
        // standing.
        restWaitTime = UnityEngine.Random.Range(standMinTime, standMaxTime);
        ChangeState(ActionState.Stand);
    }

    void StartIdle()
    {
        ChangeState(ActionState.Idle);
    }


    void EndMove()
    {


        // Only a finished patrol leg advances curPathPoint, to the waypoint just reached, and a
        // finished escape restores normal speeds; both checks need curState before
        // RandomNextAction changes it.
        if (curState == ActionState.Move)
        {
            curPathPoint = GetNextPathPoint(curPathPoint);
        }

        if (curState == ActionState.Escape)
        {
            animation[moveActionName].speed = 1;
            moveNormalSpeed = moveSpeed;
        }

        RandomNextAction();
    }


    //检测当前对象警戒
    void CheckStress()
    {

        // No scare while escaping or dead, nor when no scare clip is named.
        if (curState == ActionState.Escape || curState == ActionState.Death)
        {
            return;
        }

        if (string.IsNullOrEmpty(stressActionName))
        {
            return;
        }


        //检测考虑测试用碰撞点
        if (testHitObj != null)
        {
            // The test object is placed at a random point in the square of half-size alertArea
            // around the animal but counts only inside the circle of that radius, so it triggers
            // on about pi/4, roughly 79%, of frames.
            testHitObj.transform.position = RandomHitObjPos();

            if (Vector3.Distance(testHitObj.transform.position, transform.position) <= alertArea)
            {
                StartStress();
                //清空测试
                testHitObj = null;
            }
        }
        else
        {
            if (target != null && Vector3.Distance(target.Position, transform.position) <= alertArea)
            {

                StartStress();
            }
        }
    }

    void StartStress()
    {

        // With stressSpeed 0 the scare is a timed stand of stressActionTime seconds. Otherwise the
        // animal faces away from target, or from testHitObj when target is null, adds a random yaw
        // within alertAngle, and runs stressActionTime * stressSpeed units forward; if no route
        // exists that way it tries the opposite direction, then stands.
        if (stressSpeed == 0)
        {
            stressPlayTime = stressActionTime;
            //设置惊吓中
            stressing = true;
            ChangeState(ActionState.StressByTime);
        }
        else
        {
            if (target != null)
            {
                Vector3 dir = (transform.position - target.Position).normalized;
                transform.forward = new Vector3(dir.x, 0, dir.z);

                transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + UnityEngine.Random.Range(-alertAngle, alertAngle), transform.eulerAngles.z);
            }
            else if (testHitObj != null)
            {
                Vector3 dir = (transform.position - testHitObj.transform.position).normalized;
                transform.forward = new Vector3(dir.x, 0, dir.z);

                float angle = UnityEngine.Random.Range(-alertAngle, alertAngle);

                transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + angle, transform.eulerAngles.z);
            }

            moveStartPos = transform.position;
            moveEndPos = moveStartPos + transform.forward * (stressActionTime * stressSpeed);

            if (GetMovePath(moveStartPos, moveEndPos, out movePath) == 0)
            {
                if (MoveNextPath())
                {
                    //设置惊吓中
                    stressing = true;
                    ChangeState(ActionState.Stress);
                }
                else
                {
                    moveEndPos = moveStartPos - transform.forward * (stressActionTime * stressSpeed);

                    if (GetMovePath(moveStartPos, moveEndPos, out movePath) == 0)
                    {
                        if (MoveNextPath())
                        {
                            //设置惊吓中
                            stressing = true;
                            ChangeState(ActionState.Stress);
                        }
                        else
                        {
                            StartStand();
                        }
                    }
                    else
                    {
                        StartStand();
                    }
                }
            }
            else
            {
                moveEndPos = moveStartPos - transform.forward * (stressActionTime * stressSpeed);

                if (GetMovePath(moveStartPos, moveEndPos, out movePath) == 0)
                {
                    if (MoveNextPath())
                    {
                        //设置惊吓中
                        stressing = true;
                        ChangeState(ActionState.Stress);
                    }
                    else
                    {
                        StartStand();
                    }
                }
                else
                {
                    StartStand();
                }
            }
        }

    }

    Vector3 RandomHitObjPos()
    {
        // Uniform point in the square of half-size alertArea around the animal, at its height.
        return new Vector3(UnityEngine.Random.Range(transform.position.x - alertArea, transform.position.x + alertArea), transform.position.y, UnityEngine.Random.Range(transform.position.z - alertArea, transform.position.z + alertArea));
    }

    void RandomNextAction()
    {
        // Uniform pick from canRandEvent.
        int randomEvent = UnityEngine.Random.Range(0, canRandEvent.Count);
        switch (canRandEvent[randomEvent])
        {
            case ActionState.Stand:
                StartStand();
                break;
            case ActionState.Idle:
                StartIdle();
                break;
            case ActionState.Move:
                StartMove();
                break;
            case ActionState.MoveRand:
                StartRandomMove();
                break;
            default:
                break;
        }
    }

    void Death()
    {
        // Parks the animal at the fixed diePos for reviveTime seconds; UpdateDeath then calls
        // Revive.
        transform.position = diePos;
        dieTime = reviveTime;
        ChangeState(ActionState.Death);
    }

    void Revive()
    {
        // Clears the scare count and returns to firstPos; with a birth clip named, the Brith state
        // plays it before UpdateBrith resumes normal behaviour.
        stressActionCount = 0;
        transform.position = firstPos;
        if (string.IsNullOrEmpty(brithActionName))
        {
            RandomNextAction();
        }
        else
        {
            ChangeState(ActionState.Brith);
        }
    }

    /// <summary>
    /// A result of 0 means a usable route. If MURoot.Scene.GetFlagPath throws, a straight two-point
    /// route is returned with 0, so movement still works.
    /// </summary>
    int GetMovePath(Vector3 start, Vector3 end, out List<Vector3> path)
    {
        path = new List<Vector3>();
        path.Clear();

        try
        {
            return MURoot.Scene.GetFlagPath(start, end, out path, 1);
        }
        catch
        {
            path.Add(start);
            path.Add(end);
            return 0;
        }
    }

    void SetLegalPosition(Vector3 pos)
    {
        try
        {
            Vector3 p = new Vector3(pos.x, pos.y, pos.z);
            // If CheckPositonByRayCast returns true, the position it writes back into p is used;
            // if it returns false or throws, pos is used unchanged.
            if (MURoot.Scene.CheckPositonByRayCast(ref p, 65535))
            {
                transform.position = p;
            }
            else
            {
                transform.position = pos;
            }
        }
        catch
        {
            transform.position = pos;
            return;
        }
    }
    Entity target;
    float stressPlayTime = 0;

    /// <summary>
    /// Re-reads MURoot.MUCamera.LookAtTarget as Start does, so a target missing at Start can be
    /// picked up later.
    /// </summary>
    public void SetTarget()
    {
        try
        {
            target = MURoot.MUCamera.LookAtTarget;
        }
        catch
        {
            target = null;
        }
    }
}
