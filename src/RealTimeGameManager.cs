/*
 * Runs a networked bowling match over Photon as a state machine that moves through standby,
 * waiting for a throw, waiting for ball and pins to stop, showing the result and resetting the
 * lane. Only the client whose player number matches the current member, or the master client when
 * that member has disconnected, decides transitions. It sends them through ChangeState so every
 * client applies the same state in ChangeState_RPC, and punFlg pauses UpdateMethod between sending
 * such a request and receiving it back. Init must run before GameStart, and UpdateMethod and
 * LateUpdateMethod are plain methods that must be called each frame from outside.
 */
using System.Collections;
using UnityEngine;

public class RealTimeGameManager : SingletonPhoton<RealTimeGameManager>
{
    /// <summary>
    /// Phases of one throw. LANE_RESET and NEXT_THROW are passed through locally on every client
    /// without an RPC.
    /// </summary>
    public enum GameStateType
    {
        THROW_STANDBY,
        THROW_WAIT,
        OBJ_STOP_WAIT,
        THROW_RESULT,
        LANE_RESET,
        NEXT_THROW,
    }

    /// <summary>
    /// Written directly by GameStartReady, ThrowStandby and the LANE_RESET step, and otherwise only
    /// through ChangeState_RPC.
    /// </summary>
    [SerializeField]
    GameStateType gameState;
    public GameStateType GameState { get { return gameState; } set { gameState = value; } }
    public bool CheckGameState(GameStateType _state) { return gameState == _state; }

    public System.Action gameEndCallBack;
    /// <summary>
    /// Seconds the owning client still waits in THROW_RESULT. It is set from the result effect
    /// length and counted down only on that client.
    /// </summary>
    float intervalTime = 0f;
    float effectTime = 0f;
    /// <summary>
    /// The last frame is index frameNum - 1, e.g. 9 when frameNum is 10.
    /// </summary>
    int frameNum = 0;
    /// <summary>
    /// Zero-based frame being played, advanced whenever NextMember returns true.
    /// </summary>
    int playFrameNo = 0;
    public int FrameNum { get { return frameNum; } }
    public int PlayFrameNo { get { return playFrameNo; } }

    [SerializeField, Header("AI")]
    public CpuArtificialIntelligence cpuAi;

    /// <summary>
    /// This client's own player index, compared with NowMemberNo to decide who owns the current
    /// turn.
    /// </summary>
    int playerNum = 0;
    /// <summary>
    /// Set after a ChangeState request is sent, so the state machine stops until the RPC comes back
    /// and clears it.
    /// </summary>
    bool punFlg = false;
    /// <summary>
    /// Counts ConfirmLoad calls; only the master client's count is checked.
    /// </summary>
    int loadedPlayers = 0;
    float signalStartDelayTime = 5f;
    /// <summary>
    /// Seconds the camera stays centered after the ball drifted toward a lane edge.
    /// </summary>
    float cameraInterval = 0f;
    /// <summary>
    /// True only for a timed-out throw, so the result shows the time-over production instead of a
    /// score effect.
    /// </summary>
    bool noThrowFlg = false;
    /// <summary>
    /// Set once a disconnect is handled, so the dialog coroutine starts only once.
    /// </summary>
    bool toSelectFlg = false;

    public void Init(System.Action _gameEndCallBack)
    {
        this.gameEndCallBack = _gameEndCallBack;
        PhotonNetwork.BackgroundTimeout = 2f;

        playerNum = (int)Scene_RoomMatch.playerNum;

        IconMessageManager.Instance.Init(playerNum, IconPushCallBack);

        // Setup continues in a coroutine because it has to wait for the ball data.
        StartCoroutine("_Init");
    }

    IEnumerator _Init()
    {
        // フレーム数
        frameNum = GameDataParams.GetPlayFrameNum(GameSaveData.GetPlayFrameNum());
        playFrameNo = 0;

        MainStageManager.Instance.InitRealTimeGame(true);
        MainPlayerManager.Instance.Init();
        MainBallManager.Instance.InitRealTimeGame();

        Debug.Log("処理を中断");
        // プレイヤーデータのへんようが遅い可能性
        yield return new WaitUntil(() => MainBallManager.Instance.GetBallSetFlg());
        Debug.Log("処理を再開");

        // UI and score are created only after the balls are set, with ScoreManager sized by member
        // count and frame count.
        BallThrowUI.Create(GameUiManager.Instance.transform);
        BallThrowUI.Instance.Init();
        ScoreManager.Instance.Init(MainPlayerManager.Instance.MemberNum, frameNum, false);
    }

    public void GameStart()
    {
        MainBallManager.Instance.BallStandby();
        MainStageManager.Instance.PinResetPos(true);
        gameState = GameStateType.THROW_STANDBY;

        // Every client sends ConfirmLoad to all clients, itself included; the master counts the
        // calls in THROW_STANDBY via CheckLoaded.
        photonView.RPC("ConfirmLoad", PhotonTargets.All);
    }

    void CheckLoaded()
    {
        // Ready when one ConfirmLoad has arrived per player in the room, e.g. 3 calls for 3
        // players.
        bool isLoaded = loadedPlayers == PhotonNetwork.room.PlayerCount;
        if (isLoaded)
        {
            // A start time half a second ahead on the shared server clock lets every client begin
            // at the same moment despite differing RPC delay.
            double goTime = PhotonNetwork.time;
            goTime += 0.5d;
            photonView.RPC("StartCountdown", PhotonTargets.All, goTime);
            // Resetting to zero stops later THROW_STANDBY frames from sending the countdown again.
            loadedPlayers = 0;
        }
    }

    [PunRPC]
    public void ConfirmLoad()
    {
        loadedPlayers++;
    }

    [PunRPC]
    public void StartCountdown(double _time)
    {
        // Turns the shared start time into a local delay, e.g. a start of 100.5 received at 100.2
        // gives 0.3 seconds.
        double remainingTime = _time - PhotonNetwork.time;

        signalStartDelayTime = (float)remainingTime;
        StartCoroutine(GameStartReady(signalStartDelayTime));
    }

    IEnumerator GameStartReady(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        // 前もって操作できるように
        if (MainPlayerManager.Instance.IsPlayer(MainPlayerManager.Instance.NowMemberNo) ||
            !(Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect))
        {
            BallThrowUI.Instance.SetActiveThrowArrow(true, true);
            BallThrowUI.Instance.SetParameterGauge();
        }

        // The turn banner with the thrower's name shows only with two or more members and only
        // before a turn's first ball.
        if (MainPlayerManager.Instance.MemberNum >= 2 && MainPlayerManager.Instance.NowThrowNo == 0)
        {
            GameUiManager.Instance.PlayTurnProduction();
            GameUiManager.Instance.StartProductionUserData(
                Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].achieve,
                Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].name);
        }

        // Set directly rather than through an RPC, since every client runs this coroutine after
        // the same countdown.
        gameState = GameStateType.THROW_WAIT;
        TimeManager.Instance.CountStart();

        // セリフ
        GameUiManager.Instance.PlayHelpBalloon();
    }

    IEnumerator DisConnect()
    {
        toSelectFlg = true;
        DM.Instance.OpenDialog(
                DM.PARAM_LIST.DIALOG_TEXT, "接続が切れました" + System.Environment.NewLine + "対戦を終了します");
        // Keeps the dialog up for three seconds before returning to the room match scene.
        yield return new WaitForSeconds(3f);

        SceneManager.Instance.NextScene(SceneManager.SceneType.ROOM_MATCH, LoadingManager.FADE_TYPE.OUT, false, 0f);
    }

    /// <summary>
    /// 誰かのリタイア
    /// </summary>
    IEnumerator Disqualification()
    {
        DM.Instance.OpenDialog(
                DM.PARAM_LIST.DIALOG_TEXT, "相手がリタイアになりました" + System.Environment.NewLine + "対戦を終了します");
        yield return new WaitForSeconds(3f);

        SceneManager.Instance.NextScene(SceneManager.SceneType.ROOM_MATCH, LoadingManager.FADE_TYPE.OUT, false, 0f);
    }

    /// <summary>
    /// Checks for disconnection first, then advances the state machine unless a requested state
    /// change is still in flight.
    /// </summary>
    public void UpdateMethod()
    {
        // デバッグ　通信切断
        if (Input.GetKeyDown(KeyCode.A))
        {
            PhotonNetwork.Disconnect();
        }

        // 切断確認
        if (!toSelectFlg)
        {
            if (PhotonNetwork.connectionState == ConnectionState.Disconnected || PhotonNetwork.connectionState == ConnectionState.Disconnecting)
            {
                // The coroutine sets toSelectFlg before its first yield, so later frames do not
                // start it again.
                StartCoroutine("DisConnect");
            }
        }

        // Stage updates keep running even while punFlg pauses the state machine.
        MainStageManager.Instance.UpdateMethod();

        // 処理中断
        if (punFlg == true)
        {
            return;
        }

        switch (gameState)
        {
            case GameStateType.THROW_STANDBY:
                // Only the master counts loads and starts the countdown.
                if (PhotonNetwork.isMasterClient)
                {
                    CheckLoaded();
                }
                noThrowFlg = false;
                break;

            case GameStateType.THROW_WAIT:
                {
                    MainPlayerManager.Instance.UpdateMethod();
                    noThrowFlg = false;

                    // 左右に寄っている場合
                    if (cameraInterval > 0f)
                    {
                        cameraInterval -= Time.deltaTime;
                    }

                    // Past 0.6 on either side the camera centers and holds for 1.5 seconds. For
                    // example, a ball at 0.7 that then returns to 0.3 keeps the camera at 0 until
                    // the hold runs out, after which the camera follows x = 0.3.
                    if (MainBallManager.Instance.GetNowTurnBallPos(true).x > 0.6f ||
                        MainBallManager.Instance.GetNowTurnBallPos(true).x < -0.6f)
                    {
                        cameraInterval = 1.5f;
                        MainStageManager.Instance.SetStageCameraPosX(0f);
                    }
                    else
                    {
                        if(cameraInterval <= 0f)
                        {
                            MainStageManager.Instance.SetStageCameraPosX(MainBallManager.Instance.GetNowTurnBallPos(true).x);
                        }
                        else
                        {
                            MainStageManager.Instance.SetStageCameraPosX(0f);
                        }
                    }

                    // 時間内に投げなかった
                    if (TimeManager.Instance.TimeOut())
                    {
                        // Only the turn's owner records the foul, locally and through AddFoulCnt
                        // to the others, so each client counts it once.
                        bool nowPlayer = ((MainPlayerManager.Instance.NowMemberNo == playerNum) ||
                                (PhotonNetwork.isMasterClient && !Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect));
                        if (nowPlayer)
                        {
                            ScoreManager.Instance.AddFoulCnt(MainPlayerManager.Instance.NowMemberNo);
                            photonView.RPC("AddFoulCnt", PhotonTargets.Others, MainPlayerManager.Instance.NowMemberNo);

                            MainStageManager.Instance.SetCameraMoveStartData();

                            noThrowFlg = true;

                            ChangeState((int)GameStateType.THROW_RESULT, MainStageManager.Instance.IsPinStand(), MainBallManager.Instance.IsGutter, noThrowFlg);

                            BallThrowUI.Instance.SetActiveThrowArrow(false, false);
                        }

                        // Runs on every client; with counting stopped TimeOut returns false, so
                        // the timeout is not handled twice.
                        TimeManager.Instance.CountEnd();
                    }
                }
                break;

            case GameStateType.OBJ_STOP_WAIT:
                TimeManager.Instance.CountEnd();

                // Every client simulates friction and follows the ball with the camera, but only
                // the owner decides when motion has ended.
                MainBallManager.Instance.UpdateDynamicFriction();
                MainStageManager.Instance.MoveCameraWork(MainBallManager.Instance.GetNowTurnBallPos(false));

                // 本人
                if (MainPlayerManager.Instance.NowMemberNo == playerNum ||
                    (PhotonNetwork.isMasterClient && !Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect))
                {
                    // ボールとピンの動きが止まった場合
                    MainBallManager.Instance.CheckBallStop();
                    MainStageManager.Instance.CheckPinStop();

                    // ボールがとまった
                    if (MainBallManager.Instance.CheckBallState(MainBallManager.BallState.HOLE) ||
                        MainBallManager.Instance.CheckBallState(MainBallManager.BallState.STOP))
                    {
                        // ピンがとまった
                        if (MainStageManager.Instance.IsPinAllStop() == true)
                        {
                            // Pin standing and gutter status from the owner's simulation are sent
                            // along with the new state.
                            ChangeState((int)GameStateType.THROW_RESULT, MainStageManager.Instance.IsPinStand(), MainBallManager.Instance.IsGutter, false);
                            punFlg = true;
                        }
                    }
                }
                break;

            case GameStateType.THROW_RESULT:
                //  本人
                if (MainPlayerManager.Instance.NowMemberNo == playerNum ||
                    (PhotonNetwork.isMasterClient && !Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect))
                {
                    MainStageManager.Instance.CheckPinStop();

                    // intervalTime was set to the result effect length in ChangeState_RPC, so the
                    // next step waits for both the effect and the rake to finish.
                    intervalTime -= Time.deltaTime;

                    if(intervalTime <= 0f && MainStageManager.Instance.IsRakeStop())
                    {
                        if (CheckGameEnd())
                        {
                            Debug.Log("全フレーム終了");
                            // AllViaServer also delivers End to this client, so the end callback
                            // runs on every client.
                            photonView.RPC("End", PhotonTargets.AllViaServer);
                            punFlg = true;
                        }
                        else if (MainPlayerManager.Instance.NowMemberNo == playerNum ||
                            (PhotonNetwork.isMasterClient && !Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect))
                        {
                            // LANE_RESET then leads to NEXT_THROW and ThrowStandby on every
                            // client.
                            ChangeState((int)GameStateType.LANE_RESET, null, false, false);

                            punFlg = true;
                        }
                    }
                }
                break;

            case GameStateType.LANE_RESET:
                // No RPC is needed, because each client moves on by itself after applying
                // LANE_RESET.
                gameState = GameStateType.NEXT_THROW;
                break;

            case GameStateType.NEXT_THROW:
                // ThrowStandby sets THROW_WAIT before returning, so this case runs once per throw.
                ThrowStandby();
                break;
        }
    }

    public void LateUpdateMethod()
    {
        MainBallManager.Instance.LateUpdateMethod();
    }

    /// <summary>
    /// True when ScoreManager reports every member finished; with zero members it returns true.
    /// </summary>
    public bool CheckGameEnd()
    {
        for (int i = 0; i < MainPlayerManager.Instance.MemberNum; i++)
        {
            if (!ScoreManager.Instance.IsPlayFinish(i))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Each client runs this itself to pick the next thrower and reset the pins, working from its
    /// own score and player data.
    /// </summary>
    public void ThrowStandby()
    {
        gameState = GameStateType.THROW_STANDBY;

        MainBallManager.Instance.GetNowTurnBall().ResetPos(false);
        MainBallManager.Instance.GetNowTurnBall().gameObject.SetActive(false);
        MainStageManager.Instance.ResetCameraPos(false, 1f);

        // ピンセット、ボールセットは投げた直後

        // リタイアしているプレイヤー 通信が途切れた
        if (ScoreManager.Instance.IsDisqualification(MainPlayerManager.Instance.NowMemberNo) ||
            !(Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect))
        {
            // Skipped members give up their turn at once, and a true result from NextMember
            // advances the frame.
            if (MainPlayerManager.Instance.NextMember())
            {
                playFrameNo++;
            }

            MainStageManager.Instance.PinResetPos(true);
        }
        // 最後のフレームの場合
        else if (playFrameNo == (frameNum - 1))
        {
            // In the last frame the second ball always follows the first, and the pins are fully
            // reset only when all of them fell.
            if (MainPlayerManager.Instance.NowThrowNo == 0)
            {
                MainPlayerManager.Instance.NextBall();
                MainStageManager.Instance.PinResetPos(MainStageManager.Instance.IsPinAllFall());
            }
            else if (MainPlayerManager.Instance.NowThrowNo < 2 && ScoreManager.Instance.IsCanThreeThrow(MainPlayerManager.Instance.NowMemberNo))
            {
                // A third ball is given only when ScoreManager allows it, again with a full reset
                // only if all pins fell.
                MainPlayerManager.Instance.NextBall();
                MainStageManager.Instance.PinResetPos(MainStageManager.Instance.IsPinAllFall());
            }
            else
            {
                // Otherwise the turn passes to the next member with a full rack.
                if (MainPlayerManager.Instance.NextMember())
                {
                    playFrameNo++;
                }

                MainStageManager.Instance.PinResetPos(true);
            }
        }
        else
        {
            // 同一人物の2回目の場合
            if (MainPlayerManager.Instance.NowThrowNo == 0 && !MainStageManager.Instance.IsPinAllFall())
            {
                Debug.Log("次のボール");
                // The standing pins are kept for the second ball; when all pins fell, or the
                // second ball is done, the turn passes on.
                MainPlayerManager.Instance.NextBall();
                MainStageManager.Instance.PinResetPos(false);
            }
            else
            {
                Debug.Log("次のプレイヤー : " + MainPlayerManager.Instance.NowMemberNo);
                if (MainPlayerManager.Instance.NextMember())
                {
                    playFrameNo++;
                }

                Debug.Log("次のプレイヤー : " + MainPlayerManager.Instance.NowMemberNo);
                MainStageManager.Instance.PinResetPos(true);
            }
        }

        // 最初のプレイヤー
        int playerNo = 0;

        // Finds the lowest index that is still connected with fewer than three fouls, falling back
        // to 0 when none qualify.
        for (int i = 0; i < Scene_RoomMatch.playerDataList.Count; i++)
        {
            // 1番上のプレイヤー
            if (Scene_RoomMatch.playerDataList[i].connect && ScoreManager.Instance.GetFoulCnt(i) < 3)
            {
                playerNo = i;
                break;
            }
        }

        // 1ゲームEND
        if (MainPlayerManager.Instance.NowMemberNo == playerNo)
        {
            // When the turn comes back to that first member, every member's frame position is
            // updated to playFrameNo.
            for (int i = 0; i < MainPlayerManager.Instance.MemberNum; i++)
                ScoreManager.Instance.UpdateFramePos(i, playFrameNo);
        }

        MainBallManager.Instance.BallStandby();
        // A first ball or a fully cleared lane shows all pins; otherwise only those still standing
        // are shown.
        if (MainPlayerManager.Instance.NowThrowNo == 0 ||
             MainStageManager.Instance.IsPinAllFall())
        {
            GameUiManager.Instance.SetInitRemainingPins();
        }
        else
        {
            GameUiManager.Instance.SetRemainingPins(MainStageManager.Instance.IsPinStand());
        }

        if (MainPlayerManager.Instance.MemberNum >= 2 && MainPlayerManager.Instance.NowThrowNo == 0)
        {
            GameUiManager.Instance.PlayTurnProduction();
            GameUiManager.Instance.StartProductionUserData(
                Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].achieve,
                Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].name);
        }

        // Throw controls open for the local player, and also when the current member has
        // disconnected.
        if (MainPlayerManager.Instance.IsPlayer(MainPlayerManager.Instance.NowMemberNo) ||
            !(Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect))
        {
            BallThrowUI.Instance.SetActiveThrowArrow(true, true);
            BallThrowUI.Instance.SetParameterGauge();
        }

        TimeManager.Instance.CountStart();

        // Set last, so UpdateMethod sees THROW_WAIT only after the timer and UI are ready.
        gameState = GameStateType.THROW_WAIT;
    }

    /// <summary>
    /// The camera start is stored on every client, but only the turn's owner requests OBJ_STOP_WAIT
    /// and pauses itself.
    /// </summary>
    public void BallThrow()
    {
        MainStageManager.Instance.SetCameraMoveStartData();

        bool nowPlayer = ((MainPlayerManager.Instance.NowMemberNo == playerNum) ||
                (PhotonNetwork.isMasterClient && !Scene_RoomMatch.playerDataList[MainPlayerManager.Instance.NowMemberNo].connect));
        if (nowPlayer)
        {
            ChangeState((int)GameStateType.OBJ_STOP_WAIT, null, false, false);
            punFlg = true;
        }
    }

    public void IconPushCallBack(int _iconNo)
    {
        // Sends this client's own player index so the others show the icon for the right player.
        photonView.RPC("ShowIcon", PhotonTargets.Others, playerNum, _iconNo);
    }

    [PunRPC]
    public void RakeMoveStart()
    {
        MainStageManager.Instance.RakeMoveStart();
    }

    /// <summary>
    /// Keeps the RPC handlers from indexing outside playerDataList.
    /// </summary>
    bool IsValidPlayerNo(int _player)
    {
        return _player >= 0 && _player < Scene_RoomMatch.playerDataList.Count;
    }

    [PunRPC]
    public void AddFoulCnt(int _player)
    {
        if (!IsValidPlayerNo(_player))
        {
            return;
        }

        ScoreManager.Instance.AddFoulCnt(_player);

        // The entry is read, changed and stored back, so the disqualification flag sticks even if
        // the list holds a value type.
        var data = Scene_RoomMatch.playerDataList[_player];
        data.disqualification = ScoreManager.Instance.IsDisqualification(_player);
        Scene_RoomMatch.playerDataList[_player] = data;
    }

    [PunRPC]
    public void ShowIcon(int _player, int _iconNo)
    {
        if (!IsValidPlayerNo(_player))
        {
            return;
        }

        IconMessageManager.Instance.ShowIcon(_player, _iconNo);
    }

    public void ChangeState(int _state, bool[] _pinFlg, bool _gutterFlg, bool _noThorwFlg)
    {
        // AllViaServer routes the change through the server to every client, the sender included,
        // so all apply it in the same order and the sender's punFlg is cleared when it arrives.
        photonView.RPC("ChangeState_RPC", PhotonTargets.AllViaServer, _state, _pinFlg, _gutterFlg, _noThorwFlg);
    }

    [PunRPC]
    void ChangeState_RPC(int _state, bool[] _pinFlg, bool _gutterFlg, bool _noThorwFlg)
    {
        // Ignores integers that name no state.
        if (!System.Enum.IsDefined(typeof(GameStateType), _state))
        {
            return;
        }

        // 処理を飛ばす
        if ((int)gameState == _state)
        {
            return;
        }

        gameState = (GameStateType)_state;

        switch (gameState)
        {
            case GameStateType.THROW_STANDBY:
                break;


            case GameStateType.THROW_WAIT:
                // Ball position is synced while aiming and after a lane reset, and released once
                // the ball is thrown.
                MainBallManager.Instance.GetNowTurnBall().syncPosFlg = true;
                break;


            case GameStateType.OBJ_STOP_WAIT:
                // Slides the score panel up out of view over 1 second while the ball rolls;
                // THROW_RESULT slides it back to 0.
                iTween.MoveTo(ScoreManager.Instance.gameObject, iTween.Hash(
                iTween.PARAM_LIST.IS_LOCAL, true,
                iTween.PARAM_LIST.Y, 500f,
                iTween.PARAM_LIST.TIME, 1f));

                // ボール固定解除
                MainBallManager.Instance.GetNowTurnBall().syncPosFlg = false;
                // Removing all constraints hands the ball over to physics.
                MainBallManager.Instance.GetNowTurnBall().rigid.constraints = RigidbodyConstraints.None;

                // タイマー停止
                TimeManager.Instance.CountEnd();

                // カメラ位置の更新
                MainStageManager.Instance.SetCameraMoveStartData();
                break;


            case GameStateType.THROW_RESULT:
                // ピンの倒れ具合をチェック
                MainStageManager.Instance.CheckPinFall(MainBallManager.Instance.IsGutter);

                // スコアの設定 ピンが倒れたか確認後
                ScoreManager.Instance.SetScore(MainPlayerManager.Instance.NowMemberNo, playFrameNo, MainPlayerManager.Instance.NowThrowNo,
                    MainStageManager.Instance.IsPinStand(), _gutterFlg);

                // ピンセットアップの動きを始める フレーム終了か 1投目終了
                if ((playFrameNo == (frameNum - 1) && (MainPlayerManager.Instance.NowThrowNo == 2 ||
                    (MainPlayerManager.Instance.NowThrowNo == 1 && !ScoreManager.Instance.IsCanThreeThrow(MainPlayerManager.Instance.NowMemberNo)) ||
                    MainStageManager.Instance.IsPinAllFall())) ||
                    (playFrameNo != (frameNum - 1) && (
                   MainPlayerManager.Instance.NowThrowNo >= 1 || MainStageManager.Instance.IsPinAllFall() || ScoreManager.Instance.IsPlayFinish(MainPlayerManager.Instance.NowMemberNo))
                   ))
                {
                    // The rake runs when the lane is done. In the last frame that is after the
                    // third ball, after the second when no third is allowed, or when all pins
                    // fell. In other frames it is after any later ball, when all pins fell, or
                    // when the member has finished, so a first ball that leaves pins standing in
                    // frame 3 starts no rake.
                    MainStageManager.Instance.RakeMoveStart();
                }

                // Reset before the effect length is applied below.
                intervalTime = 0f;


                if (!_noThorwFlg)
                {
                    //リザルトエフェクトを開始する
                    effectTime
                        = GameUiManager.Instance.PlayThrowResultEffect(playFrameNo, MainPlayerManager.Instance.NowThrowNo,
                                ScoreManager.Instance.GetScoreData(MainPlayerManager.Instance.NowMemberNo), playFrameNo == FrameNum - 1);
                }
                else
                {
                    // カメラをアウトプットに移動
                    MainStageManager.Instance.SetCameraMoveStartData();
                    // Production 1 when the foul has disqualified the member, otherwise 0.
                    if (ScoreManager.Instance.IsDisqualification(MainPlayerManager.Instance.NowMemberNo))
                    {
                        GameUiManager.Instance.PlayTimeOverProduction(1);
                    }
                    else
                    {
                        GameUiManager.Instance.PlayTimeOverProduction(0);
                    }
                }

                // Brings the score panel back into view.
                iTween.MoveTo(ScoreManager.Instance.gameObject, iTween.Hash(
                iTween.PARAM_LIST.IS_LOCAL, true,
                iTween.PARAM_LIST.Y, 0f,
                iTween.PARAM_LIST.TIME, 1f));

                // The owner then waits at least the effect length, e.g. 2.5 seconds for an effect
                // that returns 2.5.
                if (effectTime >= intervalTime)
                {
                    intervalTime = effectTime;
                }
                break;


            case GameStateType.LANE_RESET:
                MainBallManager.Instance.GetNowTurnBall().syncPosFlg = true;
                break;


            case GameStateType.NEXT_THROW:
                break;
        }

        // Clears the pause set by the client that requested this change.
        punFlg = false;
    }

    [PunRPC]
    void End()
    {
        // Stops ball handling before handing control to the end callback given to Init.
        MainBallManager.Instance.ChangeNone();

        gameEndCallBack();
    }
}
