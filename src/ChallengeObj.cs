/*
 * Tracks one physics object in a challenge stage through a small state machine (stop-check, stop,
 * drop) run by the base class's SetState, and raises the shared Scene_Challenge.isStageOnceFailed
 * flag when a configured rule is broken. Init caches the Rigidbody, applies the center of mass and
 * enters stop-check. Stop-check moves to stop once the body is kinematic or nearly still, or once
 * the forced-stop timer runs out outside the throw-wait game state. Floor contacts move the object
 * to drop. ChallengeStage reads IsStop, IsDrop, IsFall and GetAddValue to count progress toward a
 * clear.
 */
using UnityEngine;

public class ChallengeObj : StateBaseClass
{

    /// <summary>
    /// Linear speed under which the body counts as still; angular speed uses half of it, so 0.1 for
    /// velocity and 0.05 for angular velocity.
    /// </summary>
    private readonly float STOP_SPEED = 0.1f;
    [SerializeField, Header("倒れたと判定する角度"),]
    private Vector3 FALL_CHECK_ROT = new Vector3(45f, 0f, 45f);
    [SerializeField, Header("加算値")]
    private int ADD_VALUE = 1;
    [SerializeField, Header("強制停止時間")]
    private float STOP_LIMIT_TIME = 4f;

    /// <summary>
    /// Set when the timer forced the stop; while true, StateStop does not send the object back to
    /// stop-check on renewed motion.
    /// </summary>
    private bool isDirectStop;
    private bool isDrop;

    [SerializeField, Header("落下NG")]
    public bool IS_DROP_NG;

    [SerializeField, Header("ボール接触NG")]
    private bool IS_BALL_HIT_NG;
    private bool isBallHit;

    [SerializeField, Header("オブジェクト接触NG")]
    private bool IS_OBJ_HIT_NG;

    [SerializeField, Header("転倒NG")]
    private bool IS_FALL_NG;

    [SerializeField, Header("ゲームが開始してから移動する")]
    private bool IS_MOVING_ONCE_GAME_START;
    /// <summary>
    /// Guards the start-of-game release so physics is switched on only once.
    /// </summary>
    private bool IsMovingOnceGameStart;

    private Vector3 defRot;
    private Rigidbody rigid;

    [SerializeField, Header("重心")]
    private Transform centerOfMassAnchor;
    /// <summary>
    /// Accumulated in StateStopCheck and cleared while the game waits for a throw or when a forced
    /// stop ends.
    /// </summary>
    private float stopLimitTime;
    private bool isStopLimitTime;

    public void ResetBallHit()
    {
        isBallHit = false;
    }
    public Rigidbody Rigid
    {
        get
        {
            return rigid;
        }
    }

    public override void Init()
    {
        base.Init();
        rigid = GetComponent<Rigidbody>();

        if (centerOfMassAnchor != null)
        {
            // The anchor's localPosition is relative to its parent, so it matches the rigidbody's
            // local center of mass when the anchor is a direct child of this object.
            rigid.centerOfMass = centerOfMassAnchor.localPosition;
        }

        defRot = transform.GetNegativeNumberRotation();

        STATE_STOP_CHECK();
    }


    public void STATE_STOP_CHECK()
    {
        SetState(StateStopCheck, 0, false);
    }

    private void StateStopCheck()
    {
        // The same one-time release appears in StateStop, so the body starts moving at game start
        // whichever of the two states it is in.
        if (IS_MOVING_ONCE_GAME_START && !IsMovingOnceGameStart && Scene_Challenge.isGameStart)
        {
            IsMovingOnceGameStart = true;
            rigid.isKinematic = false;
            rigid.useGravity = true;
        }

        // While the game waits for a throw, the timer and direct-stop flag reset, so forced-stop
        // time only counts after the game leaves that state; with a limit of 4 the stop is forced
        // about four seconds of frames later.
        if (SingletonCustom<ChallengeGameManager>.Instance.CheckGameState(
            ChallengeGameManager.GameStateType.THROW_WAIT))
        {
            isDirectStop = false;
            stopLimitTime = 0;
        }
        else
        {
            if (stopLimitTime >= STOP_LIMIT_TIME)
            {
                isDirectStop = true;

                SetState(StateStopInit, StateStop, 0);

            }
            else
            {
                stopLimitTime += Time.deltaTime;
            }
        }

        // Kinematic bodies count as stopped at once; otherwise velocity 0.08 with angular 0.04
        // passes, but angular 0.06 fails. This runs even if the timer branch already switched to
        // stop this frame.
        if (rigid.isKinematic || (CalcManager.Length(CalcManager.mVector3Zero, rigid.velocity) <= STOP_SPEED &&
           CalcManager.Length(CalcManager.mVector3Zero, rigid.angularVelocity) <= STOP_SPEED * 0.5f))
        {
            SetState(StateStopInit, StateStop, 0);
        }

        // Checked every stop-check frame, so tipping over while still moving fails the stage when
        // IS_FALL_NG is set.
        if (IS_FALL_NG && IsFall())
        {
            Scene_Challenge.isStageOnceFailed = true;
        }
    }

    public bool IsStopCheck()
    {
        return IsState(StateStopCheck);
    }
    
    private void StateStopInit()
    {
    }

    private void StateStop()
    {
        if (IS_MOVING_ONCE_GAME_START && !IsMovingOnceGameStart && Scene_Challenge.isGameStart)
        {
            IsMovingOnceGameStart = true;

            rigid.isKinematic = false;
            rigid.useGravity = true;
        }

        // After a forced stop the object ignores motion and stays here until the ball manager
        // reports THROW_WAIT, then clears the timer and flag and resumes stop-check.
        if (stopLimitTime >= STOP_LIMIT_TIME)
        {
            if (SingletonPhoton<MainBallManager>.Instance.CheckBallState(
                MainBallManager.BallState.THROW_WAIT))
            {
                stopLimitTime = 0;
                isDirectStop = false;
                SetState(StateStopCheck, 0, false);
            }
            return;
        }
        
        // A naturally stopped, non-kinematic body that starts moving above the thresholds goes
        // back to stop-check.
        if(CalcManager.Length(CalcManager.mVector3Zero, rigid.velocity) > STOP_SPEED ||
            CalcManager.Length(CalcManager.mVector3Zero, rigid.angularVelocity) > STOP_SPEED * 0.5f)
        {
            if (!isDirectStop && !rigid.isKinematic)
            {
                SetState(StateStopCheck, 0, false);
            }
        }
    }

    public bool IsStop()
    {
        return IsState(StateStop);
    }

    public void SetIsDirectStop(bool _flg)
    {
        isDirectStop = _flg;
    }

    public void SetInvisible(bool _drawing = true, bool _collider = false)
    {
    }

    private void StateDrop()
    {
    }

    public bool IsDrop()
    {
        return IsState(StateDrop);
    }

    public bool IsFall()
    {
        // An axis counts as upright when its angle is below the limit or above 360 minus it; with
        // 45, both 30 and 330 pass and 90 fails. Tilt beyond the limit on either axis returns
        // true.
        if ((transform.GetNegativeNumberRotation().x < FALL_CHECK_ROT.x || transform.GetNegativeNumberRotation().x > 360 - FALL_CHECK_ROT.x) &&
            (transform.GetNegativeNumberRotation().z < FALL_CHECK_ROT.z || transform.GetNegativeNumberRotation().z > 360 - FALL_CHECK_ROT.z))
        {
            // When upright, the result is whether the object has dropped, so a dropped object also
            // counts as fallen.
            return IsDrop();
        }

        return true;
    }

    public int GetAddValue()
    {
        return ADD_VALUE;
    }

    private void OnTriggerEnter(Collider _col)
    {
        // Only a first floor trigger contact from stop-check or stop changes state, so the drop
        // penalty is applied at most once per drop.
        if (_col.gameObject.tag == "Floor")
        {
            if (IsStopCheck() || IsStop())
            {
                if (!IsDrop())
                {
                    SetState(StateDrop, 0, false);
                    if (IS_DROP_NG)
                    {
                        Scene_Challenge.isStageOnceFailed = true;
                    }
                }
            }
        }
    }

    private void OnCollisionEnter(Collision _col)
    {
        // A solid floor collision also drops the object, but IS_DROP_NG is applied only in the
        // trigger handler.
        if (_col.gameObject.tag == "Floor") {
            if (IsStopCheck() || IsStop())
            {
                if (!IsDrop()) 
                {
                    Debug.Log("落下状態へ移行 : " + gameObject.name);
                    SetState(StateDrop, 0, false);
                }
            }
        }

        // Ball contact either fails the stage or records isBallHit, which stays set until
        // ResetBallHit clears it.
        if (_col.gameObject.tag == "Ball")
        {
            if (IsStopCheck() || IsStop())
            {
                if (!IsDrop()) {
                    if (IS_BALL_HIT_NG)
                    {
                        Scene_Challenge.isStageOnceFailed = true;
                    } else
                    {
                        isBallHit = true;
                    }
                }
            }
        }

        // Contacts with Object or Target tags fail the stage only when IS_OBJ_HIT_NG is set and
        // the object has not dropped.
        if(IS_OBJ_HIT_NG)
        {
            if (_col.gameObject.tag == "Object" || _col.gameObject.tag == "Target")
            {
                if (IsStopCheck() || IsStop())
                {
                    if (!IsDrop())
                    {
                        Scene_Challenge.isStageOnceFailed = true;
                    }
                }
            }
        }
    }




}
