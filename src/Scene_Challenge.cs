using UnityEngine;

/// <summary>
/// シーンチャレンジクラス
/// </summary>
public class Scene_Challenge : StateBaseClass 
{
	/// <summary>スクリーンショット時に非表示にするもの</summary>
	[SerializeField, Header("スクリーンショット時に非表示にするもの")]
	private GameObject[] invisibleScreenShotObj;
	/// <summary>説明文ダイアログ</summary>
	[SerializeField, Header("説明文ダイアログ")]
	private SimpleDialogBase descDialog;
	/// <summary>説明文ダイアログテキスト</summary>
	[SerializeField, Header("説明文ダイアログテキスト")]
	private TextMesh descDialogText;

	/// <summary>
	/// ゲーム開始したか
	/// </summary>
	public static bool isGameStart { get; set; }
	/// <summary>
	/// ゲーム終了したか
	/// </summary>
	public static bool isGameEnd { get; set; }
	/// <summary>
	/// ステージクリアしたか
	/// </summary>
	public static bool isStageClear { get; set; }
	/// <summary>
	/// ステージ失敗したか
	/// </summary>
	public static bool isStageFailed { get; set; }
	/// <summary>
	/// ステージかつてに失敗した（クリアは不可能だが続行し、リトライを促す）
	/// </summary>
	public static bool isStageOnceFailed { get; set; }
	/// <summary>
	/// ゲームリトライしたか
	/// </summary>
	public static bool isGameRetry { get; set; }

	/// <summary>
	/// ゲーム中か
	/// </summary>
	/// <returns>The during game.</returns>
	public static bool IsDuringGame(bool _isStartInc = true)
	{
		// Passing false ignores isGameStart, so this is true during the description dialog and the
		// start effect. A once-failed stage always counts as not in play.
		return (isGameStart || _isStartInc == false) && !isGameEnd && !isStageClear && !isStageFailed && !isStageOnceFailed;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
	{
		base.Init();

		OpenLayer();

		SingletonCustom<AudioManager>.Instance.BgmStop (AudioManager.BGM_INDEX.MAX_NUM, true);
		SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.CHALLENGE, true, 0.0f, GameDataParams.BGM_VOLUME, 1.0f, 0.0f);

		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		//次の状態へ移行
		SetState(StateCreateStageInit, StateCreateStage, 0.0f);
	}
		
	/// <summary>
	/// レイヤー終了時のコールバック
	/// </summary>
	/// <param name="_closeType">Close type.</param>
	private void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
	}

	/// <summary>
	/// レイヤー初期化
	/// </summary>
	private void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	/// <summary>
	/// 現在のレイヤー実行中かどうかチェック
	/// </summary>
	/// <returns><c>true</c>, if active was ised, <c>false</c> otherwise.</returns>
	private bool IsActive()
	{
		// Delegates to the same method on the same instance compare equal, so this is true only
		// while this scene's layer is the current one.
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	/// <summary>
	/// ステージ作成初期化
	/// </summary>
	private void StateCreateStageInit()
	{
		// These flags are static and outlive the scene, so they are cleared on every stage build.
		// isGameRetry is read in StateCreateStage and cleared there instead.
		isGameStart = false;
		isGameEnd = false;
		isStageClear = false;
		isStageFailed = false;
		isStageOnceFailed = false;

		SingletonCustom<ChallengeGameManager>.Instance.Init(() => 
			{
				SetState(StateGameEndInit, StateGameEnd, 0.0f);
			}
		);
	}

	/// <summary>
	/// ステージ作成
	/// </summary>
	private void StateCreateStage()
	{
		// On a retry, the description dialog and the start effect are skipped.
		if (isGameRetry)
		{
			SetState(StateCheckGameEndInit, StateCheckGameEnd, 0.2f);
		}
		else
		{
			SetState(StateStartDescriptionInit, StateStartDescription, 0.0f);
		}
		SingletonCustom<ChallengeGameManager>.Instance.GameStart();
		// Clearing the flag here means only the load right after a retry skips the description.
		isGameRetry = false;
	}

	/// <summary>
	/// ゲーム開始前の説明文ダイアログ初期化
	/// </summary>
	private void StateStartDescriptionInit()
	{
		descDialogText.text = SingletonCustom<ChallengeStageManager>.Instance.GetStage().clearConditions;
		descDialog.Open(true);
	}

	/// <summary>
	/// ゲーム開始前の説明文ダイアログ更新
	/// </summary>
	private void StateStartDescription()
	{
		if (descDialog.IsOpen() == false)
		{
			SetState(StateStartProductionInit, StateStartProduction, 0.0f);
		}
	}

	/// <summary>
	/// ゲーム開始演出初期化
	/// </summary>
	private void StateStartProductionInit()
	{
		SingletonCustom<GameUiManager>.Instance.PlayStartEffect();
	}

	/// <summary>
	/// ゲーム開始演出更新
	/// </summary>
	private void StateStartProduction()
	{
		SetState(StateCheckGameEndInit, StateCheckGameEnd, 2.0f);
	}

	/// <summary>
	/// ゲーム終了チェック初期化
	/// </summary>
	private void StateCheckGameEndInit()
	{
		SingletonCustom<BallThrowUI>.Instance.SetActiveThrowArrow(true, true);
		SingletonCustom<BallThrowUI>.Instance.SetParameterGauge();

		// isGameStart becomes true only here, so the default IsDuringGame() stays false through
		// the description and the start effect.
		isGameStart = true;
	}

	/// <summary>
	/// ゲーム終了チェック状態
	/// </summary>
	private void StateCheckGameEnd()
	{
		SingletonCustom<ChallengeGameManager>.Instance.UpdateMethod();

		// A once-failed stage ends at once and takes priority over the clear and fail flags.
		if(isStageOnceFailed == true)
		{
			isGameEnd = true;
			SetState(StateGameEndInit, StateStageFailed, 0.0f);
			mIntervalTime = 1.0f;
		}
		else if (isStageClear == true || isStageFailed == true)
		{
			// Clear and fail wait in StateGameEndWait until the state has run for 1 second before
			// the result is shown.
			SetState(StateGameEndWait, 0.0f, false);
		}
	}

	/// <summary>
	/// 演出を見せる、終了をチェックのState
	/// </summary>
	public void StateGameEndWait()
	{
		if(isStageClear == true && isStageOnceFailed == false)
		{
			if (mStateTime >= 1.0f)
			{
				isGameEnd = true;
				SetState(StateGameEndInit, StateStageClear, 0.0f);
			}
		}
		else if(isStageFailed == true)
		{
			if (mStateTime >= 1.0f)
			{
				isGameEnd = true;
				SetState(StateGameEndInit, StateStageFailed, 0.0f);
			}
		}
		else
		{
			isGameEnd = false;
			SetState(StateCheckGameEnd, 0.0f, false);
		}
	}

	/// <summary>
	/// 結果表示初期化
	/// </summary>
	private void StateGameEndInit()
	{
	}

	/// <summary>
	/// 結果表示更新
	/// </summary>
	private void StateGameEnd()
	{
		// This state is reached through the ChallengeGameManager callback. It shows failure after
		// 1 second and leaves a cleared stage untouched.
		if(isStageClear == false)
		{
			if (mStateTime >= 1.0f)
			{
				isGameEnd = true;
				SetState(StateGameEndInit, StateStageFailed, 0.0f);
			}
		}
	}

	public override void LateUpdateMethod()
	{
		base.LateUpdateMethod();

		SingletonCustom<ChallengeGameManager>.Instance.LateUpdateMethod();
	}

	/// <summary>
	/// ゲーム敗北状態
	/// </summary>
	public void StateStageFailed()
	{
		Debug.Log("StateGameFailed");

		//演出を開始する
		ShowResult(false);

		// The null state stops the result from being shown again on the next frame.
		SetState(null, 0.0f, false);
	}

	/// <summary>
	/// ゲームクリア状態
	/// </summary>
	public void StateStageClear()
	{
		Debug.Log("StateGameClear");

		//演出を開始する
		ShowResult(true);

		SetState(null, 0.0f, false);
	}

	/// <summary>
	/// An onApplicationPause is called any time the game is paused. Define what should happen when the game is paused in this method.
	/// </summary>
	/// <param name="isPause">If set to <c>true</c> is pause.</param>
	private void OnApplicationPause(bool isPause) 
	{
		//リザルト画面表示中ならスルー
		if(SingletonCustom<GameUiManager>.Instance.IsShowResult == true)
		{
			return;
		}

		if (isPause == true)
		{
			if (SingletonCustom<GameUiManager>.Instance.IsShowPause == false)
			{
				SingletonCustom<GameUiManager>.Instance.ShowPause();
			}
		}
	}

	/// <summary>
	/// リザルトを表示
	/// </summary>
	/// <param name="_clear">If set to <c>true</c> clear.</param>
	private void ShowResult(bool _clear)
	{
		// The pause screen is closed first so it does not stay open over the result.
		SingletonCustom<GameUiManager>.Instance.ClosePause();
		SingletonCustom<GameUiManager>.Instance.ShowResult(_clear);
	}

	/// <summary>
	/// ゲーム中のポーズボタン
	/// </summary>
	public void ClickPauseBtn()
	{
		//念の為ガード
		if (IsActive() == false)
		{
			return;
		}

		SingletonCustom<GameUiManager>.Instance.ShowPause();

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// リトライボタンを押したとき
	/// </summary>
	public void ClickRetryBtn()
	{
		//念の為ガード
		if (IsActive() == false)
		{
			return;
		}

		// This static flag survives the reload, so the next Scene_Challenge skips its description.
		isGameRetry = true;

		if (AdManager.Instance.IsShowNativeAd (2) == true)
		{
			AdManager.Instance.ShowNativeAd (2, false);
		}
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.CHALLENGE, LoadingManager.FADE_TYPE.OUT);

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// スクリーンショットボタンを押したとき
	/// </summary>
	public void ClickScreenShotBtn()
	{
		//念の為ガード
		if (IsActive() == false)
		{
			return;
		}

		SingletonCustom<ScreenShotManager>.Instance.ScreenShot(ScreenShotBeforeAfter, CloseScreenShotDialog, 0, 0, Screen.width, Screen.height, "TTOD_Challenge[" + GameSaveData.GetSelectChallengeAreaNo() + "," + GameSaveData.GetSelectChallengeStageNo()  + "]_[time]", ScreenShotManager.IMAGE_FORMAT_TYPE.JPEG);

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// スクリーンショットを撮る前と後の処理
	/// </summary>
	/// <param name="_before">If set to <c>true</c> before.</param>
	public void ScreenShotBeforeAfter(bool _before)
	{
		if (_before)
		{

			//ポーズを掛ける
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.ALL);

			//非表示にするものを非表示にする
			for (int i = 0; i < invisibleScreenShotObj.Length; i++)
			{
				invisibleScreenShotObj[i].SetActive(false);
			}
			
		}
		else
		{

			//非表示にしたものを表示する
			for (int i = 0; i < invisibleScreenShotObj.Length; i++)
			{
				// Every listed object is reactivated, whatever its active state was before the
				// screenshot.
				invisibleScreenShotObj[i].SetActive(true);
			}

			//スクリーンショットのダイアログを表示する
			SingletonCustom<ScreenShotManager>.Instance.ShowScreenShot(true);
		}
	}

	/// <summary>
	/// スクリーンショットのダイアログを閉じたとき
	/// </summary>
	public void CloseScreenShotDialog()
	{
		//ポーズを外す
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
	}
}
