/*
 * Shows the clear or failure result of a challenge, records a clear in save data, and shows the
 * area-unlock notice only when that clear newly meets the unlock condition. ShowResult adds
 * LayerEnd to the scene manager's layer close callbacks. Each of the three button handlers first
 * checks IsActive, so the buttons and the back key act only while this result layer's callback is
 * the current one. Each button leads to a scene change with a fade-out.
 */
using UnityEngine;

/// <summary>
/// チャレンジの結果表示(クリア・失敗)
/// クリアしたらセーブし、リトライ・チャレンジ選択・タイトルへ進める
/// </summary>
public class ChallengeResult : MonoBehaviourExtension
{
    [SerializeField, Header("クリア表示")]
    private GameObject clearObj;
    [SerializeField, Header("失敗表示")]
    private GameObject failedObj;
    [SerializeField, Header("次のエリア開放表示")]
    private GameObject areaUnlockObj;

    /// <summary>
    /// 結果レイヤーを閉じる(戻るキーはチャレンジ選択へ)
    /// </summary>
    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        // Only the back key leads somewhere; any other close type leaves the result shown.
        if (_closeType == SceneManager.LayerCloseType.BACK_KEY)
        {
            ClickChallengeBtn();
        }
    }

    /// <summary>
    /// 結果レイヤーを開く
    /// </summary>
    private void OpenLayer()
    {
        // This guard keeps LayerEnd from being registered twice when ShowResult runs again.
        if (IsActive() == false)
        {
            SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
        }
    }

    private bool IsActive()
    {
        // Delegate equality compares target and method, so this is true only while this instance's
        // LayerEnd is the current close callback.
        return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == new SceneManager.LayerClose(LayerEnd);
    }

    /// <summary>
    /// 結果表示
    /// </summary>
    public void ShowResult(bool _clear)
    {
        OpenLayer();

        clearObj.SetActive(_clear);
        failedObj.SetActive(!_clear);
        // The unlock notice starts hidden on every call and is turned on below only for a newly
        // reached unlock.
        areaUnlockObj.SetActive(false);

        if (_clear)
        {
            int areaNo = GameSaveData.GetSelectChallengeAreaNo();
            // This is read before the clear is saved, so the check after saving can tell a fresh
            // unlock from one already reached.
            bool isUnlockPrev = GameSaveData.CheckChallengeUnlockNeedClear(areaNo);

            // クリアを記録
            GameSaveData.SetChallengeClearData(areaNo, GameSaveData.GetSelectChallengeStageNo(), true);

            // このクリアで次のエリアが開いた
            if (!isUnlockPrev && GameSaveData.CheckChallengeUnlockNeedClear(areaNo)
                && areaNo + 1 < SingletonCustom<ChallengeStageData>.Instance.GetAreaNum())
            {
                // For example, a clear in area 0 of two areas shows this once the condition turns
                // true. In the last area, areaNo + 1 equals the area count, so nothing is shown.
                areaUnlockObj.SetActive(true);
                SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.LOCK_RELEASE, false, 0, 1, 1, 1.0f);
            }

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_CLEAR);
        }
        else
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_FAILED);
        }
    }

    /// <summary>
    /// タイトルボタンクリック
    /// </summary>
    public void ClickTitleBtn()
    {
        if (IsActive() == false)
        {
            return;
        }
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE,
            LoadingManager.FADE_TYPE.OUT, false, 0);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1, 1, 0);
    }

    /// <summary>
    /// チャレンジ選択ボタンクリック
    /// </summary>
    public void ClickChallengeBtn()
    {
        if (IsActive() == false)
        {
            return;
        }
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.CHALLENGE_SELECT,
            LoadingManager.FADE_TYPE.OUT, false, 0);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1, 1, 0);
    }

    /// <summary>
    /// リトライボタンクリック
    /// </summary>
    public void ClickRetryBtn()
    {
        if (IsActive() == false)
        {
            return;
        }

        // The flag is set before NextScene so it is already in place when the challenge scene is
        // loaded again.
        Scene_Challenge.isGameRetry = true;
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.CHALLENGE,
            LoadingManager.FADE_TYPE.OUT, false, 0);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1, 1, 0);
    }
}
