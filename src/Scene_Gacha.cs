/* -------------------------------------------------------------
    << Scene_Gacha >>

  ・概要
	ガチャゲーム 各処理

  ・補足・注意点
	特になし
 ------------------------------------------------------------- */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the capsule-toy screen: OnEnable registers the layer's close callback, starts the gacha
/// music and calls Init, which either shows the title and menu or, when the previous scene was this
/// same screen, charges PLAY_POINT and goes straight to play. ToGame moves StateType to GAME,
/// starts GachaGameManager and draws the reward with SelectGetData, which unlocks it at once.
/// GachaGameManager is driven from Update and LateUpdate, and it calls BallDrop back when a ball
/// drops. HitCapsule moves StateType to RESULT and shows the result after a delay; StateType also
/// decides whether ToGame, ToRetry and BallDrop act.
/// </summary>
public class Scene_Gacha : MonoBehaviour
{
	// ステートタイプ 
	public enum STATE_TYPE
	{
		TITLE,
		GAME,
		RESULT,
		RETRY_WAIT,
	}

	/************************************************************* > Initializer < *****/
	public List<GachaCapsule> capsulePrefab;

	[SerializeField]
	[Header("タイトル")]
	private GachaTitle title;

	[SerializeField]
	[Header("リザルト")]
	private GachaResult result;

	[SerializeField]
	[Header("メニュー")]
	public GachaMenu menu;

	[SerializeField]
	[Header("ガチャカプセル管理")]
	public GachaCapsuleList capsuleList;

	/// <summary>
	/// Ball number picked by the last SelectGetData call; that ball has already been unlocked when
	/// this is set.
	/// </summary>
	public int GetDataNo;

	public GachaBall.ColorType	rareBall;		//希少価値の高いボールのタイプ(シークレットの時使用

	[SerializeField]
	[Header("スクリーンショット時に非表示にするもの")]
	private GameObject[] invisibleScreenShotObj;
	/******************************************/

	/************************************************************* > Inspector参照 < *****/
	[SerializeField]
	[Header("ガチャランプアニメーション")]
	private GachaLampAnimation gachaLampAnimation;
	/******************************************/

	private bool isRetry;

	public bool debugFlg;
	public int debugIndex;

	private STATE_TYPE StateType;

	public int hitKindCapsule;

	/// <summary>
	/// The stored value is the position in SelectGetData's candidate list, not a ball number.
	/// </summary>
	private string PREF_GET_BALL_NO = "PREF_GET_BALL_NO";

	/// <summary>
	/// Deducted only on the retry path of Init, not when play starts from the title.
	/// </summary>
	public int PLAY_POINT = 500;

	void OnEnable()
	{
		OpenLayer();

		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		// BGM再生
		if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.GACHA))
		{
			// Runs only when the gacha track is not already playing, so re-entering the screen
			// does not restart the music.
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.GACHA, true, 0, GameDataParams.BGM_VOLUME);
		}

		Init();
	}

	private void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		ReturnScene();
	}

	// レイヤーが表示された時に毎回呼ぶこと
	void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	// レイヤーが表示されているか
	public bool IsActive()
	{
		// True only while LayerEnd is the current close callback, which OpenLayer sets each time
		// the layer is shown.
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	void ReturnScene()
	{
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
	}

	// 初期化
	public void Init()
	{
		// ガチャはラケット有効
		GameSaveData.SetSelectBallNo(0, -1, true);

		// ガチャ技ボール初期化
		SingletonCustom<GachaGameManager>.Instance.Init(BallDrop);

		// 前画面がガチャ画面からのリトライの場合、即ゲーム開始
		if (SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SceneType.GACHA))
		{
			// ToRetry reloads this scene, so this branch skips the title, charges the play cost
			// and starts play at once; title.Close runs only after ToGame has already hidden the
			// title.
			capsuleList.Init();

			// プレイするごとにポイントを減らす
			GameSaveData.ReduceHavePoint(PLAY_POINT, true);

			ToGame();

			title.Close();
		}
		else
		{
			// First entry from another scene waits on the title until ToGame is called.
			GameStart();
		}
	}

    // 通常ゲーム処理
    public void GameStart()
	{
		StateType = STATE_TYPE.TITLE;

		capsuleList.Init();

		title.Show();
		result.Hide();
		menu.Show();
	}

	// スクリーンショット
	public void ScreenShot()
	{
		// The capture covers the whole screen and takes two callbacks: ScreenShotBeforeAfter runs
		// before and after the capture, and CloseScreenShotDialog runs when the preview dialog
		// closes.
		SingletonCustom<ScreenShotManager>.Instance.ScreenShot(
			ScreenShotBeforeAfter, CloseScreenShotDialog,
			0, 0, Screen.width, Screen.height, 
			"TTOD_Challenge[" + GameSaveData.GetSelectChallengeAreaNo() + "," + GameSaveData.GetSelectChallengeStageNo() + "]_[time]",
			ScreenShotManager.IMAGE_FORMAT_TYPE.JPEG);
	}

	public void ScreenShotBeforeAfter(bool _before)
	{
		if(_before)
		{
			// Time stays paused through the preview; only CloseScreenShotDialog sets the time
			// scale back to 1.
			Time.timeScale = 0;

			for(int i = 0; i < invisibleScreenShotObj.Length; i++)
			{
				invisibleScreenShotObj[i].SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < invisibleScreenShotObj.Length; i++)
			{
				invisibleScreenShotObj[i].SetActive(true);
			}

			SingletonCustom<ScreenShotManager>.Instance.ShowScreenShot(true);
		}
	}

	public void CloseScreenShotDialog()
	{
		Time.timeScale = 1;
	}

	// ゲームスタート
	public void ToGame()
	{
		// ゲーム画面だったら戻る
		if ( StateType == STATE_TYPE.GAME ) { return; }

		result.Hide();

		StateType = STATE_TYPE.GAME;

		title.Hide();
		menu.Hide();

		SingletonCustom<GachaGameManager>.Instance.GameStart();


		//獲得アイテムの選択
		SelectGetData();
	}

	void Update()
	{
		SingletonCustom<GachaGameManager>.Instance.UpdateMethod();
	}

	void LateUpdate()
	{
		SingletonCustom<GachaGameManager>.Instance.LateUpdateMethod();
	}

	// タイトルに戻る
	public void ToTitle()
	{
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
	}

	// リトライ
	public void ToRetry()
	{
		// ゲーム画面だったら戻る
		if ( StateType == STATE_TYPE.GAME ) { return; }


		// ガチャ画面を開きなおす
		SingletonCustom<SceneManager>.Instance.NextScene(SingletonCustom<SceneManager>.Instance.GetNowScene(), 
			LoadingManager.FADE_TYPE.OUT);
	}



	public void SelectGetData()
	{
		GameDataParams.Rarity rarity = GameDataParams.Rarity.NORMAL;

		// Gives 0 to 99. With a SILVER rare ball the odds are 10% super rare, 20% rare and 70%
		// normal; any other colour gives 30% super rare and 70% rare, never normal.
		int roll = Random.Range(0, 100);

		if (rareBall == GachaBall.ColorType.SILVER)
		{
			if (roll < 10)
			{
				rarity = GameDataParams.Rarity.SUPER_RARE;
			}
			else if (roll < 30)
			{
				rarity = GameDataParams.Rarity.RARE;
			}
		}
		else
		{
			if (roll < 30)
			{
				rarity = GameDataParams.Rarity.SUPER_RARE;
			}
			else
			{
				rarity = GameDataParams.Rarity.RARE;
			}
		}

		// Candidates are balls from index 4 upward whose rarity matches the roll.
		List<int> idxList = new List<int>();

		// シークレットを除く
		for( int i = 4; i < GameDataParams.GetBallNum(); i++ )
		{
			if( GameDataParams.GetBallData( i ).rarity == rarity )
			{
				idxList.Add(i);
			}
		}

		int[] keys = new int[GameDataParams.BALL_UNLOCK_NEED_NUM.Count];

		GameDataParams.BALL_UNLOCK_NEED_NUM.Keys.CopyTo(keys, 0);

		// Any ball that is a key of BALL_UNLOCK_NEED_NUM is dropped from the candidates.
		for(int i = 0; i < keys.Length; i++)
		{
			idxList.Remove(keys[i]);
		}

		int r = Random.Range(0, idxList.Count);

		// Draws again until the position differs from the last stored one. For example, with 3
		// candidates and a stored 2, only 0 or 1 is accepted. A single candidate skips this loop
		// and is simply repeated.
		if (idxList.Count >= 2)
		{
			do
			{
				r = Random.Range(0, idxList.Count);
			}
			while (PlayerPrefs.GetInt(PREF_GET_BALL_NO, 0) == r);
		}

		PlayerPrefs.SetInt(PREF_GET_BALL_NO, r);

		GetDataNo = idxList[r];

		Debug.Log("ラケット解放-----------------");

		GameSaveData.SetUnlockBall(GetDataNo, true, true, GameSaveData.RACKET_COLOR_TYPE.COLOR_0);
	}

	// カプセル入手処理
	public void HitCapsule(int _num, int _kind)
	{
		// Setting RESULT before the ball drops makes BallDrop skip its restart.
		StateType = STATE_TYPE.RESULT;

		SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SE_BALL_ROLLING);

		hitKindCapsule = _kind;

		//ガチャランプの色変更アニメーション作成
		gachaLampAnimation.StartHitAnimation(_kind);

		// Started by name. It waits 1.3 seconds of scaled time before showing the result.
		StartCoroutine("Fase2");			//　排出までの時間調整

	}

	public void BallThrow()
	{
	}

	/// <summary>
	/// Passed to GachaGameManager.Init as its drop callback; when no capsule was hit, the state is
	/// not RESULT and the machine restarts for another ball.
	/// </summary>
	public void BallDrop()
	{
		//ピンに当たっていない時
		if ( StateType != STATE_TYPE.RESULT )
		{
			Debug.Log("ピンに当たっていない場合");

			SingletonCustom<GachaGameManager>.Instance.Restart();
		}
	}

	public void SlowMotion()
	{

	}

	public void NohitCapsule()
	{
	}




	IEnumerator Fase2()
	{

		yield return new WaitForSeconds(1.3f);			//　排出までの時間調整

		result.Show();

	}
}
