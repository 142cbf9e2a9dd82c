/*
 * Runs one throw of a pin-knocking mini game as a state machine that is driven from outside
 * through UpdateMethod and LateUpdateMethod. Init prepares the stage, players, ball and throwing
 * UI and sets the state to THROW_STANDBY. GameStart moves it to THROW_WAIT and BallThrow to
 * OBJ_STOP_WAIT. The update loop then moves to THROW_RESULT once the ball is stopped or in the
 * hole and the pins are all still. Every update also recounts fallen pins for the on-screen
 * counter. ShowResult turns the final count into points, a character reaction with voice, and the
 * result screen.
 */
using UnityEngine;

/// <summary>
/// ミニゲームマネージャークラス
/// </summary>
public class MiniGameManager : SingletonCustom< MiniGameManager >
{

	/// <summary>
	/// ゲームの各フェイズ
	/// </summary>
	public enum GameStateType
	{
		/// <summary>
		/// 投球準備
		/// </summary>
		THROW_STANDBY ,

		/// <summary>
		/// 投球待ち
		/// </summary>
		THROW_WAIT ,

		/// <summary>
		/// 球・ピンの停止待ち
		/// </summary>
		OBJ_STOP_WAIT ,

		/// <summary>
		/// 投球結果
		/// </summary>
		THROW_RESULT ,

		/// <summary>
		/// ピンのリセット
		/// </summary>
		LANE_RESET , 

		/// <summary>
		/// 次の投球へ
		/// </summary>
		NEXT_THROW , 
	};

	/// <summary>
	/// ゲーム状態保存キー ( 状態タイムによってミニゲーム復活 )
	/// </summary>
	public static string PREF_MINIGAME_SAVE_TIME = "PREF_MINIGAME_SAVE_TIME";

	/// <summary>
	/// ゲーム状態保存キー有効時間
	/// </summary>
	public static double PREF_MINIGAME_TIME_SPAN = ( 5 * 3600 );


	/// <summary>
	///  現在 プレイヤーフェイズ状態を取得
	/// </summary>
	public GameStateType GameState { get { return gameState; } set { gameState = value; } }

	/// <summary>
	/// ステートチェック
	/// </summary>
	/// <param name="_state">ステート状態</param>
	public bool CheckGameState( GameStateType _state )
	{
		// Only compares the current state with the given one; it makes no transition.
		return ( gameState == _state );
	}


	/// <summary>
	/// ゲーム状態
	/// </summary>
	private GameStateType gameState;

	/// <summary>
	/// ゲーム終了イベント
	/// </summary>
	public System.Action gameEndCallBack;

	/// <summary>
	/// 投球UIアンカー
	/// </summary>
	[SerializeField]
	[Header("投球UIアンカー")]
	private Transform ballThrowUiAnchor;

	/// <summary>
	/// 時間計測
	/// </summary>
	private float effectTime;

	/// <summary>
	/// 倒したピン数アンカー
	/// </summary>
	[SerializeField]
	[Header("倒したピン数アンカー")]
	private Transform fallPinNumAnchor;

	/// <summary>
	/// 倒したピン数
	/// </summary>
	[SerializeField]
	[Header("倒したピン数")]
	private NumberSpriteManager fallPinNum;

	/// <summary>
	/// 中心からの倒したピン数アンカー
	/// </summary>
	[SerializeField]
	[Header("倒したピン数の中心アンカー")]
	private Transform fallPinNumCenterAnchor;

	/// <summary>
	/// 倒したピン数一時保存用
	/// </summary>
	private int nowFallPinNum;

	/// <summary>
	/// 開始UI
	/// </summary>
	[SerializeField]
	[Header("開始UI")]
	private GameObject startUi;

	/// <summary>
	/// リザルトUI
	/// </summary>
	[SerializeField]
	[Header("リザルトUI")]
	private GameObject resultUi;

	/// <summary>
	/// リザルトの倒した数
	/// </summary>
	[SerializeField]
	[Header("リザルトの倒した数")]
	private NumberSpriteManager resultFallNum;

	/// <summary>
	/// 獲得ポイント
	/// </summary>
	[SerializeField]
	[Header("獲得ポイント")]
	private NumberSpriteManager getPoint;

	/// <summary>
	/// 所持ポイント
	/// </summary>
	[SerializeField]
	[Header("所持ポイント")]
	private NumberSpriteManager havePoint;

	/// <summary>
	/// フェイズ情報メッセージリスト(成功)
	/// </summary>
	private string []wordList_0 = 
	{
		"やったぜ！" ,
		"いい感じ！" ,
		"ナイスゲーム！" ,
	};

	/// <summary>
	/// フェイズ情報メッセージリスト(失敗)
	/// </summary>
	private string []wordList_1 = 
	{
		"気にしない" + System.Environment.NewLine + "気にしない！" ,
		"次だ、次！" ,
		"こんなはずじゃ…" ,
	};


	/// <summary>
	/// スタートキャラアンカー
	/// </summary>
	[SerializeField]
	[Header("スタートキャラアンカー")]
	private Transform startCharaAnchor;

	/// <summary>
	/// リザルトキャラアンカー
	/// </summary>
	[SerializeField]
	[Header("リザルトキャラアンカー")]
	private Transform resultCharaAnchor;

	/// <summary>
	/// 紙吹雪エフェクト
	/// </summary>
	[SerializeField]
	[Header("紙吹雪エフェクト")]
	private ParticleSystem confettiEffect;

	/// <summary>
	/// クラッカーエフェクト
	/// </summary>
	[SerializeField]
	[Header("クラッカーエフェクト")]
	private ParticleSystem crackerEffect;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="_gameEndCallBack">ゲーム終了イベント</param>
	public void Init( System.Action _gameEndCallBack )
	{
		SingletonCustom<MainStageManager>.Instance.Init( false );

		SingletonCustom<MainPlayerManager>.Instance.Init();

		SingletonPhoton< MainBallManager >.Instance.InitMiniGame();

		// The UI object is created under ballThrowUiAnchor first and only then initialized through
		// its singleton.
		BallThrowUI.Create( ballThrowUiAnchor );
		SingletonCustom<BallThrowUI>.Instance.Init();


		SingletonPhoton< MainBallManager >.Instance.BallStandby();	

		// Callers must pass a non-null action, because the THROW_RESULT branch of UpdateMethod
		// invokes it without a check.
		gameEndCallBack = _gameEndCallBack;

		// 開始状態
		gameState = GameStateType.THROW_STANDBY;

		// Shows character 1 at the start anchor with a normal face; GameStart hides it again.
		SingletonCustom< CharacterManager >.Instance.Show( 1 , startCharaAnchor.position , CharacterManager.FaceType.NORMAL , 1.1f , false , 0.5f );

		// Parks the fallen-pin counter at local y -500. BallThrow slides it up to 0 and ShowResult
		// slides it back down to -500.
		fallPinNumAnchor.SetLocalPositionY( -500.0f );

		fallPinNum.SetNumber( "0" , -1.0f , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );

	}

	/// <summary>
	/// ゲームスタート
	/// </summary>
	public void GameStart()
	{
		// Turns on the aiming arrow and the parameter gauge, then enters THROW_WAIT so that
		// UpdateMethod starts processing player input.
		SingletonCustom< BallThrowUI >.Instance.SetActiveThrowArrow( true , true );
		SingletonCustom< BallThrowUI >.Instance.SetParameterGauge();
		gameState = GameStateType.THROW_WAIT;

		SingletonCustom< CharacterManager >.Instance.Hide( 0.0f , false , 0.5f );
	}

	/// <summary>
	/// 無効時
	/// </summary>
	private void OnDisable()
	{
		base.OnDisable();
		// Clears any speech text left by ShowCharacter when this object is disabled.
		SingletonCustom< CharacterManager >.Instance.HideWord();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public void UpdateMethod()
	{
		// The stage is updated on every call whatever the state; the state-specific work follows.
		SingletonCustom<MainStageManager>.Instance.UpdateMethod();

		switch( gameState )
		{
		// Nothing happens in THROW_STANDBY; the state only leaves it when GameStart is called.
		case GameStateType.THROW_STANDBY:

			break;
		case GameStateType.THROW_WAIT:	// 投球待ち
			// Player input is processed only in this state, while the stage camera follows the
			// current ball's x position.
			SingletonCustom<MainPlayerManager>.Instance.UpdateMethod();
			SingletonCustom<MainStageManager>.Instance.SetStageCameraPosX( SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos( true ).x );
			break;
		case GameStateType.OBJ_STOP_WAIT:	// オブジェクト ( 球、ピン ) の停止待ち

			// On each update in this state, friction is updated, ball and pins are checked for
			// stopping, and the camera tracks the ball until the condition below holds.
			SingletonPhoton< MainBallManager >.Instance.UpdateDynamicFriction();
			SingletonPhoton< MainBallManager >.Instance.CheckBallStop();
			SingletonCustom<MainStageManager>.Instance.CheckPinStop();

			SingletonCustom<MainStageManager>.Instance.MoveCameraWork( SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos() );


			// Two things must hold together: the ball is in the hole or stopped, and all pins are
			// still. For example, a stopped ball with one pin still wobbling keeps the state here
			// for another update.
			if( SingletonPhoton<MainBallManager>.Instance.CheckBallState( MainBallManager.BallState.HOLE ) ||
				SingletonPhoton<MainBallManager>.Instance.CheckBallState( MainBallManager.BallState.STOP ) )
			{
				if( SingletonCustom<MainStageManager>.Instance.IsPinAllStop() )
				{
					gameState = GameStateType.THROW_RESULT;

				}
			}
			break;
		case GameStateType.THROW_RESULT:	// 投球結果
			// effectTime is reduced by each frame's time, and the game-end callback fires as soon
			// as it reaches zero or below.
			effectTime -= Time.deltaTime;
			if( effectTime <= 0.0f )
			{
				Debug.Log( "全フレーム終了" );
				gameEndCallBack();
			}
			break;
		// LANE_RESET passes straight to NEXT_THROW. NEXT_THROW has no case, so it does nothing
		// here.
		case GameStateType.LANE_RESET:
			gameState = GameStateType.NEXT_THROW;
			break;

		}

		// This runs after the switch in every state, so the counter keeps tracking pins during
		// standby and result as well.
		UpdateFalPinlNum();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public void LateUpdateMethod()
	{
		// Only forwards to the ball manager's late update.
		SingletonPhoton<MainBallManager>.Instance.LateUpdateMethod();	
	}

	/// <summary>
	/// 現在の倒したピン数更新
	/// </summary>
	private void UpdateFalPinlNum()
	{
		// Recounts the pins whose IsFall is set across the whole PinList on every call. Apart from
		// nowFallPinNum, no running total is kept.
		int fallNum = 0;
		for( int i = 0 ; i < SingletonCustom<MainStageManager>.Instance.PinList.Length ; i ++ )
		{
			if( SingletonCustom<MainStageManager>.Instance.PinList[ i ].IsFall )
			{
				fallNum ++;
			}
		}

		// 10の倍数になったらちょっと振動させる
		if( fallNum != 0 && nowFallPinNum % 10 != 0 && fallNum % 10 == 0 )
		{
			// The pulse runs only when the count lands on a nonzero multiple of ten from a value
			// that was not one. For example, 9 then 10 pulses, but the next call has a previous
			// value of 10 and does not. A jump from 8 to 12 never pulses. Any running pulse is
			// stopped first.
			iTween.Stop( fallPinNumCenterAnchor.gameObject );
			// The number is detached before the centre anchor moves to the number's centre, so it
			// does not move with the anchor. It is then reattached so that scaling pivots around
			// its visual centre.
			fallPinNum.transform.parent = fallPinNumCenterAnchor.transform.parent;
			fallPinNumCenterAnchor.transform.SetPosition( fallPinNum.GetCenterPos().x , fallPinNum.GetCenterPos().y , 
				fallPinNumCenterAnchor.transform.position.z );
			fallPinNum.transform.parent = fallPinNumCenterAnchor.transform;


			// Two tweens run in turn. The first scales up to 1.1 over 0.2 s after a 0.01 s delay.
			// The second scales back to 1.0 starting at 0.21 s, as the first ends.
			iTween.ScaleTo( fallPinNumCenterAnchor.gameObject , iTween.Hash
				(
					iTween.PARAM_LIST.IS_LOCAL , true ,
					iTween.PARAM_LIST.X , 1.1f , 
					iTween.PARAM_LIST.Y , 1.1f , 
					iTween.PARAM_LIST.TIME , 0.2f , 
					iTween.PARAM_LIST.DELAY ,0.01f 
				)
			);
			iTween.ScaleTo( fallPinNumCenterAnchor.gameObject , iTween.Hash
				(
					iTween.PARAM_LIST.IS_LOCAL , true ,
					iTween.PARAM_LIST.X , 1.0f , 
					iTween.PARAM_LIST.Y , 1.0f , 
					iTween.PARAM_LIST.TIME , 0.25f , 
					iTween.PARAM_LIST.DELAY ,0.21f 
				)
			);
		}

		// Stored as the previous count for the next multiple-of-ten test, and the counter text is
		// redrawn from it.
		nowFallPinNum = fallNum;
		fallPinNum.SetNumber( nowFallPinNum.ToString() , -1.0f , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );
	}

	/// <summary>
	/// 投球
	/// </summary>
	public void BallThrow()
	{
		// Slides the counter from its parked -500 up to local y 0 over one second.
		iTween.MoveTo( fallPinNumAnchor.gameObject , iTween.Hash
			(
				iTween.PARAM_LIST.IS_LOCAL , true , 
				iTween.PARAM_LIST.Y , 0 , 
				iTween.PARAM_LIST.TIME , 1.0f
			)
		);

		// The camera move target is raised by 5 units on y and written back before
		// SetCameraMoveStartData is called.
		Vector3 newCameraMove = SingletonCustom< MainStageManager >.Instance.GetCameraMovePos();
		newCameraMove.y += 5.0f;
		SingletonCustom< MainStageManager >.Instance.SetCameraMovePos( newCameraMove );
		SingletonCustom< MainStageManager >.Instance.SetCameraMoveStartData();

		// From here, UpdateMethod waits for the ball and pins to stop.
		gameState = GameStateType.OBJ_STOP_WAIT;
	}

	/// <summary>
	/// スタートUI隠す
	/// </summary>
	public void HideStartUI()
	{
		startUi.gameObject.SetActive( false );
	}

	/// <summary>
	/// 結果表示
	/// </summary>
	public void ShowResult()
	{
		// The same fallen-pin count as the counter, computed afresh from PinList.
		int pinCount = 0;
		int getPointValue = 0;	// 獲得ポイント
		for( int i = 0 ; i < SingletonCustom<MainStageManager>.Instance.PinList.Length ; i ++ )
		{
			if( SingletonCustom<MainStageManager>.Instance.PinList[ i ].IsFall )
			{
				pinCount ++;
			}
		}

		ShowCharacter( pinCount );


		resultFallNum.SetNumber( pinCount.ToString() , -1.0f , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );

		// Each fallen pin is worth ten points; for example, 37 pins give 370.
		getPointValue = pinCount * 10;
		getPoint.SetNumber( getPointValue.ToString() , -1.0f , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );
		// The held points are drawn before AddHavePoint runs, so the screen shows the total
		// without this game's gain.
		havePoint.SetNumber( GameSaveData.GetHavePoint().ToString() , -1.0f , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );


		// ポイント加算
		GameSaveData.AddHavePoint( getPointValue , true );

		// Slides the counter back down to its parked -500.
		iTween.MoveTo( fallPinNumAnchor.gameObject , iTween.Hash
			(
				iTween.PARAM_LIST.IS_LOCAL , true , 
				iTween.PARAM_LIST.Y , -500.0f , 
				iTween.PARAM_LIST.TIME , 1.0f
			)
		);
		resultUi.SetActive( true );
	}


	/// <summary>
	/// キャラクター表示
	/// </summary>
	/// <param name="_fallNum">倒したピン数</param>
	private void ShowCharacter( int _fallNum )
	{
		int selectIdx = 0;
		CharacterManager.FaceType faceIdx = CharacterManager.FaceType.NORMAL;
		// Fallen-pin counts map to tiers. 0–29 and 30–39 both pick a random line from wordList_1
		// but use different faces. 40–49 gets the normal face, 50–59 a fixed line, 60–99 a random
		// wordList_0 line plus win effects, and 100 or more a perfect line plus win effects. For
		// example, 45 lands in the NORMAL tier.
		if( _fallNum <= 29 )
		{
			faceIdx = CharacterManager.FaceType.SP_3;
			// Integer Random.Range excludes its upper bound, so selectIdx is 0 to 2 and matches
			// the three voice cases.
			selectIdx = Random.Range( 0 , wordList_1.Length );
			SingletonCustom<CharacterManager>.Instance.ShowWord( wordList_1[ selectIdx ] , 0.0f );
			switch( selectIdx )
			{
			case 0:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.BAD_0 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			case 1:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.BAD_1 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			case 2:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.BAD_2 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			}
		}
		else if( _fallNum <= 39 )
		{
			faceIdx = CharacterManager.FaceType.SP_2;
			selectIdx = Random.Range( 0 , wordList_1.Length );
			SingletonCustom<CharacterManager>.Instance.ShowWord( wordList_1[ selectIdx ] , 0.0f );
			switch( selectIdx )
			{
			case 0:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.BAD_0 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			case 1:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.BAD_1 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			case 2:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.BAD_2 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			}
		}
		else if( _fallNum <= 49 )
		{
			faceIdx = CharacterManager.FaceType.NORMAL;
			SingletonCustom<CharacterManager>.Instance.ShowWord( "まぁまぁだな" , 0.0f );
			SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.NORMAL_0 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );
		}
		else if( _fallNum <= 59 )
		{
			faceIdx = CharacterManager.FaceType.SP_1;
			SingletonCustom<CharacterManager>.Instance.ShowWord( "いただき！" , 0.0f );
			SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.GOOD_4 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );
		}
		else if( _fallNum <= 99 )
		{
			faceIdx = CharacterManager.FaceType.SP_0;
			selectIdx = Random.Range( 0 , wordList_0.Length );
			SingletonCustom<CharacterManager>.Instance.ShowWord( wordList_0[ selectIdx ] , 0.0f );
			switch( selectIdx )
			{
			case 0:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.GOOD_1 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			case 1:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.GOOD_2 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			case 2:		SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.GOOD_3 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );	break;
			}

			PlayWinEffect();
		}
		else
		{
			faceIdx = CharacterManager.FaceType.SP_0;
			SingletonCustom<CharacterManager>.Instance.ShowWord( "パーフェクト！！" , 0.0f );
			SingletonCustom< AudioManager >.Instance.VoicePlay( AudioManager.VOICE_BOY_INDEX.GOOD_0 , false , 0.0f , 1.0f , 1.0f , 0.0f , false );

			PlayWinEffect();
		}

		// The character is shown only after the reaction is chosen, using the face that the tier
		// picked.
		SingletonCustom< CharacterManager >.Instance.Show( 1 , resultCharaAnchor.position , faceIdx , 1.1f , false , 0.5f );
	}

	/// <summary>
	/// 勝利時エフェクト再生
	/// </summary>
	private void PlayWinEffect()
	{
		confettiEffect.Play();
		// Both particle systems start together, and the cracker sound is played twice; the two
		// calls differ only in their last argument.
		crackerEffect.Play();
		SingletonCustom< AudioManager >.Instance.SePlay( AudioManager.SE_INDEX.CRACKER , false , 0.0f , 1.0f , 1.0f , 0.0f );
		SingletonCustom< AudioManager >.Instance.SePlay( AudioManager.SE_INDEX.CRACKER , false , 0.0f , 1.0f , 1.0f , 0.425f );
	}
}
