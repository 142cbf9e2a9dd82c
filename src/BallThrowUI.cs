/*
 * Runs the on-screen controls for one throw: the player picks a throw type by touching one of the
 * type panels and drags to set direction and power, and can slide the ball sideways before
 * throwing. Init must run first, because it records the panel start positions and the screen
 * length of the lane that later steps index and scale by. SetActiveThrowArrow(true) shows the UI,
 * restarts the player number label and opens the type panels. UpdateMethod is then called each
 * frame; it keeps touch flags and the shared throwData across frames. A release past the minimum
 * drag turns throwData into a ground-plane direction and hands it to
 * MainBallManager.NowTurnBallThrow, as DebugThrow and TimeUpThrow also do.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボール投球時のUI
/// </summary>
public class BallThrowUI : SingletonCustom<BallThrowUI>
{
    /// <summary> ボール移動矢印大きさ最小値 </summary>
    private const float BALL_ARROW_SCALE_MIN = 0.5f;
    /// <summary> ボール移動矢印大きさ最大値 </summary>
    private const float BALL_ARROW_SCALE_MAX = 2f;

    /// <summary> 投球ベクトルの大きさ最大値 </summary>
    private const float PULL_MAX_LENGTH = 150f;
    /// <summary> 投球ベクトルの大きさ最小値 </summary>
    private const float PULL_MIN_LENGTH = 50f;

    /// <summary> 投球ベクトルの角度最大値 </summary>
    public const float PULL_MAX_ANGLE = 60f;

    private const float BALL_SPEED_CORR = 0.0005f;

    /// <summary>
    /// Root of the throw UI; SetActiveThrowArrow switches it on and off, and Init starts it hidden.
    /// </summary>
    [SerializeField, Header("投球基準")]
    private GameObject throwBase;   
    
    /// <summary>
    /// Direction arrow shown while dragging; Init also uses its world position as the screen start
    /// point when measuring the lane length.
    /// </summary>
    [SerializeField, Header("投球矢印")]
    private tk2dSprite throwArrow;

    /// <summary>
    /// While the ball is being moved, this anchor's X follows the ball each frame so the side
    /// arrows stay beside it.
    /// </summary>
    [SerializeField, Header("ボール移動矢印アンカー")]
    private Transform       ballMoveArrowAnchor;

    /// <summary>
    /// Init sets these on a looping 0.75 s ping-pong: element 0 moves 0.025 left and every other
    /// element 0.025 right of its start.
    /// </summary>
    [SerializeField, Header("ボール移動矢印")]
    private tk2dSprite[]    ballMoveArrow;

    /// <summary>
    /// ThrowData is a struct, so this getter hands out a copy; changing it does not touch the
    /// stored data.
    /// </summary>
    public ThrowData gsThrowData { get => throwData; }

    /// <summary>
    /// Indexed by ThrowType cast to int: entry i is the panel for type i, matching
    /// NowPlayerThrowTypeParam[i] and curveRestrictAngle[i].
    /// </summary>
    [SerializeField, Header("ピッチャーデータ")]
    private ThrowUiObj[]    throwUiObj;

    /// <summary>
    /// Set on a touch-down over an available type panel and cleared on the next touch-up, which is
    /// when the throw or cancel is decided.
    /// </summary>
    private bool   isTouchThrowUI;          // ピッチャーパネルを触れるか触れないか
    /// <summary>
    /// Filled in Init before any panel tween runs; opening returns each panel to its own entry,
    /// closing sends all panels to the selected type's entry.
    /// </summary>
    private float[] initTypeObjPosX;         // 球種オブジェクトの初期位置

    /// <summary>
    /// Vertical screen distance from the throw arrow to the lane end; on release it scales the unit
    /// throw direction into a screen offset.
    /// </summary>
    private float laneLengthToScreen ;       // レーンの長さ

    /// <summary>
    /// Loads the "UI/BallThrowUI" prefab from Resources and places it at the anchor's position as
    /// its child; the new object is not returned.
    /// </summary>
    public static void Create(Transform _anchor)
    {
        Instantiate(Resources.Load("UI/BallThrowUI"), _anchor.position, Quaternion.identity, _anchor);
    }

    #region 初期化

    /// <summary>
    /// 初期化関数
    /// </summary>
    public void Init()
    {
        // Both pieces start hidden until SetActiveThrowArrow or a drag turns them on.
        throwBase.gameObject.SetActive(false);
        throwArrow.gameObject.SetActive(false);

        // ゲージUIのレアリティ設定
        SetParameterGauge();

        // This array must be filled before PlayPitchTypeObjAnim, InitPitchTypeObj or
        // GetPitchTypeObjPosX index it, so Init must come first.
        initTypeObjPosX = new float[throwUiObj.Length];
        for(int i = 0; i < initTypeObjPosX.Length; ++i)
        {
            initTypeObjPosX[i] = throwUiObj[i].typeObj.transform.localPosition.x;
        }

        // Two cameras are used: the arrow's screen point comes from the main camera and the lane
        // end's from the stage camera; only the Y gap is kept, as an absolute value.
        Vector3 throwBallPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera<Camera>().WorldToScreenPoint(throwArrow.transform.position);
        Vector3 laneEndPos   = SingletonCustom<MainStageManager>.Instance.StageCamera.WorldToScreenPoint(SingletonCustom<MainStageManager>.Instance.LaneEndPos);
        laneLengthToScreen = Mathf.Abs(laneEndPos.y - throwBallPos.y);

        // Each arrow gets a looping local X tween, outward for index 0 to the left and for the
        // others to the right, so the arrows spread and close in turn.
        for(int i = 0; i < ballMoveArrow.Length; ++i)
        {
            iTween.MoveTo(ballMoveArrow[i].gameObject,
                iTween.Hash(
                    iTween.PARAM_LIST.IS_LOCAL, true,
                    iTween.PARAM_LIST.X, ballMoveArrow[i].transform.localPosition.x + (0.025f * (i == 0 ? -1 : 1)),
                    iTween.PARAM_LIST.TIME,         0.75f,
                    iTween.PARAM_LIST.EASE_TYPE,    iTween.EaseType.easeInOutQuad,
                    iTween.PARAM_LIST.LOOP_TYPE,    iTween.LoopType.pingPong
                )
            );
        }

        //ピッチャーのプレイヤー番号 初期化
        playerNoAnchor.transform.AddLocalPositionY(playerNoMoveDistance);
        // The rest position is read after the anchor is offset by playerNoMoveDistance, so all
        // later label positions are measured from the shifted spot.
        playerNoDefLocalPos = playerNoAnchor.transform.localPosition.y;
        playerNoMoveAniTime = 0f;

        Debug.Log("throw = " + throwBallPos + " : laneEnd = " + laneEndPos + " : laneLengthToScreen = " + laneLengthToScreen);
    }

    #endregion

    [SerializeField, Header("プレイヤー番号アンカー")]
    private GameObject playerNoAnchor;

    [SerializeField, Header("プレイヤー番号")]
    private tk2dSpriteController playerNo;

    [SerializeField, Header("プレイヤー番号矢印")]
    private tk2dSpriteController playerNoArrow;

    /// <summary>
    /// Progress of the current label phase, from 0 to 1; it can pass 1 by one frame's step before
    /// the phase snaps and resets.
    /// </summary>
    private float playerNoMoveAniTime;
    /// <summary>
    /// Seconds left in a pause; while above zero the label holds still.
    /// </summary>
    private float playerNoMoveAniInterval;
    /// <summary>
    /// How far, in local units, the label sinks below its rest position.
    /// </summary>
    private readonly float playerNoMoveDistance = 15f;

    /// <summary>
    /// DOWN sinks the label, UP eases it back, and the two loop; FADE_OUT hides it and NONE has no
    /// case, so nothing moves.
    /// </summary>
    private enum PlayerNoAnimationState
    {
        UP, DOWN, FADE_OUT, NONE
    }
    /// <summary>
    /// An enum field starts at its first member, so this is UP until ResetPlayerNoAnimation or a
    /// touch changes it.
    /// </summary>
    private PlayerNoAnimationState playerNoAnimationState;

    private float playerNoDefLocalPos;

    private float playerNoNowLocalPos;

    #region プレイヤー番号
    /// <summary>
    /// プレイヤー番号を動かしている処理
    /// </summary>
    private void UpdatePlayerNoAnimation()
    {
        // Any touch-down while the label bounces starts the fade at once, clearing the pause and
        // progress so the fade begins from full alpha.
        if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN, 0))
        {
            if(playerNoAnimationState == PlayerNoAnimationState.DOWN || playerNoAnimationState == PlayerNoAnimationState.UP)
            {
                playerNoAnimationState = PlayerNoAnimationState.FADE_OUT;
                playerNoMoveAniInterval = 0f;
                playerNoMoveAniTime = 0f;
            }
        }

        // During a pause the method returns before the switch, so the label stays where the last
        // phase snapped it.
        if(playerNoMoveAniInterval > 0f)
        {
            playerNoMoveAniInterval -= Time.deltaTime;
            return;
        }

        switch(playerNoAnimationState)
        {
        case PlayerNoAnimationState.UP:
            // y = rest − 15 × (1 − easeOutExpo(t)): at t = 0 the label is 15 below rest, at t = 1
            // it is back at rest, with most of the rise early.
            playerNoAnchor.transform.SetLocalPositionY(playerNoDefLocalPos - (playerNoMoveDistance * (1f - iTween.easeOutExpo(0f, 1f, playerNoMoveAniTime))));
            if(playerNoMoveAniTime >= 1f)
            {
                playerNoMoveAniTime = 0f;
                playerNoAnchor.transform.SetLocalPositionY(playerNoDefLocalPos);
                playerNoAnimationState = PlayerNoAnimationState.DOWN;
            }

            // Progress grows by deltaTime / 0.5, so the rise takes about half a second; the step
            // comes after the check, and the snap above covers any overshoot.
            playerNoMoveAniTime += (Time.deltaTime / 0.5f);
            break;

        case PlayerNoAnimationState.DOWN:
            // Linear sink: at t = 0.5 the label is 7.5 below rest.
            playerNoAnchor.transform.SetLocalPositionY(playerNoDefLocalPos - (playerNoMoveDistance * playerNoMoveAniTime));
            if(playerNoMoveAniTime >= 1f)
            {
                playerNoMoveAniTime = 0f;
                playerNoAnchor.transform.SetLocalPositionY(playerNoDefLocalPos - playerNoMoveDistance);
                playerNoAnimationState = PlayerNoAnimationState.UP;
                // Half a second's pause at the bottom before the rise.
                playerNoMoveAniInterval = 0.5f;
            }

            // The two increments add up to 3 × deltaTime per frame, so the sink lasts about a
            // third of a second.
            playerNoMoveAniTime += (Time.deltaTime / 0.5f);
            playerNoMoveAniTime += (Time.deltaTime / 1f);
            break;

        case PlayerNoAnimationState.FADE_OUT:
            // Alpha falls linearly over one second, for example 0.4 at t = 0.6, and is then set to
            // exactly 0 before going idle.
            playerNo.ColorA = 1f - playerNoMoveAniTime;
            playerNoArrow.ColorA = 1f - playerNoMoveAniTime;

            if(playerNoMoveAniTime >= 1f)
            {
                playerNoMoveAniTime = 0f;
                playerNo.ColorA = 0f;
                playerNoArrow.ColorA = 0f;
                playerNoAnimationState = PlayerNoAnimationState.NONE;
            }
            playerNoMoveAniTime += (Time.deltaTime / 1f);
            break;
        }
    }

    /// <summary>
    /// プレイヤー番号を再度表示する
    /// プレイヤーやピッチャーが切り替わったかで再生するか判断する
    /// </summary>
    public void ResetPlayerNoAnimation()
    {
        // The label is only reset when NowThrowNo is 0; for any other value its state, texture and
        // alpha are left as they are.
        if(SingletonCustom<MainPlayerManager>.Instance.NowThrowNo == 0)
        {
            // 一人プレイの時は、そもそもプレイヤー番号が出ないので処理は行わない
            if(SingletonCustom<MainPlayerManager>.Instance.MemberNum == 1)
            {
                // With one member the label is hidden and parked in NONE, so the touch check in
                // UpdatePlayerNoAnimation has nothing to fade.
                playerNo.ColorA = 0f;
                playerNoArrow.ColorA = 0f;

                playerNoAnimationState = PlayerNoAnimationState.NONE;
                return;
            }

            // 次の投球がプレイヤーかゲームモードがネットワークの時、演出開始
            if(SingletonCustom<MainPlayerManager>.Instance.IsPlayer(SingletonCustom<MainPlayerManager>.Instance.NowMemberNo) || GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.NETWORK))
            {
                // Restarting from DOWN at progress 0 with no pause starts the bounce immediately
                // from the rest position.
                playerNoMoveAniInterval = 0f;
                playerNoMoveAniTime = 0f;
                playerNoAnimationState = PlayerNoAnimationState.DOWN;

                // プレイヤー番号を変更する
                if(!SingletonCustom<MainPlayerManager>.Instance.IsPlayer(SingletonCustom<MainPlayerManager>.Instance.NowMemberNo))
                {
                    // CPUの番号
                    playerNo.TextureName = playerNo.TextureName.Remove(playerNo.TextureName.Length - 1, 1) + "4";
                    // For a non-player member the last character of the texture name becomes "4"
                    // and the arrow takes the last PlayerColor entry.
                    playerNoArrow.Color  = GameDataParams.PlayerColor[GameDataParams.PlayerColor.Length - 1];

                }
                else
                {
                    // The MemberOlder value replaces the last character as text and also indexes
                    // PlayerColor, so the label picture and arrow colour follow the same entry.
                    playerNo.TextureName = playerNo.TextureName.Remove(playerNo.TextureName.Length - 1, 1) + SingletonCustom<MainPlayerManager>.Instance.MemberOlder[SingletonCustom<MainPlayerManager>.Instance.NowMemberNo];
                    playerNoArrow.Color = GameDataParams.PlayerColor[SingletonCustom<MainPlayerManager>.Instance.MemberOlder[SingletonCustom<MainPlayerManager>.Instance.NowMemberNo]];
                }
                playerNo.ColorA = 1f;
                playerNoArrow.ColorA = 1f;
                // Puts the label back at rest with full alpha so a previous fade or part-way
                // bounce does not carry over.
                playerNoAnchor.transform.SetLocalPositionY(playerNoDefLocalPos);
            }
        }
    }

    #endregion

    /// <summary>
    /// Shared by the drag handling, DebugThrow and TimeUpThrow: type, direction and power are
    /// written here and then passed to NowTurnBallThrow.
    /// </summary>
    private ThrowData throwData;

    /// <summary>
    /// True from a touch-down on the ball or the move area until the next touch-up.
    /// </summary>
    private bool isBallTouch;       // ボールをタッチしているかどうか
    /// <summary>
    /// True when the ball itself was touched (it follows the drag); false when the move area was
    /// touched (it drifts toward the held side).
    /// </summary>
    private bool isBallTouchSlide;  // ボールを直接タッチしているかどうか
    private Vector3 ballPosOnUi;       // ボールのUI座標
    /// <summary>
    /// Ball position at touch-down; drag offsets are added to this, not to the current position, so
    /// the ball does not run away.
    /// </summary>
    private Vector3 ballPosWhenTouch;  // タッチした瞬間のボールの座標

    /// <summary>
    /// 毎フレーム処理
    /// </summary>
    public void UpdateMethod()
    {
        // The Space key throws at once, even when it is not a player's turn.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            DebugThrow();
        }

        // The label animation runs on every turn; everything after the next check only runs while
        // a player is throwing.
        UpdatePlayerNoAnimation();

        if(!SingletonCustom<MainPlayerManager>.Instance.IsPlayer(SingletonCustom<MainPlayerManager>.Instance.NowMemberNo))
        {
            return;
        }

        if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN, 0))
        {
            // 球種UIに触れているか
            for(int i = 0; i < throwUiObj.Length; i++)
            {
                // Every panel is pushed back to z 3 on each touch-down; only a hit panel is
                // brought forward to −0.3 below.
                throwUiObj[i].typeObj.transform.SetLocalPositionZ(3f);
                // A panel counts only if its type value is non-zero and no panel tween is running;
                // if several are hit, the last index wins.
                if(NowPlayerThrowTypeParam[i] != 0 && SingletonCustom<TouchManager>.Instance.CheckHitObject(throwUiObj[i].typeObj, 0) && isCanTouch)
                {
                    isTouchThrowUI = true;
                    // The loop index becomes the selected type, which relies on throwUiObj being
                    // ordered like ThrowType.
                    throwData.throwType = (GameDataParams.ThrowType)i;

                    throwUiObj[i].circle.gameObject.SetActive(true);
                    throwUiObj[i].typeObj.transform.SetLocalPositionZ(-0.3f);
                    // Closing slides every panel to the chosen type's X; when it finishes, the
                    // others are switched off and touches are allowed again.
                    PlayPitchTypeObjAnim(false);
                    FadeOutBallMoveArrow(0f);
                }
            }

            // ゲームモードがガチャ以外 かつ ボールを直接タッチしているかどうか
            if(!GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.GACHA))
            {
                // In gacha mode the ball cannot be moved; otherwise a hit on the ball wins over a
                // hit on the move area.
                if(SingletonCustom<TouchManager>.Instance.CheckHitObject(
                        SingletonCustom<MainStageManager>.Instance.StageCamera, 
                        SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().GetObj(), 
                        0))
                {
                    // タッチFLG変更
                    isBallTouch = true;
                    isBallTouchSlide = true;

                    // タッチした位置をセット
                    ballPosWhenTouch = SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false);

                    Debug.Log("ボールをタッチ");
                }
                // 投球の横移動タッチエリア
                else if(SingletonCustom<TouchManager>.Instance.CheckHitObject(ballMoveTouchArea, 0))
                {
                    // タッチFLG変更
                    isBallTouch = true;
                    // Area mode: the ball drifts toward whichever half of the screen the finger is
                    // on.
                    isBallTouchSlide = false;

                    // タッチした位置をセット
                    ballPosWhenTouch = SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false);

                    Debug.Log("ボールをタッチ");
                }
            }

        }

        if(isBallTouch)
        {
            // Release ends both move modes; the ball stays where it was left.
            if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP, 0))
            {
                // 指を離したとき
                isBallTouch = false;
                isBallTouchSlide = false;
                Debug.Log("指を離したとき");
            }
            else
            {
                if(isBallTouchSlide)
                {
                    // x = start + drag X × length × approach width × 0.004, clamped to lane centre
                    // ± half the approach width; for example a 100-unit drag right with width 2
                    // gives +0.8.
                    SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().transform.SetPositionX(
                                     Mathf.Min(SingletonCustom<MainStageManager>.Instance.GetLanePos.x + SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.5f,
                                          Mathf.Max(SingletonCustom<MainStageManager>.Instance.GetLanePos.x - SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.5f,
                                                                    ballPosWhenTouch.x + SingletonCustom<TouchManager>.Instance.MoveDir(0).x * SingletonCustom<TouchManager>.Instance.MoveLength(0) * SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.4f * 0.01f)));
                    Debug.Log("isBallTouchSlide : true");
                }
                else
                {
                    // Touch X at or right of half of GetWidth moves the ball right, anything left
                    // of it moves it left, at 1 unit per second under the same clamp.
                    if(SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0).x >= SingletonCustom<GlobalCameraManager>.Instance.GetWidth() * 0.5f)
                    {
                        SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().transform.SetPositionX(
                                Mathf.Min( SingletonCustom<MainStageManager>.Instance.GetLanePos.x + SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.5f,
                                          Mathf.Max( SingletonCustom<MainStageManager>.Instance.GetLanePos.x - SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.5f,
                                                                                    SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().transform.position.x +  1f * Time.deltaTime)));
                     }
                     else
                     {
                        SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().transform.SetPositionX(
                                Mathf.Min( SingletonCustom<MainStageManager>.Instance.GetLanePos.x + SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.5f,
                                          Mathf.Max( SingletonCustom<MainStageManager>.Instance.GetLanePos.x - SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.5f,
                                                                                    SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().transform.position.x - 1f * Time.deltaTime)));
                     }
                }

                // Keeps the side arrows centred on the ball's current X.
                ballMoveArrowAnchor.SetPositionX(SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().transform.position.x);


            }
        }

        if(isTouchThrowUI)
        {
            if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP, 0))
            {
                isTouchThrowUI = false;

                // Only a release past PULL_MIN_LENGTH (50) throws; a shorter one cancels and
                // reopens the type panels.
                if(SingletonCustom<TouchManager>.Instance.MoveLength(0) > PULL_MIN_LENGTH)
                {
                    // throwVec is on the ground plane (x, z); moving z into y turns it into a
                    // screen-space direction, so forward (0,0,1) becomes straight up the screen.
                    Vector3 throwVec = throwData.throwVec;
                    throwVec.y = throwVec.z;
                    throwVec.z = 0f;

                    // The screen point is the ball's screen position plus the direction scaled by
                    // the lane's screen length, so a straight throw lands near the lane end's
                    // height.
                    var touchPos = SingletonCustom<MainStageManager>.Instance.StageCamera.WorldToScreenPoint(SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false)) + (throwVec * laneLengthToScreen);

                    Vector2 touchPos2d;
                    touchPos2d.x = touchPos.x;
                    touchPos2d.y = touchPos.y;

                    // レイ作成
                    var ray = RectTransformUtility.ScreenPointToRay(SingletonCustom<MainStageManager>.Instance.StageCamera, touchPos2d);
                    RaycastHit hit;

                    // If the ray hits nothing, the throw goes one unit straight ahead of the ball.
                    Vector3 answerPos = SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false) + Vector3.forward;

                    // レイ発射
                    if(Physics.Raycast(ray, out hit, PULL_MIN_LENGTH, GameDataParams.ConvertLayerMask("ThrowVecCheck")))
                    {
                        answerPos = hit.point;
                    }
                    else
                    {
                        Debug.Log("判定なし");
                    }

                    // The target is flattened to the ball's height so the final direction has no
                    // vertical part.
                    answerPos.y = SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false).y;

                    // The normalized ball-to-target direction replaces throwVec; power and type
                    // are kept from the last drag frame.
                    throwData.throwVec = (answerPos - SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false)).normalized;

                    SingletonPhoton<MainBallManager>.Instance.NowTurnBallThrow(throwData.throwVec, throwData.touchLengthPer, throwData.throwType);

                    // Hiding the UI also reopens every panel and hides the selection circles for
                    // the next show.
                    SetActiveThrowArrow(false);
                }
                else
                {
                    // Cancel path: hides the chosen circle, reopens the panels, turns the others
                    // back on and fades the side arrows in again.
                    throwUiObj[(int)throwData.throwType].circle.gameObject.SetActive(false);
                    PlayPitchTypeObjAnim(true);
                    for(int i = 0; i < throwUiObj.Length; ++i)
                    {
                        if(i != (int)throwData.throwType)
                        {
                            throwUiObj[i].typeObj.SetActive(true);
                        }
                    }

                    FadeInBallMoveArrow(0f);

                }
                // The direction arrow is hidden on release whether or not a throw happened.
                SetActiveBallArrow(false);
            }
            else
            {
                // 上方正面から伸びるようにして
                Vector3 basVec = Vector3.down;

                // 曲がり具合制限値を元に計算
                var restrictAngle = curveRestrictAngle[(int)throwData.throwType];
                // Angle between the drag and straight down, 0 to 180, made negative when the drag
                // points left; for example a drag down and right at 45° gives +45.
                float pdAngle = Vector3.Angle(basVec, SingletonCustom<TouchManager>.Instance.MoveDir(0));

                float sw = 1;
                if(SingletonCustom<TouchManager>.Instance.MoveDir(0).x < 0) sw = -1;
                pdAngle *= sw;

                // The angle is clamped to the type's restrict angle ± 60; no member of this class
                // writes curveRestrictAngle, so its zero defaults give a window of −60 to 60.
                if(pdAngle < restrictAngle - PULL_MAX_ANGLE) pdAngle = restrictAngle - PULL_MAX_ANGLE;
                else if(pdAngle > restrictAngle + PULL_MAX_ANGLE) pdAngle = restrictAngle + PULL_MAX_ANGLE;
                // decVec = (sin a, −cos a) is the clamped pull on screen: a = 0 gives (0, −1), a
                // pull straight down.
                Vector3 decVec = new Vector3(Mathf.Sin(pdAngle * Mathf.Deg2Rad), Mathf.Cos(pdAngle * Mathf.Deg2Rad) * -1f, 0f);

                //判定ゲージ用
                float tuchLength = SingletonCustom<TouchManager>.Instance.MoveLength(0);
                // Drag length is clamped to 50–150, so touchLengthPer below ranges from 1/3 to 1;
                // for example 75 gives 0.5.
                if(tuchLength > PULL_MAX_LENGTH)
                    tuchLength = PULL_MAX_LENGTH;
                else if(tuchLength < PULL_MIN_LENGTH)
                    tuchLength = PULL_MIN_LENGTH;

                // 投球力
                throwData.throwVec.x = -decVec.x;
                // The throw points opposite the pull: a = 30 gives decVec (0.5, −0.866) and
                // throwVec (−0.5, 0, 0.866), forward and to the left.
                throwData.throwVec.y = 0f;
                throwData.throwVec.z = -decVec.y;
                throwData.touchLengthPer = tuchLength / PULL_MAX_LENGTH;

                // The arrow only shows past the minimum length, which matches the release check
                // that decides whether a throw happens.
                if(SingletonCustom<TouchManager>.Instance.MoveLength(0) > PULL_MIN_LENGTH)
                {
                    SetActiveBallArrow(true);
                    // 大きさ調整
                    BallArrowSetting(tuchLength, PULL_MIN_LENGTH, PULL_MAX_LENGTH, decVec);
                }
                else
                {
                    SetActiveBallArrow(false);
                }
            }
        }
    }

    /// <summary>
    /// Aims at the first pin in PinList that is still standing; if every pin is down, the previous
    /// throwVec is reused. Power is full and the selected type is kept.
    /// </summary>
    private void DebugThrow()
    {
        for(int i = 0; i < SingletonCustom<MainStageManager>.Instance.PinList.Length; i++)
        {
            if(!SingletonCustom<MainStageManager>.Instance.PinList[i].IsFall)
            {
                throwData.throwVec = (SingletonCustom<MainStageManager>.Instance.PinList[i].transform.position - SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false)).normalized;
                break;
            }
        }
        // Any height difference is dropped, but the vector is not normalized again.
        throwData.throwVec.y = 0f;
        throwData.touchLengthPer = 1f;

        SingletonPhoton<MainBallManager>.Instance.NowTurnBallThrow(throwData.throwVec, throwData.touchLengthPer, throwData.throwType);

        SetActiveBallArrow(false);
        PlayPitchTypeObjAnim(false);
        FadeOutBallMoveArrow(0f);
        SetActiveThrowArrow(false);
        SetActiveBallArrow(false);
    }

    /// <summary>
    /// 制限時間ダウンによる強制投球
    /// </summary>
    public void TimeUpThrow()
    {
        // Forward is rotated about Y around the origin by a random value from −2 to 2, giving a
        // full-power straight throw close to dead ahead.
        throwData.throwVec = Vector3.forward;
        throwData.throwVec = CalcManager.PosRotation2D(throwData.throwVec, CalcManager.mVector3Zero, Random.Range(-2f, 2f), CalcManager.AXIS.Y);
        throwData.touchLengthPer = 1f;
        throwData.throwType = GameDataParams.ThrowType.STRAIGHT;

        SingletonPhoton<MainBallManager>.Instance.NowTurnBallThrow(throwData.throwVec, throwData.touchLengthPer, throwData.throwType);

        Debug.Log("TimeUpThrow");

        SetActiveThrowArrow(false);
    }

    /// <summary>
    /// Touching this area starts the ball's side drift when the ball itself was not hit.
    /// </summary>
    [SerializeField, Header("ボールタッチエリア")]
    private GameObject      ballMoveTouchArea;

    /// <summary>
    /// One entry per ThrowType, all zero at creation; it sets the centre of the allowed pull-angle
    /// window.
    /// </summary>
    private float[] curveRestrictAngle = new float[(int)GameDataParams.ThrowType.MAX];

    /// <summary>
    /// False while a panel slide tween runs, so panel touches are ignored until
    /// OnCompletePitchTypeObjAnim sets it back.
    /// </summary>
    private bool isCanTouch = true;

    #region 球種UI

    /// <summary>
    /// 球種パネル移動アニメーション
    /// </summary>
    private void PlayPitchTypeObjAnim(bool _isOpen, float _time = 0.1f, float _delay = 0f, GameDataParams.ThrowType _pitchType = GameDataParams.ThrowType.MAX)
    {
        // MAX as the default means "use the current selection".
        if(_pitchType == GameDataParams.ThrowType.MAX) _pitchType = throwData.throwType;

        isCanTouch = false;
        for(int i = 0; i < throwUiObj.Length; ++i)
        {
            // Any running tween on a panel is stopped first so the new slide does not fight a
            // half-finished one.
            iTween.Stop(throwUiObj[i].typeObj.gameObject);
            // Every panel's tween calls OnCompletePitchTypeObjAnim on this object with the same
            // open or closed flag when it ends.
            iTween.MoveTo(throwUiObj[i].typeObj.gameObject,
                iTween.Hash(
                    "x",            _isOpen ? initTypeObjPosX[i] : initTypeObjPosX[(int)_pitchType],
                    "delay",        _delay,
                    "time",         _time,
                    "easetype",     iTween.EaseType.easeOutQuad,
                    "islocal",      true,
                    "oncomplete",   "OnCompletePitchTypeObjAnim",
                    "oncompleteparams",  _isOpen,
                    "oncompletetarget",   this.gameObject
                )
            );
        }
    }

    /// <summary>
    /// After a close, every panel except the selected one is switched off, leaving only the chosen
    /// type visible.
    /// </summary>
    private void OnCompletePitchTypeObjAnim(bool _isOpen)
    {
        if(!_isOpen)
        {
            for(int i = 0; i < throwUiObj.Length; ++i)
            {
                if(i != (int)throwData.throwType)
                {
                    throwUiObj[i].typeObj.SetActive(false) ;
                }
            }
        }
        isCanTouch = true;
    }

    /// <summary>
    /// 球種UI初期化
    /// </summary>
    private void InitPitchTypeObj()
    {
        // 初期マスはストレートに設定
        for(int i = 0; i < throwUiObj.Length; ++i)
        {
            // Each show starts with all panels stacked at the STRAIGHT panel's X, with STRAIGHT in
            // front at z −0.3 and the rest behind at z 3.
            throwUiObj[i].typeObj.transform.SetLocalPositionX(initTypeObjPosX[(int)GameDataParams.ThrowType.STRAIGHT]);
            throwUiObj[i].typeObj.transform.SetLocalPositionZ(i == (int)GameDataParams.ThrowType.STRAIGHT ? -0.3f : 3f);
        }

        PlayGaugeAnim(0.5f);
        // The panels fan out after 0.25 s over 0.2 s, and the gauges start lighting at 0.5 s.
        PlayPitchTypeObjAnim(true, 0.2f, 0.25f, GameDataParams.ThrowType.STRAIGHT);
    }

    #endregion

    #region ゲージ
    /// <summary>
    /// One entry per throw type, set in the Inspector: the touchable panel, its gauge cells and the
    /// selection circle.
    /// </summary>
    [System.Serializable]
    public struct ThrowUiObj
    {
        [Header("球種オブジェクト")]
        public GameObject   typeObj;      
        [Header("ゲージ")]
        public tk2dSprite[] gauge;        
        [Header("選択サークル")]
        public tk2dSprite   circle;       
    }

    /// <summary>
    /// 球種ごとのゲージアニメーション再生
    /// </summary>
    private void PlayGaugeAnim(float _delay = 0f)
    {
        // Every cell turns grey, then lights after its own delay: with a 0.5 s delay, cell 0
        // lights at 0.5 s and cell 3 at 0.65 s.
        for(int i = 0; i < throwUiObj.Length; ++i)
        {
            for(int j = 0; j < throwUiObj[i].gauge.Length; ++j)
            {
                throwUiObj[i].gauge[j].color = new Color(0.5f, 0.5f, 0.5f, 1f);
                StartCoroutine(DelayShowGauge(i, j, j * 0.05f + _delay));
            }
        }
    }

    private IEnumerator DelayShowGauge(int _typeNo, int _no, float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);

        // A type value of n lights cells 0 to n−1; the value is read when the delay ends, so it
        // follows the ball whose turn it is at that moment.
        if(NowPlayerThrowTypeParam[_typeNo] >= _no + 1)
        {
            throwUiObj[_typeNo].gauge[_no].color = gaugeColor[_no];
        }
    }

    /// <summary>
    /// Indexed by cell number, so a gauge may hold at most five cells; entry 0 is the same yellow
    /// used for selection circles.
    /// </summary>
    private Color[]     gaugeColor  = new Color[]{
                                        new Color(0.996f, 0.961f, 0.00f, 1f), // 選択色
                                        new Color(1.000f, 0.682f, 0.00f, 1f), // ゲージ1色目
                                        new Color(1.000f, 0.498f, 0.00f, 1f), // ゲージ2色目
                                        new Color(1.000f, 0.376f, 0.054f,1f), // ゲージ3色目
                                        new Color(1.000f, 0.141f, 0.00f, 1f)  // ゲージ4色目
                                       };

    /// <summary>
    /// ゲージ初期化
    /// </summary>
    public void SetParameterGauge()
    {
        // A type with a non-zero value gets a yellow circle that stays hidden until selected; a
        // zero-value type gets a shown, semi-transparent black circle in front at z −0.3 that
        // covers it.
        for(int i = 0; i < throwUiObj.Length; ++i)
        {
            if(NowPlayerThrowTypeParam[i] != 0)
            {
                throwUiObj[i].circle.color = new Color(0.996f, 0.961f, 0.00f, 1f);
                throwUiObj[i].circle.transform.SetLocalPositionZ(-0.1f);
                throwUiObj[i].circle.gameObject.SetActive(false);
            }
            else
            {
                throwUiObj[i].circle.color = new Color(0f, 0f, 0f, 0.745f);
                throwUiObj[i].circle.transform.SetLocalPositionZ(-0.3f);
                throwUiObj[i].circle.gameObject.SetActive(true);
            }

            // Lights the first n cells at once with no stagger, for example three coloured and the
            // rest grey when the value is 3.
            for(int j = 0; j < throwUiObj[i].gauge.Length; ++j)
            {
                throwUiObj[i].gauge[j].color = new Color(0.5f, 0.5f, 0.5f, 1f);
                if(NowPlayerThrowTypeParam[i] >= j + 1)
                {
                    throwUiObj[i].gauge[j].color = gaugeColor[j];
                }
                else
                {
                    throwUiObj[i].gauge[j].color = new Color(0.5f, 0.5f, 0.5f, 1f);
                }
            }
        }
    }

    #endregion

    #region 投球判定表示

    /// <summary>
    /// 投球判定用UI表示切り替え
    /// </summary>
    /// <param name="_value">真偽</param>
    public void SetActiveThrowArrow(bool _value, bool _standby = false)
    {
        // _standby also puts the side arrows back at local X 0 under their anchor.
        throwBase.gameObject.SetActive(_value);

        if(_standby)
        {
            ballMoveArrowAnchor.SetLocalPositionX(0f);
        }

        // アローが表示時点で
        if(_value)
        {
            // Showing the UI restarts the player number label as well.
            ResetPlayerNoAnimation();

            for(int i = 0; i < ballMoveArrow.Length; ++i)
            {
                // The arrows start fully transparent so the fade-in runs from zero.
                ballMoveArrow[i].color = new Color(1f, 1f, 1f, 0f);
                ballMoveArrow[i].gameObject.SetActive(true);
            }
            FadeInBallMoveArrow(0f);
        }
        else
        {
            for(int i = 0; i < ballMoveArrow.Length; ++i)
            {
                ballMoveArrow[i].gameObject.SetActive(false);
            }
        }

        if(_value)
        {
            // Showing lays out the type panels again; hiding clears all circles and turns every
            // panel back on so the next show starts complete.
            InitPitchTypeObj();
        }
        else
        {
            for(int i = 0; i < throwUiObj.Length; ++i)
            {
                throwUiObj[i].circle.gameObject.SetActive(false);
                throwUiObj[i].typeObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only colour tweens are stopped, so the looping side-to-side move keeps running while the
    /// arrows fade in over one second.
    /// </summary>
    private void FadeInBallMoveArrow(float _delay)
    {
        for(int i = 0; i < ballMoveArrow.Length; i++)
        {
            iTween.Stop(ballMoveArrow[i].gameObject, "color");
            iTween.ColorTo(ballMoveArrow[i].gameObject,
                iTween.Hash(
                    iTween.PARAM_LIST.COLOR, new Color(1f, 1f, 1f, 1f),
                    iTween.PARAM_LIST.DELAY, _delay,
                    iTween.PARAM_LIST.TIME, 1f
                )
            );
        }
    }
    /// <summary>
    /// Same as the fade-in but toward alpha 0; the arrows stay active, only invisible.
    /// </summary>
    private void FadeOutBallMoveArrow(float _delay)
    {
        for(int i = 0; i < ballMoveArrow.Length; i++)
        {
            iTween.Stop(ballMoveArrow[i].gameObject, "color");
            iTween.ColorTo(ballMoveArrow[i].gameObject,
                iTween.Hash(
                    iTween.PARAM_LIST.COLOR, new Color(1f, 1f, 1f, 0f),
                    iTween.PARAM_LIST.DELAY, _delay,
                    iTween.PARAM_LIST.TIME, 1f
                )
            );
        }
    }

    /// <summary>
    /// ボールの投球方向を示す矢印表示切り替え
    /// </summary>
    /// <param name="_value">真偽</param>
    public void SetActiveBallArrow(bool _value)
    {
        // Used both for the drag arrow during aiming and to hide it on release, throw or cancel.
        throwArrow.gameObject.SetActive(_value);
    }

    /// <summary>
    /// ボールの投球方向を示す矢印の設定
    /// </summary>
    /// <param name="_nowLength">現在の長さ</param>
    /// <param name="_minLength">矢印の最小の長さ</param>
    /// <param name="_maxLength">矢印の最大の長さ</param>
    /// <param name="_touchDir">方向</param>
    public void BallArrowSetting(float _nowLength, float _minLength, float _maxLength, Vector3 _touchDir)
    {
        // Y scale = 1.5 / (max − min) × length + 0.25: with 50–150 that is 1.0 at 50 and 2.5 at
        // 150.
        throwArrow.scale = new Vector3(1f, (1.5f / (_maxLength - _minLength)) * _nowLength + 0.25f, 1f);
        // Rotation is the direction's angle in degrees plus 90: a pull straight down, (0, −1),
        // gives −90 + 90 = 0.
        throwArrow.transform.rotation = Quaternion.Euler(0f, 0f, 180f / Mathf.PI * Mathf.Atan2(_touchDir.y, _touchDir.x) + 90f);
    }

    /// <summary>
    /// 球種選択パネルに触れているかどうか
    /// </summary>
    /// <returns>真偽</returns>
    public bool IsTouchPitcherArrow()
    {
        // True from touch-down on an available type panel until the next touch-up.
        return isTouchThrowUI;
    }

    #endregion

    /// <summary>
    /// 指定した球種のX座標初期値を返す
    /// </summary>
    /// <param name="_type">球種</param>
    /// <returns>X座標</returns>
    public float GetPitchTypeObjPosX(GameDataParams.ThrowType _type)
    {
        // Valid only after Init has filled initTypeObjPosX.
        return initTypeObjPosX[(int)_type];
    }

    /// <summary>
    /// Fetched again on every access from the ball whose turn it is; indexed by ThrowType, where 0
    /// marks a locked type and n is the number of lit gauge cells.
    /// </summary>
    private int[] NowPlayerThrowTypeParam => 
                 GameDataParams.GetBallData(SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall().BallNo).GetThrowTypeParam();

    public GameDataParams.ThrowType GetThrowType() => throwData.throwType;

    /// <summary>
    /// Direction is a ground-plane unit vector in x and z, power is a fraction up to 1, and type is
    /// the chosen ThrowType.
    /// </summary>
    public struct ThrowData
    {
        public Vector3  throwVec;              // 投球ベクトル
        public float    touchLengthPer;     // 投球力
        public GameDataParams.ThrowType throwType;        // 投球タイプ
    }
}
