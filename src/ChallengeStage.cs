/*
 * Holds one stage prefab's settings and decides when it is cleared. Awake picks a check method
 * from clearType, and Update runs it each frame, skipped while the ball is still in stop-check
 * when isNotClearCheckBallMove is set. The drop, fall and contact checks rebuild a tally in
 * clearNeedNumTemp and pass it to CheckClear, while the split check looks at pins and ball state.
 * A clear is signalled only by setting Scene_Challenge.isStageClear.
 */
using System.Collections.Generic;
using UnityEngine;


public class ChallengeStage : MonoBehaviour
{
    public delegate void ClearCheckState();

    public bool[] isPin = new bool[10];
    public int stockNum;
    public int limitTime;
    public ChallengeData.PlayType playType;
    public ChallengeData.ClearType clearType;
    public int ballNo;
    public string clearConditions;
    public Texture2D thumbnail;

    public List<ChallengeObj> objList = new List<ChallengeObj>();
    public List<ChallengeHitCheck> hitCheckList = new List<ChallengeHitCheck>();

    public int clearNeedNum;

    /// <summary>
    /// Rebuilt from zero on every check, so nothing carries over between frames.
    /// </summary>
    private int clearNeedNumTemp;

    public bool isJustSameClearNum;
    public bool isNotClearCheckBallMove;
    public bool isCreateCloneBall;
    public bool isSleepCloneBall = true;
    public bool isStopNotWaitClear;

    public bool isFailureStockNotEnough;

    public bool isDeskObjLeft = true;
    public bool isDeskObjRight = true;
    public bool isDeskObjRoof = true;

    public float stopTimeLimit = 4.0f;

    private ClearCheckState clearCheckState;

    private void Awake() {
        // clearType must already be set on the prefab when Awake runs; a type not listed leaves no
        // check, and Update then never clears the stage.
        switch (clearType)
        {
            case ChallengeData.ClearType.TARGET_DROP:
                clearCheckState = CheckTargetDrop;
                break;
            case ChallengeData.ClearType.TARGET_FALL:
                clearCheckState = CheckTargetFall;
                break;
            case ChallengeData.ClearType.CONTACT_CHECK:
                clearCheckState = CheckContactCheck;
                break;
            case ChallengeData.ClearType.SPLIT:
                clearCheckState = CheckSplit;
                break;
            default:
                break;
        }
    }

    private void Update() {
        // Keeps clear judgement from running while the ball is still in motion.
        if(isNotClearCheckBallMove && SingletonCustom<ChallengePlayerManager>.Instance.GetBall().IsStopCheck())
        {
            return;
        }

        if (clearCheckState != null) {
            clearCheckState();
        }
    }

    public bool IsAllObjStopOrDrop() {
        for (int i = 0; i < objList.Count; ++i) {
            if (!objList[i].IsStop() && !objList[i].IsDrop()) {
                return false;
            }
        }
        return true;
    }

    #region クリアチェック

    /// <summary>
    /// ターゲット落下チェック
    /// </summary>
    private void CheckTargetDrop()
    {
        clearNeedNumTemp = 0;
        for (int i = 0; i < objList.Count; ++i) {
            // Each dropped target adds exactly one, whatever its add value.
            if (objList[i].tag == "Target" && objList[i].IsDrop()) {
                ++clearNeedNumTemp;
            }
        }
        CheckClear();
    }

    /// <summary>
    /// ターゲット転倒チェック
    /// </summary>
    private void CheckTargetFall()
    {
        clearNeedNumTemp = 0;
        for (int i = 0; i < objList.Count; ++i) {
            if (objList[i].tag == "Target" && objList[i].IsFall()) {
                // Fallen targets add their own add value; two fallen targets worth 1 and 3 give a
                // tally of 4.
                clearNeedNumTemp += objList[i].GetAddValue();
            }
        }
        CheckClear();
    }

    /// <summary>
    /// 接触箇所チェック
    /// </summary>
    private void CheckContactCheck()
    {
        clearNeedNumTemp = 0;
        for (int i = 0; i < hitCheckList.Count; ++i) {
            if (hitCheckList[i].tag == "Target") {
                clearNeedNumTemp += hitCheckList[i].GetHitCnt();
            }
        }
        CheckClear();
    }

    /// <summary>
    /// スプリットチェック
    /// </summary>
    private void CheckSplit()
    {
        // Waits until every pin has stopped and the ball is not in the gutter.
        if (!SingletonCustom<MainStageManager>.Instance.IsPinAllStop()
            || SingletonPhoton<MainBallManager>.Instance.IsGutter)
        {
            return;
        }

        if (SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.HOLE)
            || SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.STOP))
        {
            // Clears only when all pins fell and the ball has reached the hole or stopped.
            if (SingletonCustom<MainStageManager>.Instance.IsPinAllFall())
            {
                Scene_Challenge.isStageClear = true;
            }
        }
    }

    #endregion

    private void CheckClear()
    {
        // With a need of 3, a tally of 4 clears normally, but with isJustSameClearNum only exactly
        // 3 clears.
        if ((clearNeedNumTemp >= clearNeedNum && !isJustSameClearNum)||
            (clearNeedNumTemp == clearNeedNum && isJustSameClearNum))
        {
            Scene_Challenge.isStageClear = true;
        }
    }

    public int GetClearNeedRestNum()
    {
        // Goes negative when the tally exceeds the need.
        return clearNeedNum - clearNeedNumTemp;
    }

    public int GetNowClearNum()
    {
        return clearNeedNumTemp;
    }

    public ChallengeObj GetObj(GameObject _obj)
    {
        // Linear search by GameObject; returns null when the object is not in objList.
        for (int i = 0; i < objList.Count; i++)
        {
            if (_obj == objList[i].gameObject)
            {
                return objList[i];
            }
        }
        return null;
    }

    public Texture2D GetThumbnail()
    {
        return thumbnail;
    }

}
