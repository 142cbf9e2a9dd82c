/*
 * Shows and hides the pause overlay and routes its buttons. Show registers LayerEnd as the scene
 * manager's current layer-close callback, pauses every StateBaseClass and fills the description
 * with the current stage's clear conditions; ClosePause reverses those steps. Every button handler
 * first checks IsActive, so clicks are ignored unless this pause layer is the one on top.
 */
using UnityEngine;

public class ChallengePause : MonoBehaviourExtension
{
    [SerializeField, Header("ポーズオブジェクト")]
    private GameObject pauseObj;
    [SerializeField, Header("サウンドマネージャー")]
    private SoundManager soundManager;
    [SerializeField, Header("説明文")]
    private TextMesh descText;

    /// <summary>
    /// ポーズレイヤーを閉じる
    /// </summary>
    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        // A close from the scene manager's layer handling, of any close type, takes the same path
        // as the return button.
        ClosePause();
    }

    /// <summary>
    /// ポーズレイヤーを開く
    /// </summary>
    private void OpenLayer()
    {
        // Skipped when already on top, so a repeated Show does not register a second callback.
        if (IsActive() == false)
        {
            SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
        }
    }

    private bool IsActive()
    {
        // Delegate equality compares target and method, so a fresh delegate wrapping LayerEnd
        // matches the one registered by this instance.
        return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == new SceneManager.LayerClose(LayerEnd);
    }

    /// <summary>
    /// ポーズ表示処理
    /// </summary>
    public void Show()
    {
        OpenLayer();
        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.ALL);
        pauseObj.SetActive(true);
        // Needs ChallengeStageManager.CreateStage to have run first, since GetStage returns null
        // before that.
        descText.text = SingletonCustom<ChallengeStageManager>.Instance.GetStage().clearConditions;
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

        // Set before the scene change so the reloaded challenge scene can read it.
        Scene_Challenge.isGameRetry = true;
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.CHALLENGE,
            LoadingManager.FADE_TYPE.OUT, false, 0);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1, 1, 0);
    }

    /// <summary>
    /// 戻るボタンクリック
    /// </summary>
    public void ClickReturnBtn()
    {
        if (IsActive() == false)
        {
            return;
        }
        ClosePause();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1, 1, 0);
    }

    /// <summary>
    /// ポーズ終了
    /// </summary>
    public void ClosePause()
    {
        if (IsActive() == false)
        {
            return;
        }

        // The IsActive check above makes a second ClosePause return early once the layer is no
        // longer on top.
        pauseObj.SetActive(false);
        SingletonCustom<SceneManager>.Instance.CloseComplete();
        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
    }


    /// <summary>
    /// ヘルプボタンクリック
    /// </summary>
    public void ClickHelpBtn()
    {
        if (IsActive() == false)
        {
            return;
        }

        //ヘルプ表示
        SingletonCustom<Scene_Help>.Instance.ShowHelp();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1, 1, 0);
    }

    /// <summary>
    /// サウンドボタンクリック
    /// </summary>
    public void ClickSoundBtn()
    {
        if (IsActive() == false)
        {
            return;
        }

        soundManager.ClickConfigBtn();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0, 1, 1, 0);
    }

    /// <summary>
    /// ポーズ中かどうか
    /// </summary>
    public bool IsShow()
    {
        // Reads the overlay's own active flag rather than IsActive, so the two can differ if the
        // layer stack changes without ClosePause.
        return pauseObj.activeSelf;
    }
}
