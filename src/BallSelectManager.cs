/*
 * Shows one ball at a time in a preview area, together with its stats. CreateBall picks the ball,
 * instantiates it once under ballCreateAnchor and caches it in ballObjList, and hides the others.
 * It then starts the pound count-up, the rarity stars, the throw gauges and a spin. Update lets a
 * touch that starts on hitCheckArea rotate the anchor by dragging, which turns off the automatic
 * spin until the next CreateBall. Init resets the stat displays, and SettingLayout moves the panel
 * for single or shared screens.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// ボールの選択クラス
/// </summary>
public class BallSelectManager : MonoBehaviour
{
    /// <summary>
    /// 回転アンカー
    /// </summary>
    [SerializeField]
    [Header("生成アンカー")]
    Transform ballCreateAnchor;

    /// <summary>
    /// 選ばれた番号
    /// </summary>
    int selectNo = 0;

    /// <summary>
    /// 回転スピード
    /// </summary>
    [SerializeField]
    [Header("回転速度")]
    float ROT_SPEED = 0.5f;

    /// <summary>
    /// 生成で回転のインターバル
    /// </summary>
    float rotIntervalTime;

    /// <summary>
    /// タッチ範囲
    /// </summary>
    [SerializeField]
    [Header("タッチ範囲")]
    GameObject hitCheckArea;

    /// <summary>
    /// タッチできるか
    /// </summary>
    bool isTouch = false;

    /// <summary>
    /// 自動回転するか
    /// </summary>
    bool isAutoRot = true;

    /// <summary>
    /// ボールオブジェクトのリスト
    /// </summary>
    GameObject[] ballObjList = new GameObject[GameDataParams.GetBallNum()];

    //-------------------------------------------------------
    // パラメーター関係

    [SerializeField]
    [Header("ポンド")]
    NumberSpriteManager pound;       // ポンド

    /// <summary>
    /// One row of on/off gauge cells. Rows are indexed by GameDataParams.ThrowType.
    /// </summary>
    [Serializable]
    public struct ParamGauge
    {
        public GameObject[] param;
    }

    [SerializeField]
    [Header("パラメータ")]
    ParamGauge[] paramGauge;

    [SerializeField]
    [Header("レア度アンカー")]
    Transform rarityAnchor;

    [SerializeField]
    [Header("レア度")]
    tk2dSpriteController[] rarity;

    //------------------
    // アニメーションフラグ
    const float POWER_ANIM_TIME = 0.2f;     // ポンド数のカウントアップ時間
    const float CONTROL_ANIM_TIME = 0.3f;   // コントロールのカウントアップ時間
    const float RARITY_ANIM_TIME = 0.25f;  // レア度のScale拡大時間
    const float RARITY_ANIM_INTERVAL = 0.08f;  // レア度の表示インターバル

    const float THROW_PARAM_ANIM_INTERVAL = 0.05f;      // なげ方がマックスになるまでのアニメーションのインターバル
    /// <summary>
    /// Holds the running gauge coroutine so that a new AnimationThrowParam call can stop it before
    /// restarting.
    /// </summary>
    Coroutine animationThrowParam = null;    // なげ方のコルーチン

    //--------------------------------------------------------------
    /// <summary>
    /// 自画面と他画面でのレイアウトの設定
    /// （nb1_01）
    /// </summary>
    /// <param name="_single">1人用かどうか</param>
    public void SettingLayout(bool _single)
    {
        if (_single)
        {
            transform.SetLocalPositionY(0.0f);
            rarityAnchor.SetLocalPositionY(0.0f);
        }
        else
        {
            transform.SetLocalPositionY(44.0f);
            rarityAnchor.SetLocalPositionY(-34.0f);
        }
    }
    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Init shows a zero pound count, hides every gauge cell and makes every rarity star fully
        // transparent.
        pound.SetNumber(0.ToString(), -1.0f, -1.0f);

        for (int i0 = 0; i0 < paramGauge.Length; i0++)
        {
            for (int i1 = 0; i1 < paramGauge[i0].param.Length; i1++)
            {
                paramGauge[i0].param[i1].SetActive(false);
            }
        }

        for(int i = 0; i < rarity.Length; i++)
        {
            rarity[i].ColorA = 0.0f;
        }
    }

    /// <summary>
    /// アイテム生成
    /// </summary>
    public void CreateBall(int _no)
    {
        selectNo = _no;

        // Resetting the anchor rotation undoes any drag or auto spin left over from the previous
        // ball.
        ballCreateAnchor.SetLocalEulerAngles(0.0f, 0.0f, 0.0f);

        // オブジェクトが無かったら, ボールをインスタンス化
        if (ballObjList[selectNo] == null)
        {
			// Instances are created once per ball number and reused on later selections. Scale is
			// therefore set only at creation, while rotation and offset are reapplied every time.
			ballObjList[selectNo] = SingletonCustom<BallListManager>.Instance.InstantiateObj<GameObject>(selectNo, ballCreateAnchor.position, Quaternion.identity, ballCreateAnchor.transform);
            ballObjList[selectNo].transform.localScale = GameDataParams.GetBallData(selectNo).selectScale;
        }

        ballObjList[selectNo].transform.eulerAngles = GameDataParams.GetBallData(selectNo).eulerAngles;
        ballObjList[selectNo].transform.localPosition = GameDataParams.GetBallData(selectNo).selectOffset;

        // Only the selected ball stays active; cached instances of the other balls are hidden, not
        // destroyed.
        for (int i = 0; i < ballObjList.Length; i++)
        {
            if (ballObjList[i] != null)
            {
                ballObjList[i].SetActive(i == selectNo);
            }
        }

        // Auto spin restarts after one second, even if an earlier drag had switched it off.
        rotIntervalTime = 1.0f;
        isAutoRot = true;

        //------------
        // パラメーター アニメーション
        AnimationPound(GameDataParams.GetBallData(selectNo).pound);
        AnimationRarity((int)GameDataParams.GetBallData(selectNo).rarity);
        AnimationThrowParam(GameDataParams.GetBallData(selectNo).throwTypeParam);

        // 回転演出（キラキラ演出用）
        iTween.Stop(ballCreateAnchor.gameObject);
        // A full 360 degree turn around y over RARITY_ANIM_TIME (0.25 s). The iTween.Stop call
        // first keeps tweens from a previous selection from stacking.
        iTween.RotateAdd(ballCreateAnchor.gameObject, iTween.Hash("y", 360.0f, "time", RARITY_ANIM_TIME, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// ポンドのアニメーション
    /// </summary>
    /// <param name="_power">ポンド数</param>
    public void AnimationPound(float _power)
    {
        // Stops every iTween on this object, so a new selection restarts the count from zero
        // instead of running alongside the old one.
        iTween.Stop(gameObject);

        iTween.ValueTo(gameObject, iTween.Hash(
              iTween.PARAM_LIST.FROM, 0.0f
            , iTween.PARAM_LIST.TO, _power
            , iTween.PARAM_LIST.TIME, POWER_ANIM_TIME
            , iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear
            , iTween.PARAM_LIST.CALL_UPDATE_METHOD, new Action<object>((value) =>
            {
                // Each update rounds the tweened value to a whole number, so 7.6 shows as 8.
                pound.SetNumber(Convert.ToInt32(value).ToString(), -1, -1);
            }))
        );
    }

    /// <summary>
    /// なげ方のアニメーション
    /// </summary>
    /// <param name="_param">なげ方の列挙体配列</param>
    public void AnimationThrowParam(int[] _param)
    {
        if(animationThrowParam != null)
        {
            StopCoroutine(animationThrowParam);
        }

        // All cells are hidden before the coroutine starts, so the gauges grow from empty.
        for (int i0 = 0; i0 < paramGauge.Length; i0++)
        {
            for (int i1 = 0; i1 < paramGauge[i0].param.Length; i1++)
            {
                paramGauge[i0].param[i1].SetActive(false);
            }
        }

        animationThrowParam = StartCoroutine(_AnimationThrowParam(_param));
    }

    /// <summary>
    /// ボールなげ方の最大値になるまでのアニメーション
    /// </summary>
    /// <param name="_param">ボールの列挙体配列</param>
    IEnumerator _AnimationThrowParam(int[] _param)
    {
        // Five steps, one cell per step: at step i each gauge lights cell i when its value exceeds
        // i. A value of 3 fills cells 0 to 2 and then stops. With 0.05 s between steps, the fill
        // takes about 0.25 s. _param needs one entry per ThrowType, and each row needs at least
        // five cells.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < (int)GameDataParams.ThrowType.MAX; j++)
            {
                paramGauge[j].param[i].SetActive(i < _param[j]);
            }

            yield return new WaitForSeconds(THROW_PARAM_ANIM_INTERVAL);
        }
    }

    /// <summary>
    /// レア度アニメーション
    /// </summary>
    /// <param name="_rarity">ボールのレア度</param>
    public void AnimationRarity(int _rarity)
    {
        // Every star is first set to zero scale and alpha and its running tweens are cancelled, so
        // only the new ball's stars appear.
        for (int i = 0; i < rarity.Length; i++)
        {
            iTween.Stop(rarity[i].gameObject);
            rarity[i].transform.SetLocalScale(0.0f, 0.0f, 1.0f);
            rarity[i].ColorA = 0.0f;
        }

        // Shows _rarity + 1 stars, so _rarity must be below the star count. Star i fades in after
        // 0.01 + 0.08·i seconds and starts scaling 0.1 s later. For example, star 2 fades at 0.17
        // s and scales at 0.27 s.
        for (int i = 0; i <= _rarity; i++)
        {
            iTween.ColorTo(rarity[i].gameObject, iTween.Hash(
                  iTween.PARAM_LIST.COLOR, new Color(1.0f, 1.0f, 1.0f, 1.0f)
                , iTween.PARAM_LIST.DELAY, 0.01f + RARITY_ANIM_INTERVAL * i
                , iTween.PARAM_LIST.TIME, RARITY_ANIM_TIME
                , iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear)
            );

            iTween.ScaleTo(rarity[i].gameObject, iTween.Hash(
                  iTween.PARAM_LIST.X, 1.0f
                , iTween.PARAM_LIST.Y, 1.0f
                , iTween.PARAM_LIST.DELAY, 0.01f + RARITY_ANIM_INTERVAL * i + 0.1f
                , iTween.PARAM_LIST.TIME, RARITY_ANIM_TIME
                , iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBackPowerful)
            );
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {

#region ボール回転
        // Once a touch hits hitCheckArea, dragging keeps working while the touch is held, even
        // after the finger leaves the area. Releasing clears isTouch but leaves auto spin off.
        if(SingletonCustom<TouchManager>.Instance.TouchFlg(0))
        {
            if (SingletonCustom<TouchManager>.Instance.CheckHitObject(hitCheckArea, 0))
            {
                isTouch = true;
                isAutoRot = false;
            }
        }
        else
        {
            isTouch = false;
        }

        // ボール回転
        if (isTouch)
        {
            // Vertical drag turns the anchor about x, and horizontal drag turns it about the
            // negated y axis.
            CalcManager.mCalcVector3.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            CalcManager.mCalcVector3.y = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            CalcManager.mCalcVector3.z = 0.0f;

            ballCreateAnchor.Rotate(CalcManager.mCalcVector3);
        }

        // ボール回転解除し, 一定時間たったら, 規定回転
        if (isAutoRot)
        {
            // rotIntervalTime counts down first, and the early return skips rotation until it
            // drops below zero. After that, the anchor turns ROT_SPEED degrees about y each frame.
            if(rotIntervalTime >= 0.0f)
            {
                rotIntervalTime -= Time.deltaTime;
                return;
            }
            ballCreateAnchor.Rotate(0, ROT_SPEED, 0);
        }
#endregion
    }

    /// <summary>
    /// 選ばれた番号を取得
    /// </summary>
    /// <returns>選んだ番号</returns>
    public int GetSelectNo()
    {
        return selectNo;
    }
}
