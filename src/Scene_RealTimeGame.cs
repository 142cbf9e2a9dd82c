/*
 * Runs a real-time game scene as a chain of states. Resume registers this scene's layer-close
 * callback, restarts the stage's BGM and initializes the game and UI managers, then moves through
 * the start state into main. Main init waits for balls and pins to be set before starting the
 * game, and each main tick forwards the update unless the pause UI is showing. The static
 * ResultFlg is set at game end to stop late updates and is cleared on Resume. An absence of 60
 * seconds or more in network mode opens one disconnection dialog.
 */
using UnityEngine;

public class Scene_RealTimeGame : StateBaseClass
{
    /// <summary>
    /// Time the app went to the background in network mode; compared with the clock on return.
    /// </summary>
    System.DateTime saveTime;
    /// <summary>
    /// Set when the disconnection dialog opens so later returns do not open it again; nothing here
    /// clears it.
    /// </summary>
    bool isShowCutNetworkDialog;

    public static bool ResultFlg = false;

    public override void Resume()
    {
        base.Resume();

        OpenLayer();

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);

        // ボリューム、BGMをセット
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
        SingletonCustom<AudioManager>.Instance.BgmPlay(
            SingletonCustom<StageListManager>.Instance.GetStageData(GameSaveData.GetSelectStageNo()).GetBgm(), true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f);

        // 初期化
        RealTimeGameManager.Instance.Init(()=> SetState(StateGameEndInit, StateGameEnd, 0f));

        GameUiManager.Instance.Init();

        // 初期化
        SetState(StateStartInit, StateStart, 0f);

        // Cleared after initialization so late updates run for the new game.
        ResultFlg = false;
    }

    void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        ReturnScene();
    }

    void OpenLayer()
    {
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

    bool IsActive()
    {
        // Delegate equality matches both method and target, so this is true only when the current
        // layer's close callback is this instance's LayerEnd.
        return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == new SceneManager.LayerClose(LayerEnd);
    }

    void StateStartInit()
    {
    }

    void StateStart()
    {
        SetState(StateMainInit, StateMain, 0f);
    }

    //--------------------------------------------------------
    // ゲームメイン
    void StateMainInit()
    {
        StartCoroutine("_StateMainInit");
    }

    System.Collections.IEnumerator _StateMainInit()
    {
        // Start is held until balls and then pins report they are set.
        yield return new WaitUntil(() => MainBallManager.Instance.GetBallSetFlg());
        Debug.Log("ボールセット完了");

        yield return new WaitUntil(() => MainStageManager.Instance.GetPinSetFlg());
        Debug.Log("ピンセット完了");

        // 隙間が空いてしまったのでずらす
        yield return new WaitForEndOfFrame();

        RealTimeGameManager.Instance.GameStart();
    }

    void StateMain()
    {
        // While the pause UI is showing, the game is not updated.
        if (GameUiManager.Instance.IsShowPause)
        {
            return;
        }

        RealTimeGameManager.Instance.UpdateMethod();
    }

    void StateGameEndInit()
    {
        ResultFlg = true;
        GameUiManager.Instance.ShowResult(false);
    }

    void StateGameEnd()
    {

    }

    //一番後の更新処理
    public override void LateUpdateMethod()
    {
        base.LateUpdateMethod();

        // Once the result is shown, late updates to the game manager stop.
        if (!ResultFlg)
        {
            RealTimeGameManager.Instance.LateUpdateMethod();
        }
    }

    //-------------------------------------------------------
    // ボタン

    public void ClickPauseButton()
    {
        if (!IsActive()) { return; }

        GameUiManager.Instance.ShowPause();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f);
    }

    public void ClickExitButton()
    {
        if (!IsActive())
        {
            return;
        }

        // 終了確認ダイアログ
        DM.Instance.OpenDialog(
                DM.PARAM_LIST.DIALOG_TEXT, "途中退室します" + System.Environment.NewLine + "よろしいですか？",
                DM.PARAM_LIST.BUTTON_TEXT, DM.List("はい", "いいえ"),
                DM.PARAM_LIST.CALL_BACK, DM.List(new System.Action(() =>
                {
                    // Only the first button disconnects; the second has a null callback.
                    PhotonNetwork.Disconnect();
                }), null));

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f);
    }

    //-------------------------------------------------------
    // 戻る時の処理

    void ReturnScene()
    {
    }

    #region 参照

    void OnApplicationPause(bool isPause)
    {
        // Backgrounding is ignored once the result is on screen.
        if (GameUiManager.Instance.IsShowResult)
        {
            return;
        }

        if (isPause)
        {
            if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.NETWORK))
            {
                // Network games are not paused; only the time is kept.
                saveTime = System.DateTime.Now;
            }
            else
            {
                GameUiManager.Instance.ShowPause();
            }
        }
        else
        {
            // ネットワーク対戦 バックグラウンド後復帰 再接続確認
            if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.NETWORK) && !isShowCutNetworkDialog)
            {
                // 一定時間を超えたならば
                if ((System.DateTime.Now - saveTime).TotalSeconds >= 60)
                {
                    isShowCutNetworkDialog = true;
                    DM.Instance.OpenDialog(
                        DM.PARAM_LIST.DIALOG_TEXT, "通信が切断されました" + System.Environment.NewLine + "タイトルへ戻ります",
                        DM.PARAM_LIST.SHOW_BACK_FADE, true,
                        DM.PARAM_LIST.CALL_BACK, new System.Action(() =>
                        {
                            SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false, 0f);
                        })
                        );

                    // すべてのAI停止
                    SetPauseFlg(PAUSE_LEVEL.GAME);
                }
            }
        }
    }

    #endregion
}
