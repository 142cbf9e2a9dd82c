/*
 * Tracks one bowling pin through a roll. Init stores its starting local position, sets the center
 * of mass and moves the shadow sprite under the pin's parent; ResetPos returns the pin upright
 * with flags cleared and makes it active again. Callers poll CheckFall to judge from lane bounds,
 * tilt and height whether the pin is down. They poll CheckMoveStop to judge whether it has
 * settled, by speed or by time spent while the ball manager reports HOLE or STOP. Collision and
 * trigger callbacks play pin sounds (sent to others by RPC in realtime mode), push pins leaving
 * the ball, and mark pins hitting gutter, desk or hole as down.
 */
using UnityEngine;

public class BowlingPinScript : Photon.PunBehaviour {

    //リジッドボディ
    [SerializeField]
    [Header("リジッドボディ")]
    private Rigidbody rigid;
    public Rigidbody Rigid
    {
        get { return rigid; }
    }

    //オブジェクト
    [SerializeField]
    [Header("オブジェクト")]
    private GameObject obj;

    //開始位置
    private Vector3 defLocalPos;

    //倒れているかどうか
    [SerializeField]
    private bool isFall = false;
    public bool IsFall
    {
        get { return isFall; }
    }

    //ピンの番号
    [SerializeField]
    private int pinNo = 0;
    public int PinNo
    {
        get { return pinNo; }
        set { pinNo = value; }
    }

    //動きが止まったか
    private bool isMoveStop = false;
    public bool IsMoveStop
    {
        get { return isMoveStop; }
    }

    //動きが止まったときの時間
    private float stopTime = 0.0f;

    /// <summary>
    /// radius is the margin added to lane bounds in CheckFall and in the ball-hit sound range.
    /// pinRadius is only exposed through PinRadius.
    /// </summary>
    private readonly float radius = 0.12f;
    private float pinRadius = 0.07f;
    public float PinRadius
    {
        get { return pinRadius; }
    }

    //ボールに当たったフラグ
    private bool isBallHit = false;
    public bool IsBallHit
    {
        get { return isBallHit; }
    }

    //ボールからレーキが当たった時のフラグ
    private bool isRakeHit = false;

    //メッシュレンダラー
    private MeshRenderer meshRenderer;

    /// <summary>
    /// Fetches the renderer on first use, so SetMaterial works without Init having run.
    /// </summary>
    private MeshRenderer MeshRenderer
    {
        get
        {
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }

            return meshRenderer;
        }
    }

    //マテリアル変更
    public void SetMaterial(UnityEngine.Material _mat)
    {
        MeshRenderer.material = _mat;
    }




    //影
    [SerializeField]
    [Header("影")]
    private tk2dSpriteController shadow;

    /// <summary>
    /// Seconds a pin may keep moving while the ball is in HOLE or STOP before CheckMoveStop treats
    /// it as stopped.
    /// </summary>
    private float STOP_TIME = 3.0f;



    public GameObject GetObj()
    {
        return obj;
    }

    public GameObject GetShadow()
    {
        return shadow.gameObject;
    }

    //初期化
    public void Init()
    {
        // Places the center of mass 0.2 units along local y. The shadow is moved to the pin's
        // parent so it does not rotate with the pin; ResetPos and CheckMoveStop move it under the
        // pin in x and z while keeping its own height.
        rigid.centerOfMass = new Vector3(0.0f, 0.2f, 0.0f);
        defLocalPos = transform.localPosition;
        shadow.transform.parent = transform.parent;
    }


    //位置の初期化
    public void ResetPos(Transform _parent = null)
    {
        // A new parent is applied first, so defLocalPos is then read in that parent's space.
        if (_parent != null) { transform.parent = _parent; }
        rigid.velocity = CalcManager.mVector3Zero;
        rigid.angularVelocity = CalcManager.mVector3Zero;

        //物理挙動を有効にする
        rigid.isKinematic = false;

        //位置をリセット
        transform.localPosition = defLocalPos;

        //角度をリセット
        transform.SetLocalEulerAngles(0.0f, 0.0f, 0.0f);

        //初期化
        isFall = false;
        isBallHit = false;
        isRakeHit = false;
        isMoveStop = false;
        stopTime = 0.0f;
        // Restores the shadow's alpha, which HideShadow fades to 0.
        shadow.ColorA = 0.5019608f;
        shadow.transform.SetPosition(transform.position.x, shadow.transform.position.y, transform.position.z);

        //最初から表示されてなかった場合に表示するようにする
        gameObject.SetActive(true);
    }

    //非表示にしておく(ヘッドピンを利用するために残す)
    public void Hide()
    {
        // A hidden pin stays in use and is made active again by ResetPos.
        shadow.ColorA = 0.0f;
        gameObject.SetActive(false);
    }

    //倒す
    public void Fall()
    {
        // Marks the pin down with no bounds check, unlike CheckFall.
        isFall = true;

        //影を隠す
        HideShadow();
    }

    //動きが止まったかをチェックする
    public void CheckMoveStop()
    {
        //影の位置をピンに合わせる
        shadow.transform.SetPosition(transform.position.x, shadow.transform.position.y, transform.position.z);

        //動きが止まっていない時
        if (isMoveStop == false)
        {
            //球が穴に入っている状態
            //球が止まっている状態
            if (SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.HOLE) ||
                SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.STOP))
            {
                //タイムを加算
                stopTime += Time.deltaTime;

                //一定の時間以上だったら
                if (stopTime >= STOP_TIME)
                {
                    //タイムをリセット
                    stopTime = 0.0f;

                    //動きを止める
                    isMoveStop = true;
                }
            }

            //動きが止まったから
            if (rigid.velocity.magnitude <= 0.0025f)
            {
                // Independent of ball state, any speed at or below 0.0025 marks the pin stopped.
                // Otherwise, with the ball in STOP and the pin still sliding, it is marked stopped
                // once 3 seconds of frame time have accumulated. Only a ball or pin collision or
                // ResetPos clears the flag again.
                isMoveStop = true;
            }
        }
    }

    //レーン内にピンがあるかをチェックする
    public void CheckFall()
    {
        //まだ倒れていない時
        if (isFall == false)
        {
            // The pin counts as down if any test holds. Those tests are: local x beyond half the
            // lane width plus 1.1 × radius (lane width 1.05 gives 0.525 + 0.132 = 0.657), world z
            // past lane end plus the same margin, world x or z tilt between 15 and 345 degrees, or
            // height at or below the lane. Once set, the check is skipped until ResetPos.
            if (Mathf.Abs(transform.localPosition.x) > SingletonCustom<MainStageManager>.Instance.GetLaneSize.x * 0.5f + radius * 1.1f ||
                transform.position.z > SingletonCustom<MainStageManager>.Instance.LaneEndPos.z + radius * 1.1f ||

                //現在x軸が少しだけしか回転してはいけないので、それ以外の回転をしてしまっていたら倒れていると判定する
                (15.0f < transform.rotation.eulerAngles.x && transform.rotation.eulerAngles.x < 345.0f) ||
                (15.0f < transform.rotation.eulerAngles.z && transform.rotation.eulerAngles.z < 345.0f) ||
                transform.position.y <= SingletonCustom<MainStageManager>.Instance.GetLanePos.y)
            {
                isFall = true;
                if (isFall == true)
                {
                    HideShadow();
                }
            }
        }
    }

    //影を隠す
    private void HideShadow()
    {
        // Fades the shadow to transparent black over 0.2 seconds.
        iTween.ColorTo(shadow.gameObject, iTween.Hash(iTween.PARAM_LIST.COLOR, new Color(0.0f, 0.0f, 0.0f, 0.0f), iTween.PARAM_LIST.TIME, 0.2f));
    }

    //止まっているかどうかを取得
    public bool IsStop()
    {
        return isMoveStop;
    }

    //ピンに球が当たったSE再生(RPC)
    [PunRPC]
    private void SE_PIN_SHOT()
    {
        // Invoked on other clients so they hear a pin-shot sound that the sender played locally.
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_SHOT);
    }

    //オブジェクト同士が当たった時に呼び出す
    private void OnCollisionEnter(Collision _col)
    {
        //もう止まっている状態だったら発動しない
        if (SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.NONE)) { return; }

        //いずれかのピンが動いたら発動
        if (_col.gameObject.tag == "Ball" ||
            _col.gameObject.tag == "BowlingPin")
        {
            // Unless the manager reports NONE (handled by the early return), any ball or pin
            // contact marks the pin as moving again so CheckMoveStop re-evaluates it.
            isMoveStop = false;
        }


        //球が転がっている時
        if (SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.ROLL))
        {
            //ピンに球が当たった時
            if (_col.gameObject.tag == "Ball")
            {
                /*防止策*/
                if (isBallHit == false)
                {
                    //音を鳴らす画面の中にピンが居たらならす
                    if (Mathf.Abs(transform.localPosition.x) <= SingletonCustom<MainStageManager>.Instance.GetLaneSize.x * 0.5f + radius)
                    {

                        //SE再生
                        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_SHOT);


                        //リアルタイム対戦だったら
                        if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
                        {
                            //SE再生RPC
                            photonView.RPC("SE_PIN_SHOT", PhotonTargets.Others);
                        }

                    }

                    // Set on the first ball contact even when the pin is outside the sound range,
                    // so each pin plays at most one ball-hit sound per reset.
                    isBallHit = true;
                }
            }
            //ピンがピンに当たった時
            else if (_col.gameObject.tag == "BowlingPin")
            {


                //中音ランダムでSE再生
                switch (UnityEngine.Random.Range(0, 3))
                {
                    // Integer Random.Range(0, 3) yields 0, 1 or 2, choosing one of three medium
                    // pin sounds.
                    case 0: SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_MEDIUM_0, false, 0.0f, 0.5f, 1.0f, 0.0f); break;
                    case 1: SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_MEDIUM_1, false, 0.0f, 0.5f, 1.0f, 0.0f); break;
                    default: SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_MEDIUM_2, false, 0.0f, 0.5f, 1.0f, 0.0f); break;
                }
            }
            //ガターに当たった時
            else if (_col.gameObject.tag == "Gutter")
            {
                //影を消す
                if (isFall == false)
                {
                    // Gutter contact during a roll counts as down and fades the shadow once.
                    isFall = true;
                    HideShadow();
                }
            }
        }
        //レーキが当たってきた場合
        else if (_col.gameObject.tag == "Rake")
        {
            // Outside ROLL, the rake's first contact after a reset plays a single pin-shot sound.
            if (isRakeHit == false)
            {
                //SE再生
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_SHOT);

                isRakeHit = true;
            }
        }
        else if (_col.gameObject.tag == "BowlingPin")
        {
            //中音ランダムでSE再生
            switch (UnityEngine.Random.Range(0, 3))
            {
                // Outside ROLL, pin-on-pin contacts still play a random medium sound.
                case 0: SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_MEDIUM_0, false, 0.0f, 0.5f, 1.0f, 0.0f); break;
                case 1: SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_MEDIUM_1, false, 0.0f, 0.5f, 1.0f, 0.0f); break;
                default: SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_MEDIUM_2, false, 0.0f, 0.5f, 1.0f, 0.0f); break;
            }
        }

        // Desk contact counts as down in any state except NONE.
        if (_col.gameObject.tag == "Desk")
        {
            //影を消す
            if (isFall == false)
            {
                isFall = true;
                HideShadow();
            }
        }
    }



    
     //オブジェクト同士が離れた時に呼び出す
    private void OnCollisionExit(Collision col)
    {
        //球が転がっていない状態だったら発動しない
        if (SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.ROLL) == false) { return; }

        //球から離れたらピンが弾かれるようにする
        if (col.gameObject.tag == "Ball")
        {
            // On separating from the ball during ROLL, a force of 1.55 × the horizontal velocity
            // plus the vertical velocity is added and spin is raised by half. For example,
            // velocity (1, 0.2, 3) gives force (1.55, 0.2, 4.65).
            rigid.AddForce(rigid.velocity.x * 1.55f, rigid.velocity.y, rigid.velocity.z * 1.55f);
            rigid.angularVelocity *= 1.5f;
        }
    }

    //穴に入ったのを検知
    private void OnTriggerEnter(Collider col)
    {
        // Entering the Hole trigger marks the pin down whatever the ball state.
        if (col.gameObject.tag == "Hole")
        {
            //影を消す
            if (isFall == false)
            {
                isFall = true;
                HideShadow();
            }
        }
    }

    ///<summary>
    ///リアルタイム同期
    ///</summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        //rigidbodyとか難しい物理計算系をリアルタイム同期させるメソッドです
        //送信型の同期メソッド
        if (stream.isWriting)
        {


            // Reader and writer must keep this order: fallen flag, then pin number.
            stream.SendNext(isFall);

            //ピンの番号
            stream.SendNext(pinNo);


        }
        //受信型(自分以外が行うメソッドの型)
        else
        {



            // The receiving side overwrites its own isFall, so while the received value is true
            // its CheckFall does nothing.
            isFall = (bool)stream.ReceiveNext();
            pinNo = (int)stream.ReceiveNext();


        }
    }

}
