/*
 * Instantiates the selected challenge stage under the creation anchor, sets scene decorations from
 * the stage's flags and forwards queries to the stage. CreateStage must run first, because every
 * other method except GetPinAnchorList dereferences the stored stage.
 */
using UnityEngine;

public class ChallengeStageManager : SingletonCustom<ChallengeStageManager>
{
    [SerializeField, Header("チャレンジ生成アンカー")]
    private Transform stageCreateAnchor;//生成したステージを格納するアンカー

    private ChallengeStage challengeStage;//生成したオブジェクト情報の取得

    [SerializeField, Header("ピンアンカーリスト")]
    private Transform[] pinAnchorList;//ピンの生成する場所のリスト

    [SerializeField, Header("机の上のオブジェクトリスト")]
    private GameObject[] deskObjList;

    [SerializeField, Header("黒板アート")]
    private GameObject[] blackboardArt;

    private int serveMachineNo;

    public void CreateStage()
    {
        //チャレンジステージ生成
        challengeStage = Instantiate(SingletonCustom<ChallengeStageData>.Instance.GetStagePrefab
            (GameSaveData.GetSelectChallengeAreaNo(), GameSaveData.GetSelectChallengeStageNo()),
            stageCreateAnchor.transform.position, Quaternion.identity,
            stageCreateAnchor);
        //机の上のオブジェクトの表示非表示
        deskObjList[0].SetActive(challengeStage.isDeskObjLeft);
        // deskObjList needs at least three entries in left, right, roof order to match the stage's
        // three flags.
        deskObjList[1].SetActive(challengeStage.isDeskObjRight);
        deskObjList[2].SetActive(challengeStage.isDeskObjRoof);

        //黒板アートの表示
        if (challengeStage.clearType != ChallengeData.ClearType.SPLIT)
        {
            // Split stages show the second blackboard art, all others the first; neither is hidden
            // here, so the other keeps its scene state.
            blackboardArt[0].SetActive(true);
        }
        else
        {
            blackboardArt[1].SetActive(true);
        }
    }

    public bool IsAllObjStopOrDrop()
    {
        return challengeStage.IsAllObjStopOrDrop();
    }

    /// <summary>
    /// チャレンジ生成情報取得
    /// </summary>
    public ChallengeStage GetStage()
    {
        return challengeStage;
    }

    /// <summary>
    /// 開始タイプ判定
    /// </summary>
    public bool CheckPlayType(ChallengeData.PlayType _type)
    {
        return challengeStage.playType == _type;
    }

    /// <summary>
    /// クリアタイプ判定
    /// </summary>
    public bool CheckClearType(ChallengeData.ClearType _type)
    {
        return challengeStage.clearType == _type;
    }

    /// <summary>
    /// オブジェクト情報取得
    /// </summary>
    public ChallengeObj GetObj(GameObject _obj)
    {
        return challengeStage.GetObj(_obj);
    }

    /// <summary>
    /// ピン配置リスト取得
    /// </summary>
    public Transform[] GetPinAnchorList()
    {
        return pinAnchorList;
    }

}
