/*
 * Sets up and runs the bowling stage: it spawns pins at anchor points, records which pins fell,
 * moves the stage camera down the lane as the ball travels, and applies stage materials. Init
 * serves local play. InitRealTimeGame spawns this player's pins over Photon, and repeated
 * UpdateMethod calls then wait for the other players' pins and file them into per-player arrays by
 * owner. pinList is the shared working set that CheckPinStop and CheckPinFall read, and
 * PinResetPos may repoint it to the current member's array. isPinFall is filled by CheckPinFall
 * and cleared by PinResetPos, and the fall queries only read it. SetCameraMoveStartData records
 * the pose that MoveCameraWork blends from and ResetCameraPos returns to.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainStageManager : SingletonCustom<MainStageManager> {
    /// <summary>
    /// ピン立てるアンカー
    /// </summary>
    [SerializeField, Header("ピンルートアンカー")]
    Transform pinRootAnchor;
    /// <summary>
    /// One world anchor per pin. Its length sets the size of pinList, isPinFall and the per-player
    /// arrays, so SetPinAnchorList has to run before either init method to take effect.
    /// </summary>
    [SerializeField, Header("ピンアンカーリスト")]
    Transform[] pinAnchorList;

    /// <summary>
    /// Pins the current frame works on. In real-time play it is the same array object as one of the
    /// dummyPinList arrays, so writes through either one are shared.
    /// </summary>
    BowlingPinScript[] pinList;
    BowlingPinScript[,] playerPinList;            
    /// <summary>
    /// Per-player pin arrays for real-time play, where slot N holds player N's pins indexed by
    /// PinNo. The local player's array is filled at init and the others are filled by UpdateMethod.
    /// </summary>
    BowlingPinScript[] dummyPinList_0;
    BowlingPinScript[] dummyPinList_1;
    BowlingPinScript[] dummyPinList_2;
    BowlingPinScript[] dummyPinList_3;
    /// <summary>
    /// Fall state per pin index from the last CheckPinFall; true means fallen.
    /// </summary>
    bool[] isPinFall;
    Vector3[] pinDefLocalPos;       //!< ピンの初期位置(ローカル)

    [SerializeField, Header("３D空間用カメラRootアンカー")]
    Transform stageCameraRoot;      //!< 3D空間用カメラ
    /// <summary>
    /// Camera root world position captured at init; ResetCameraPos returns the root here.
    /// </summary>
    Vector3 cameraPosDef;
    [SerializeField, Header("３D空間用カメラ")]
    Camera stageCamera;             //!< 3D空間用カメラ
    /// <summary>
    /// Z of the camera minus z of the ball spawn anchor, used to place the stop position relative
    /// to the lane end.
    /// </summary>
    float cameraOffset;
    Vector3 cameraMoveStartPos;         //!< カメラ移動開始位置
    /// <summary>
    /// Camera local X angle at the start of the move. MoveCameraWork blends from it and
    /// ResetCameraPos returns to it.
    /// </summary>
    float cameraMoveStartRotX;
    Vector3 cameraMovePos;              //!< カメラ移動位置
    [SerializeField, Header("レーンコライダー")]
    LaneCollider laneCollider;
    Vector3 laneEndPos;                 //!< レーン終端位置
    const float CAMERA_MOVE_INTERVAL = 0.0f;
    /// <summary>
    /// Countdown before MoveCameraWork starts the blend. ResetCameraPos sets it to 0, so the blend
    /// starts on the first MoveCameraWork call after a reset, because 0 minus deltaTime is already
    /// at or below 0.
    /// </summary>
    float cameraMoveInterval;
    bool isCameraMove;
    /// <summary>
    /// Ball position captured when the blend starts; its z is the zero point of the blend progress.
    /// </summary>
    Vector3 ballPosWhenCameraMove;

    [Header("カメラ移動角度")]
    [SerializeField] float cameraMoveRotX = -1.0f;
    [Header("カメラ停止場所オフセット")]
    [SerializeField] float cameraStopOffsetCorr = 1.75f;

    [SerializeField, Header("ステージ生成アンカー")]
    Transform stageCreateAnchor;
    StageData stageData;            //!< ステージ情報

    [SerializeField, Header("机リスト")]
    MeshRenderer[] deskList;
    [SerializeField, Header("レーン")]
    MeshRenderer lane;          //!< レーン

    [SerializeField, Header("レーキ")]
    BowlingRake bowlingRake;

    [SerializeField, Header("アシストマーク色")]
    tk2dSprite[] assistMarkTex;

    Material pinMaterial;
    /// <summary>
    /// Starts true so local play needs no sync. InitRealTimeGame clears it, and UpdateMethod sets
    /// it again once the networked pins are filed.
    /// </summary>
    bool pinSetFlg = true;

    
    // ======================================
    // LaneCollider
    // ======================================
    [System.Serializable]
    public struct LaneCollider {
        /// <summary>
        /// Lane box: its transform and size give the lane end position and GetLaneSize.
        /// </summary>
        [Header("レーン")]
        public BoxCollider center;
        /// <summary>
        /// Approach box, read through GetApproachSize.
        /// </summary>
        [Header("アプローチ")]
        public BoxCollider approach;
    }

    #region accessor

    // ピンリストのゲッター
    public BowlingPinScript[] PinList { get { return pinList; } }

    // ３Dカメラコンポーネントのゲッター
    public Camera StageCamera { get { return stageCamera; } }

    // レーン終端位置のゲッター
    public Vector3 LaneEndPos { get { return laneEndPos; } }
    #endregion

    /// <summary>
    /// True from the start in local play. In real-time play it becomes true only after UpdateMethod
    /// has filed the networked pins.
    /// </summary>
    public bool GetPinSetFlg()
    {
        return pinSetFlg;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(bool _createStage = false)
    {
        // Pins are spawned from the Resources prefab in anchor order, get their index as a name
        // suffix and are initialised, so pinList[i] matches pinAnchorList[i].
        pinList = new BowlingPinScript[pinAnchorList.Length];

        // ピンの生成
        for (int i = 0; i < pinList.Length; i++)
        {
            pinList[i] = (Instantiate(Resources.Load("Object/BowlingPin"), pinAnchorList[i].position, Quaternion.identity, pinRootAnchor) as GameObject).GetComponent<BowlingPinScript>();
            pinList[i].gameObject.name += i;
            pinList[i].Init();
        }

        // A fresh array, so every pin counts as standing until CheckPinFall runs.
        isPinFall = new bool[pinAnchorList.Length];

        // Read after parenting to pinRootAnchor, so these positions are relative to that root.
        pinDefLocalPos = new Vector3[pinList.Length];
        for (int i = 0; i < pinDefLocalPos.Length; i++)
        {
            pinDefLocalPos[i] = pinList[i].transform.localPosition;
        }

        // Lane end is the lane box transform moved forward by half its z size and up by half its y
        // size. For example, transform z 10 with box size z 20 and y 0.2 gives z 20, with y raised
        // by 0.1.
        laneEndPos = laneCollider.center.transform.position;
        laneEndPos.z += laneCollider.center.size.z * 0.5f;
        laneEndPos.y += laneCollider.center.size.y * 0.5f;

        // Read before the camera has moved. For example, camera z -4 with spawn anchor z 0 gives
        // -4.
        cameraOffset = stageCamera.transform.position.z - SingletonPhoton<MainBallManager>.Instance.CreateAnchor.position.z;
        
        cameraPosDef = stageCameraRoot.position;
        cameraMovePos = cameraPosDef;

        // Stop z example: lane end z 20, offset -4 and correction 1.75 give 20 + (-4 × 1.75) = 13.
        // A negative correction keeps the root's current z.
        if(cameraStopOffsetCorr < 0.0f)
        {
            cameraMovePos.z = stageCameraRoot.position.z;
        }
        else
        {
            cameraMovePos.z = laneEndPos.z + cameraOffset * cameraStopOffsetCorr;
        }
            
        // localEulerAngles.x is reported in 0 to 360, so after this substitution the value is no
        // longer negative and later init calls keep it.
        if (cameraMoveRotX < 0.0f)
        {
            cameraMoveRotX = stageCamera.transform.localEulerAngles.x;
        }
        
        // Creates the stage prefab for the saved stage number under the anchor. Desk, lane and pin
        // materials are swapped only where the stage supplies one, tested with Unity's object null
        // check. The assist mark colour is set in every case.
        if (_createStage)
        {
            stageData = SingletonCustom<StageListManager>.Instance.InstantiateObj<StageData>(GameSaveData.GetSelectStageNo(), stageCreateAnchor.transform.position, Quaternion.identity, stageCreateAnchor);
            if (stageData.GetDeskMaterial())
            {
                for (int i = 0; i < deskList.Length; i++)
                {
                    deskList[i].material = stageData.GetDeskMaterial();
                }
            }

            if (stageData.GetLaneMaterial())
            {
                lane.material = stageData.GetLaneMaterial();
            }
            if (stageData.GetPinMaterial())
            {
                for (int i = 0; i < pinList.Length; i++)
                {
                    pinList[i].SetMaterial(stageData.GetPinMaterial());
                }
            }

            for (int i = 0; i < assistMarkTex.Length; i++)
            {
                assistMarkTex[i].color = stageData.GetAssistMarkColor();
            }
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void InitRealTimeGame(bool _createStage = false)
    {
        // Cleared so that UpdateMethod starts polling for networked pins.
        pinSetFlg = false;
        pinList = new BowlingPinScript[pinAnchorList.Length];
        playerPinList = new BowlingPinScript[Scene_RoomMatch.PlayerMax, pinAnchorList.Length];
        dummyPinList_0 = new BowlingPinScript[pinAnchorList.Length];
        dummyPinList_1 = new BowlingPinScript[pinAnchorList.Length];
        dummyPinList_2 = new BowlingPinScript[pinAnchorList.Length];
        dummyPinList_3 = new BowlingPinScript[pinAnchorList.Length];

        // Pins are created through PhotonNetwork so other clients receive copies. PinNo records
        // the anchor index, which UpdateMethod uses as the slot.
        int myInd = Scene_RoomMatch.GetPlayerIndex();
        BowlingPinScript[] pinSelf = new BowlingPinScript[pinAnchorList.Length];
        for (int i = 0; i < pinSelf.Length; i++)
        {
            pinSelf[i] = PhotonNetwork.Instantiate("BowlingPin_RT", pinAnchorList[i].position, Quaternion.identity, 0).GetComponent<BowlingPinScript>();
            pinSelf[i].transform.parent = pinRootAnchor;
            pinSelf[i].gameObject.name += i;
            pinSelf[i].PinNo = i;
            pinSelf[i].Init();
        }

        // This player's pins go into the array for its own player index, and pinList aliases that
        // same array. Only indices 0 to 3 select a slot.
        switch (myInd)
        {
            case 0:
                pinList = dummyPinList_0 = pinSelf;
                break;
            case 1:
                pinList = dummyPinList_1 = pinSelf;
                break;
            case 2:
                pinList = dummyPinList_2 = pinSelf;
                break;
            case 3:
                pinList = dummyPinList_3 = pinSelf;
                break;
        }

        pinDefLocalPos = new Vector3[pinList.Length];
        for (int i = 0; i < pinDefLocalPos.Length; i++)
        {
            pinDefLocalPos[i] = pinList[i].transform.localPosition;
        }

        // stageData here is whatever an earlier Init call created. A stage created below with
        // _createStage only stores its pin material in pinMaterial, and UpdateMethod applies that
        // material to all networked pins.
        if (stageData != null && stageData.GetPinMaterial())
        {
            for (int i = 0; i < pinList.Length; i++)
            {
                pinList[i].SetMaterial(stageData.GetPinMaterial());
            }
        }

        isPinFall = new bool[pinAnchorList.Length];

        // Lane end and camera stop setup are the same as in Init.
        laneEndPos = laneCollider.center.transform.position;
        laneEndPos.z += laneCollider.center.size.z * 0.5f;
        laneEndPos.y += laneCollider.center.size.y * 0.5f;

        cameraOffset = stageCamera.transform.position.z - SingletonPhoton<MainBallManager>.Instance.CreateAnchor.position.z;

        cameraPosDef = stageCameraRoot.position;
        cameraMovePos = cameraPosDef;

        if (cameraStopOffsetCorr < 0.0f)
        {
            cameraMovePos.z = stageCameraRoot.position.z;
        }
        else
        {
            cameraMovePos.z = laneEndPos.z + cameraOffset * cameraStopOffsetCorr;
        }

        if (cameraMoveRotX < 0.0f)
        {
            cameraMoveRotX = stageCamera.transform.localEulerAngles.x;
        }

        if (_createStage)
        {
            stageData = SingletonCustom<StageListManager>.Instance.InstantiateObj<StageData>(GameSaveData.GetSelectStageNo(), stageCreateAnchor.transform.position, Quaternion.identity, stageCreateAnchor);
            if (stageData.GetDeskMaterial())
            {
                for (int i = 0; i < deskList.Length; i++)
                {
                    deskList[i].material = stageData.GetDeskMaterial();
                }
            }

            if (stageData.GetLaneMaterial())
            {
                lane.material = stageData.GetLaneMaterial();
            }

            if (stageData.GetPinMaterial())
            {
                pinMaterial = stageData.GetPinMaterial();

            }

            for (int i = 0; i < assistMarkTex.Length; i++)
            {
                assistMarkTex[i].color = stageData.GetAssistMarkColor();
            }
        }
    }
    /// <summary>
    /// Polls on each call until the pins are filed, then does nothing, because pinSetFlg stays
    /// true.
    /// </summary>
    public void UpdateMethod()
    {
        if (!pinSetFlg)
        {
            // Each pass hides every pin it finds, so none show until the full set is filed.
            BowlingPinScript[] findPin = FindObjectsOfType(typeof(BowlingPinScript)) as BowlingPinScript[];
            foreach (var item in findPin)
            {
                if (item.GetObj().activeSelf)
                    item.GetObj().SetActive(false);
            }
            // Filing waits until the count equals PlayerMax × 10, for example 40 with 4 players,
            // and until no pin still has PinNo -1. Otherwise the method returns and retries on the
            // next call.
            if (findPin.Length == Scene_RoomMatch.PlayerMax * 10)
            {
                

                for (int i = 0; i < findPin.Length; i++)
                {
                    if ( findPin[i].PinNo == -1 )
                        return;
                }

                for (int i = 0; i < findPin.Length; i++)
                {
                    findPin[i].SetMaterial(pinMaterial);
                    findPin[i].GetObj().SetActive(true);

                    // The owner index is the position in playerDataList whose id matches the
                    // PhotonView ownerId. With no match it stays 0.
                    int ownerId = findPin[i].GetComponent<PhotonView>().ownerId;
                    int ownerInd = 0;
                    for (int p = 0; p < Scene_RoomMatch.playerDataList.Count; p++)
                    {
                        if (Scene_RoomMatch.playerDataList[p].id == ownerId)
                        {
                            ownerInd = p;
                            break;
                        }
                    }

                    int pinNo = findPin[i].PinNo;
                    BowlingPinScript[] pinSelf = new BowlingPinScript[pinAnchorList.Length];
                    // Each pin goes into its owner's array at its PinNo. This also writes this
                    // player's own pins back into the slots they already hold.
                    switch (ownerInd)
                    {
                        case 0:
                            dummyPinList_0[pinNo] = findPin[i];
                            dummyPinList_0[pinNo].transform.parent = pinRootAnchor;
                            dummyPinList_0[pinNo].gameObject.name += i;
                            dummyPinList_0[pinNo].Init();
                            break;
                        case 1:
                            dummyPinList_1[pinNo] = findPin[i];
                            dummyPinList_1[pinNo].transform.parent = pinRootAnchor;
                            dummyPinList_1[pinNo].gameObject.name += i;
                            dummyPinList_1[pinNo].Init();
                            break;
                        case 2:
                            dummyPinList_2[pinNo] = findPin[i];
                            dummyPinList_2[pinNo].transform.parent = pinRootAnchor;
                            dummyPinList_2[pinNo].gameObject.name += i;
                            dummyPinList_2[pinNo].Init();
                            break;
                        case 3:
                            dummyPinList_3[pinNo] = findPin[i];
                            dummyPinList_3[pinNo].transform.parent = pinRootAnchor;
                            dummyPinList_3[pinNo].gameObject.name += i;
                            dummyPinList_3[pinNo].Init();
                            break;
                    }
                }

                pinSetFlg = true;
                return;
            }
        }
    }

    /// <summary>
    /// カメラ位置のセット
    /// </summary>
    /// <param name="_pos"></param>
    public void SetStageCameraPosX(float _pos)
    {
        // Moves only the camera root's local x, leaving y and z as they are.
        stageCameraRoot.SetLocalPositionX(_pos);
    }

    /// <summary>
    /// カメラ移動のスタート時のデータ
    /// </summary>
    public void SetCameraMoveStartData()
    {
        // Has to run before MoveCameraWork and ResetCameraPos, which blend from and return to this
        // pose. Until it runs, the angle is 0.
        cameraMoveStartPos = stageCameraRoot.position;
        cameraMoveStartRotX = stageCamera.transform.localEulerAngles.x;
    }

    /// <summary>
    /// カメラ位置の移動
    /// </summary>
    /// <param name="_pos"></param>
    public void SetCameraPos(Vector3 _pos)
    {
        stageCameraRoot.position = _pos;
    }

    /// <summary>
    /// カメラ位置のゲッター
    /// </summary>
    /// <returns></returns>
    public Vector3 GetCameraPos()
    {
        return stageCameraRoot.position;
    }

    /// <summary>
    /// カメラオブジェクトのゲッター
    /// </summary>
    /// <returns></returns>
    public Transform GetCameraRoot()
    {
        return stageCameraRoot;
    }

    /// <summary>
    /// Takes effect at the next init call, where the stop z is computed.
    /// </summary>
    public void SetCameraStopOffsetCorr(float _corr)
    {
        cameraStopOffsetCorr = _corr;
    }

    /// <summary>
    /// ストップ時のカメラ位置のセット
    /// </summary>
    /// <param name="_pos"></param>
    public void SetCameraMovePos(Vector3 _pos)
    {
        // Overrides the stop position computed at init.
        cameraMovePos = _pos;
    }

    /// <summary>
    /// ストップ時のカメラ位置のゲッター
    /// </summary>
    /// <returns></returns>
    public Vector3 GetCameraMovePos()
    {
        return cameraMovePos;
    }

    /// <summary>
    /// カメラのX軸角度のセット
    /// </summary>
    /// <param name="_rot"></param>
    public void SetCameraMoveRotX(float _rot)
    {
        cameraMoveRotX = _rot;
    }

    /// <summary>
    /// カメラのX軸角度のゲッター
    /// </summary>
    /// <returns></returns>
    public float GetCameraMoveRotX()
    {
        return cameraMoveRotX;
    }

    /// <summary>
    /// カメラ位置移動処理
    /// </summary>
    /// <param name="_pos">ボールの位置</param>
    public void MoveCameraWork(Vector3 _pos)
    {
        // Progress t is the ball's z between the blend-start z and that z plus the lane length
        // minus the start's distance from the spawn anchor, clamped to 0..1. For example, start z
        // 2, anchor z 0 and lane size z 18 give the range 2 to 18, so a ball at z 10 gives t 0.5
        // and the root sits halfway to cameraMovePos.
        if(isCameraMove)
        {
            stageCameraRoot.position = Vector3.Lerp(
                                cameraMoveStartPos,
                                cameraMovePos,
                                CalcManager.LimitValue(Mathf.InverseLerp(ballPosWhenCameraMove.z, ballPosWhenCameraMove.z + (GetLaneSize.z - Mathf.Abs(SingletonPhoton<MainBallManager>.Instance.CreateAnchor.transform.position.z - ballPosWhenCameraMove.z)), SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false).z), 0.0f, 1.0f)
                                );
            // The angle uses the same t with LerpAngle, which takes the shorter way round across
            // 0/360.
            stageCamera.transform.SetLocalEulerAnglesX(Mathf.LerpAngle(
                                                                        cameraMoveStartRotX,
                                                                        cameraMoveRotX,
                                CalcManager.LimitValue(Mathf.InverseLerp(ballPosWhenCameraMove.z, ballPosWhenCameraMove.z + (GetLaneSize.z - Mathf.Abs(SingletonPhoton<MainBallManager>.Instance.CreateAnchor.transform.position.z - ballPosWhenCameraMove.z)), SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false).z), 0.0f, 1.0f)));
        }
        else
        {
            // Before the blend starts, this counts down and then captures the ball position as the
            // blend origin.
            cameraMoveInterval -= Time.deltaTime;
            if (cameraMoveInterval <= 0.0f)
            {
                ballPosWhenCameraMove = SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false);
                isCameraMove = true;
            }
        }
    }

    /// <summary>
    /// カメラ位置を初期化
    /// </summary>
    /// <param name="_animationMove"></param>
    public void ResetCameraPos(bool _animationMove = false, float _aniTime = 1.0f)
    {
        // Clearing both makes the next MoveCameraWork call capture a new ball position at once.
        cameraMoveInterval = 0.0f;
        isCameraMove = false;

        if(_animationMove)
        {
            // An animated reset tweens the root back to cameraPosDef and the camera's local X
            // angle to cameraMoveStartRotX over _aniTime seconds with cubic ease-out. Otherwise
            // both snap back.
            iTween.MoveTo(stageCameraRoot.gameObject, iTween.Hash(
                          iTween.PARAM_LIST.X, cameraPosDef.x,
                          iTween.PARAM_LIST.Y, cameraPosDef.y,
                          iTween.PARAM_LIST.Z, cameraPosDef.z,
                          iTween.PARAM_LIST.TIME, _aniTime,
                          iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
            iTween.RotateTo(stageCamera.gameObject, iTween.Hash(
                            iTween.PARAM_LIST.IS_LOCAL, true,
                            iTween.PARAM_LIST.X, cameraMoveStartRotX,
                            iTween.PARAM_LIST.TIME, _aniTime,
                            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
        }
        else
        {
            stageCameraRoot.SetPosition(cameraPosDef.x, cameraPosDef.y, cameraPosDef.z);
            stageCamera.transform.SetLocalEulerAnglesX(cameraMoveStartRotX);
        }
    }

    /// <summary>
    /// With _all, real-time play first tidies the other players' pins, then repoints pinList to the
    /// current member's array and marks every pin as standing. Pins in pinList are then reset or
    /// hidden according to isPinFall.
    /// </summary>
    public void PinResetPos(bool _all = true)
    {
        if(_all)
        {
            if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
            {
                // Other players' pins in slots that were standing at the last CheckPinFall are
                // moved back to their spot, and every one of them is hidden. This has to run
                // before isPinFall is cleared below, because it reads that state.
                int nowMemberNo = SingletonCustom<MainPlayerManager>.Instance.NowMemberNo;
                for (int i = 0; i < pinList.Length; i++)
                {
                    switch (nowMemberNo)
                    {
                        case 0:
                            if (dummyPinList_1[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_1[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_1[i].Hide();
                            }
                            if (dummyPinList_2[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_2[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_2[i].Hide();
                            }
                            if (dummyPinList_3[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_3[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_3[i].Hide();
                            }
                            break;
                        case 1:
                            if (dummyPinList_0[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_0[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_0[i].Hide();
                            }
                            if (dummyPinList_2[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_2[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_2[i].Hide();
                            }
                            if (dummyPinList_3[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_3[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_3[i].Hide();
                            }
                            break;
                        case 2:
                            if (dummyPinList_0[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_0[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_0[i].Hide();
                            }
                            if (dummyPinList_1[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_1[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_1[i].Hide();
                            }
                            if (dummyPinList_3[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_3[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_3[i].Hide();
                            }
                            break;
                        case 3:
                            if (dummyPinList_0[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_0[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_0[i].Hide();
                            }
                            if (dummyPinList_1[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_1[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_1[i].Hide();
                            }
                            if (dummyPinList_2[i] != null)
                            {
                                if (!isPinFall[i])
                                {
                                    dummyPinList_2[i].ResetPos(pinRootAnchor);
                                }
                                dummyPinList_2[i].Hide();
                            }
                            break;
                    }
                }

                // pinList now points at the array of the member whose turn it is, so later checks
                // work on that player's pins.
                switch (nowMemberNo)
                {
                    case 0:
                        pinList = dummyPinList_0;
                        break;
                    case 1:
                        pinList = dummyPinList_1;
                        break;
                    case 2:
                        pinList = dummyPinList_2;
                        break;
                    case 3:
                        pinList = dummyPinList_3;
                        break;
                }
            }

            for (int i = 0; i < isPinFall.Length; i++)
            {
                isPinFall[i] = false;
            }
        }

        // Example with _all false after pins 0 and 3 fell: those two are hidden and the rest are
        // reset. With _all true, every pin is reset.
        for (int i = 0; i < pinList.Length; i++)
        {
            if (_all || !isPinFall[i])
            {
                pinList[i].ResetPos(pinRootAnchor);
            }
            else
            {
                pinList[i].Hide();
            }
        }
    }
    /// <summary>
    /// ピンが止まったかチェック
    /// </summary>
    public void CheckPinStop()
    {
        // Each pin's fall is checked before its stop state.
        for(int i = 0 ; i < pinList.Length ; i++)
        {
            pinList[i].CheckFall();
            pinList[i].CheckMoveStop();
        }
    }

    /// <summary>
    /// ピンが全て止まったかチェックする
    /// </summary>
    public bool IsPinAllStop()
    {
        // Inactive pins do not hold up the result, and an empty list yields true.
        for(int i = 0 ; i < pinList.Length; i++)
        {
            if (!pinList[i].IsStop() && pinList[i].gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 転倒しているか
    /// </summary>
    public void CheckPinFall(bool _gutter)
    {
        // On a gutter, the previous fall state is kept unchanged.
        if (!_gutter)
        {
            for (int i = 0; i < isPinFall.Length; i++)
            {
                isPinFall[i] = pinList[i].IsFall;
            }
        }
    }
    /// <summary>
    /// Returns true for an empty array.
    /// </summary>
    public bool IsPinAllFall()
    {
        for (int i = 0; i < isPinFall.Length; i++)
        {
            if (!isPinFall[i])
            {
                return false;
            }
        }
        return true;
    }
    public bool[] IsPinStand()
    {
        // Returns a new array, so callers can change it without touching isPinFall.
        bool[] isStand = new bool[isPinFall.Length];
        for (int i = 0; i < isPinFall.Length; i++)
        {
            isStand[i] = !isPinFall[i];
        }
        return isStand;
    }

    public int GetPinFallNum()
    {
        int fallNum = 0;
        for (int i = 0; i < isPinFall.Length; i++)
        {
            if (isPinFall[i])   fallNum++;
        }
        return fallNum;
    }

    /// <summary>
    /// Affects only later Init or InitRealTimeGame calls, which size the pin arrays from it.
    /// </summary>
    public void SetPinAnchorList(Transform[] _pinAnchorList)
    {
        pinAnchorList = _pinAnchorList;
    }

    /// <summary>
    /// Returns the rake's own MoveStart value unchanged.
    /// </summary>
    public float RakeMoveStart()
    {
        return bowlingRake.MoveStart();
    }

    public bool IsRakeStop()
    {
        return bowlingRake.IsStop();
    }

    public Vector3 GetLaneSize { get { return laneCollider.center.size; } }
    public Vector3 GetLanePos { get { return laneCollider.center.transform.position; } }
    public Vector3 GetApproachSize { get { return laneCollider.approach.size; } }
}
