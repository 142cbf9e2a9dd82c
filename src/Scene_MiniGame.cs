/*
 * Runs the mini-game screen and its play cooldown. Resume sets up ads, music and save data, opens
 * a lock dialog if the cooldown has not passed, and gives MiniGameManager a callback that moves to
 * the end state. Pressing start stores the current time in PlayerPrefs and steps through
 * StateStart, StateMain and StateGameEnd, each forwarding to MiniGameManager. Update rechecks the
 * saved time once a second to show the countdown or close the dialog.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Scene_MiniGame : StateBaseClass {

    [SerializeField, Header("残り時間表示")]
    TextMesh timeText;

    [SerializeField, Header("残り時間ダイアログ")]
    GameObject timeCheckDialog;
    /// <summary>
    /// Seconds until Update next rechecks the cooldown; it starts at 0, so the first Update checks
    /// at once.
    /// </summary>
    float updateCount;

    /// <summary>
    /// 遷移時関数
    /// </summary>
    public override void Resume() {
        base.Resume();
        // Registers LayerEnd as the current close callback; IsActive compares against it to decide
        // whether button clicks are handled.
        OpenLayer();

        var selectGameMode = GameSaveData.GetSelectGameMode();

        switch(selectGameMode) {
            case GameSaveData.MainGameMode.MULTI: {
                // In MULTI mode the bottom banner call passes false; every other mode passes true.
                AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
                break;
            }

            default: {
                AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
                break;
            }
        }

        //BGMの再生
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
        SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.STAGE_STATIONERY, true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f);

        if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE) == true) {
        }

        GameSaveData.SetSelectBallNo(0, -1, true);
        GameSaveData.SetMemberNum(1, true);

        // The lock dialog is only opened here; Update can close it but never reopens it.
        if(CheckTime() == true) {
            //プレイ可能
        } else {
            //プレイ不可
            timeCheckDialog.SetActive(true);
        }

        // The callback switches to StateGameEndInit and StateGameEnd, so MiniGameManager decides
        // when the game ends.
        SingletonCustom<MiniGameManager>.Instance.Init(() => {
            SetState(StateGameEndInit, StateGameEnd);
        });

        SingletonCustom<AudioManager>.Instance.VoicePlay(AudioManager.VOICE_BOY_INDEX.TITLE_CALL_MINIGAME, false, 0f, 1f, 1f, 0.5f);
        return;
    }

    /// <summary>
    /// 閉じる時に呼ばれる関数
    /// </summary>
    /// <param name="_closeType">閉じた方法</param>
	void LayerEnd(SceneManager.LayerCloseType _closeType) {
        ReturnScene();
        return;
    }

    /// <summary>
    /// 画面を開いた時にヘッダーへ処理移動防止の関数
    /// </summary>
    void OpenLayer() {
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

    /// <summary>
    /// ヘッダーへ遷移
    /// </summary>
    bool IsActive() {
        return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
    }

    void Update() {
        base.Update();

        // Throttles the cooldown check to about once per second.
        if(updateCount > 0f) {
            updateCount -= Time.deltaTime;
        } else {
            updateCount = 1f;
            if(CheckTime() == false) {
                // Remaining wait is save time plus PREF_MINIGAME_TIME_SPAN minus now; for example,
                // saved 10:00:00, span 3600 s and now 10:20:15 give 00:39:45. Only Hours, Minutes
                // and Seconds are printed, so any whole days left are not shown.
                var t = (GetSaveTime().AddSeconds(MiniGameManager.PREF_MINIGAME_TIME_SPAN) - DateTime.Now);
                timeText.text = "遊べるまであと" +
                    String.Format("{0:D2}", t.Hours) + ":" +
                    String.Format("{0:D2}", t.Minutes) + ":" +
                    String.Format("{0:D2}", t.Seconds);
            } else {
                timeCheckDialog.SetActive(false);
            }
        }
    }

    /// <summary>ステートゲーム開始初期化関数</summary>
    void StateStartInit() {
    }

    /// <summary>ステートゲーム開始関数</summary>
    void StateStart() {
        //スタートのアニメ後
        SetState(StateMainInit, StateMain);
    }

    /// <summary>ステートメイン初期化関数</summary>
    void StateMainInit() {
        SingletonCustom<MiniGameManager>.Instance.GameStart();
    }

    /// <summary>ステートメイン関数</summary>
    void StateMain() {
        SingletonCustom<MiniGameManager>.Instance.UpdateMethod();
    }

    /// <summary>ゲーム終了初期化関数</summary>
    void StateGameEndInit() {
        SingletonCustom<MiniGameManager>.Instance.ShowResult();
    }

    /// <summary>ゲーム終了関数</summary>
    void StateGameEnd() {

    }

    public override void LateUpdateMethod() {
        base.LateUpdateMethod();

        SingletonCustom<MiniGameManager>.Instance.LateUpdateMethod();
    }

    /// <summary>
    /// シーンを移動する
    /// </summary>
    void ReturnScene() {
    }

    /// <summary>
    /// メニューに戻る
    /// </summary>
    public void CliclTitle() {
        // Clicks are ignored unless this screen's LayerEnd is the current close callback, that is,
        // unless no other layer has registered on top.
        if(IsActive() == false)
        {
            Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack());
            return;
        }

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE
            , LoadingManager.FADE_TYPE.OUT);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
        return;
    }

    /// <summary>
    /// ボタンをクリックした場合の処理
    /// </summary>
    public void CliclStart() {
        if(IsActive() == false)
        {
            Debug.Log("IsActive() : " + SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack());
            return;
        }

        SingletonCustom<MiniGameManager>.Instance.HideStartUI();

        var date = DateTime.Now;

        // ToBinary keeps the local-time kind, so GetSaveTime can rebuild the same moment; saving
        // this time is what starts the cooldown.
        PlayerPrefs.SetString(MiniGameManager.PREF_MINIGAME_SAVE_TIME, date.ToBinary().ToString());

        SetState(StateStartInit, StateStart);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
        return;
    }

    /// <summary>
    /// 時間を返す
    /// </summary>
    /// <returns></returns>
    private DateTime GetSaveTime() {
        // The fallback is a fixed time far in the past, so with nothing saved CheckTime passes and
        // the game is playable.
        string t = new DateTime(2000, 1, 1, 16, 32, 00, DateTimeKind.Local).ToBinary().ToString();		// デフォルト値

        // Convert.ToInt64 throws a FormatException if the stored string is not a number.
        return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(MiniGameManager.PREF_MINIGAME_SAVE_TIME, t)));
    }

    /// <summary>
    /// 保存時間とプレイ不可時間を計算
    /// </summary>
    /// <returns></returns>
    private bool CheckTime() {
        TimeSpan dt = DateTime.Now - GetSaveTime();

        // Playable once at least PREF_MINIGAME_TIME_SPAN seconds have passed since the saved
        // start; a saved time in the future gives a negative span and stays locked.
        if(dt.TotalSeconds >= MiniGameManager.PREF_MINIGAME_TIME_SPAN) {
            return true;
        }

        return false;
    }

    public void ClickDebugPlay() {
        // Closes the lock dialog without touching the saved time; since Update never opens it, the
        // dialog stays closed until the next Resume.
        timeCheckDialog.SetActive(false);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
    }
}
