/*
 * Drives the in-game bowling UI. It spawns prefab effects from Resources under effectAnchor for
 * throw results, game start and game set. It passes pin-standing data to the remaining-pins
 * display and starts the turn, time-over and help-balloon productions. It also routes button
 * clicks to sound playback and scene changes. Result and pause screens are instantiated under
 * uiAnchor according to the mode selected in GameSaveData, and the created instances are kept in
 * fields that IsShowResult and IsShowPause test. Pause screens are reused once created, while
 * ShowResult creates a new result screen on every call.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameUiManager : SingletonCustom
<GameUiManager>
{
	/// <summary> UIアンカー </summary>
	[SerializeField, Header( "UIアンカー" )]
	private Transform		uiAnchor ;
	
	/// <summary> エフェクトアンカー </summary>
	[SerializeField, Header( "エフェクトアンカー" )]
	private Transform		effectAnchor ;
	
	/// <summary> ポーズボタン </summary>
	[SerializeField, Header( "ポーズボタン" )]
	private GameObject		pauseButton ;
	/// <summary>
	/// Created by ShowPause on the first pause in SINGLE or MULTI mode and reused afterwards; null
	/// until then.
	/// </summary>
	private PauseManager	pauseManager ;
	
	/// <summary> 退出ボタン </summary>
	[SerializeField, Header( "退出ボタン" )]
	private GameObject		exitButton ;
	/// <summary>
	/// Set by ShowResult in SINGLE, MULTI and NETWORK modes; once it is non-null, IsShowResult
	/// reports true.
	/// </summary>
	private ResultManager	resultManager ;
	/// <summary>
	/// Set by ShowResult in REAL_TIME mode and also tested by IsShowResult.
	/// </summary>
	private RealTimeResultManager realTimeResultManager;
	//挑戦モード
	//リザルトマネージャー
	ChallengePause          challengePauseManager;
	/// <summary>
	/// Result screen for CHALLENGE mode, created by ShowResult and tested by IsShowResult.
	/// </summary>
	ChallengeResult         challengeResultManager;
	//ここまで	
	/// <summary> 残りピン表示 </summary>
	[SerializeField, Header( "残ピン表示" )]
	private RemainingPinsManager	remainingPins ;
	
	/// <summary> 各レイアウトルート </summary>
	[SerializeField, Header( "各レイアウトルート" )]
	private GameObject[]	arrayLayoutRoot ;
	
	/// <summary> 一人用エリア数 </summary>
	[SerializeField, Header( "一人用エリア数" )]
	private TextMesh		textSingleArea ;
	
	/// <summary> 一人用情報UI移動用ルート </summary>
	[SerializeField, Header( "一人用情報UI移動用ルート" )]
	private GameObject		rootSingleMove ;
	
	/// <summary> 通信用情報UI移動用ルート </summary>
	[SerializeField, Header( "通信用情報UI移動用ルート" )]
	private GameObject		rootNetworkMove ;
	
	/// <summary> スコア管理 </summary>
	[SerializeField, Header( "スコア管理" )]
	private ScoreBoard			scoreBoard;
	[SerializeField, Header( "スコア管理（対戦用）" )]
	private ScoreBoardMulti scoreBoardMulti;
	
	/// <summary> スコア管理（通信対戦用） </summary>
	[SerializeField, Header( "スコア管理（通信対戦用）" )]
	private ScoreBoard	scoreBoardNetwork ;
	
	/// <summary> スコア表示 </summary>
	[SerializeField, Header( "スコア表示" )]
	private ScoreDisplay	scoreDisplay ;
	
	/// <summary> 吹き出し表示 </summary>
	[SerializeField, Header( "吹き出し表示" )]
	private Balloon			balloon ;
	
	/// <summary> リザルト </summary>
	[SerializeField, Header( "リザルト" )]
	private Result			result ;
	
	/// <summary> 対戦相手称号名 </summary>
	[SerializeField, Header( "対戦相手称号名" )]
	private TextMesh		opponentNickname ;
	
	/// <summary> 対戦相手プレイヤー名 </summary>
	[SerializeField, Header( "対戦相手プレイヤー名" )]
	private TextMesh		opponentPlayerName ;
	
	/// <summary>
	/// Holds the instance spawned by PlayGameSetEffect; IsPlayGameSetEffect reports whether it is
	/// set.
	/// </summary>
	private GameSetEffect	gameSetEffect ;
	
	/// <summary>
	/// Holds the instance spawned by PlayStartEffect.
	/// </summary>
	private StartEffect		startEffect ;
	
	/// <summary> 回線接続ダイアログ </summary>
	public OnlineAccessDialog	dialog = null ;
	
	//***フェードに合わせて処理を呼ぶ***
	private TransFade		transFade ;
	public delegate void	FadeMethod() ;
	public FadeMethod		fadeMethod = null ;
	//***フェードに合わせて処理を呼ぶ***
	
	//演出
	/// <summary> ターン演出 </summary>
	[SerializeField, Header( "ターン演出作成" )]
	private TurnProduction	turnProduction ;
	
	/// <summary> 時間切れ演出 </summary>
	[SerializeField, Header( "タイムアウト演出作成" )]
	private TimeOverProduction	timeOverProduction ;
	
	/// <summary> ヘルプバルーン演出 </summary>
	[SerializeField, Header( "ヘルプバルーン演出作成" )]
	private HelpBalloon		helpBalloon ;
	
	/// <summary> エフェクトの位置のオフセット値 </summary>
	private Vector3			effectPosOffset = new Vector3( 0.0f, 90.0f, 0.0f ) ;
	
	
	/// <summary> 初期化 </summary>
	public void	Init()
	{
		//共有機能非表示
		if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.NETWORK ) ||
            GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.NETWORK ))
		{
			// The pause button is hidden in NETWORK mode; ShowPause has no NETWORK case either.
			pauseButton.SetActive( false ) ;
		}
	}
	
	/// <summary> 更新メソッド </summary>
	public void	UpdateMethod()
	{
	}
	
	/// <summary> 投球リザルトのエフェクト再生  </summary>
	/// <param name="_frameNo">フレーム番号</param>
	/// <param name="_throwNo">投球回数</param>
	/// <param name="_scoreData">スコアデータ</param>
	/// <param name="_lastFrame">
	/// 最終フレーム（10フレーム目）かどうか
	/// true : 最終フレームである
	/// false : 最終フレームでない
	/// </param>
	/// <returns>
	/// 結果演出再生時間
	/// as seconds
	/// </returns>
	public float	PlayThrowResultEffect(
                    int _frameNo,
                    int _throwNo,
                    ScoreManager.ScoreData _scoreData,
                    bool _lastFrame )
	{
		// Stays empty when no branch below matches, which selects the fixed-duration fallback at
		// the end of the method.
		string		path = string.Empty ;
		
		// The outcome tests run in a fixed order (gutter, strike, spare, split, then zero pins),
		// so only the first matching test picks the effect and sounds.
		if( _scoreData.frameList[ _frameNo ].IsGutter( _throwNo ) )
		{	//ガター
			path = "GutterEffect" ;
			
			//サウンド(SE)
			SingletonCustom<AudioManager>.Instance.SePlay(
                AudioManager.SE_INDEX.DISCOURAGEMENT,
                false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
			
			//サウンド(VOICE)
			SingletonCustom<AudioManager>.Instance.VoicePlay(
                AudioManager.VOICE_GIRL_INDEX.GUTTER,
                false, 0.0f, 1.0f, 1.0f, 0.0f, false ) ;
		}
		else if( _scoreData.frameList[ _frameNo ].IsStrike( _throwNo ) )
		{	//ストライク
			// StrikeEffect is the default for a strike; the check below may replace it with
			// PerfectEffect.
			path = "StrikeEffect" ;
			
			// Two or more consecutive strikes for the current member lead to the perfect-game
			// test; a single strike keeps StrikeEffect.
			if( 
				SingletonCustom<ScoreManager>.Instance.GetScoreData( 
				SingletonCustom<MainPlayerManager>.Instance.NowMemberNo ).GetContinuousStrikeNum() >= 2 )
			{
				//2連続ストライクだったら
				int	frameNum ;
				// The frame count comes from RealTimeGameManager in REAL_TIME mode and from
				// MainGameManager in every other mode.
				if( GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME) )
				{
					frameNum = global::SingletonPhoton<RealTimeGameManager>.Instance.FrameNum ;
				}
				else
				{
					frameNum = global::SingletonCustom<MainGameManager>.Instance.FrameNum ;
				}
				
				// A perfect game needs frameNum + 2 consecutive strikes, because the last frame
				// allows two extra throws: 12 strikes for a 10-frame game, 7 for a 5-frame game.
				if( SingletonCustom<ScoreManager>.Instance.GetScoreData( 
					SingletonCustom<MainPlayerManager>.Instance.NowMemberNo ).GetContinuousStrikeNum()
					== ( frameNum + 2 ) )
				{
					//パーフェクトだったら
					path = "PerfectEffect" ;
				}
			}
			
			//歓声
			SingletonCustom<AudioManager>.Instance.SePlay(
                AudioManager.SE_INDEX.CHEER,
                false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
		}
		else if( _scoreData.frameList[ _frameNo ].IsSpare( _throwNo ) )
		{	//スペア
			path = "SpareEffect" ;
			
			//拍手
			SingletonCustom<AudioManager>.Instance.SePlay(
                AudioManager.SE_INDEX.APPLAUSE_1,
                false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
			
			//サウンド(VOICE)
			SingletonCustom<AudioManager>.Instance.VoicePlay(
                AudioManager.VOICE_GIRL_INDEX.SPARE,
                false, 0.0f, 1.0f, 1.0f, 0.0f, false ) ;
		}
		else if( _scoreData.frameList[ _frameNo ].IsSplit( _throwNo ) &&
            SingletonCustom<MainPlayerManager>.Instance.NowThrowNo != 2 )
		{	//スプリット
			// The split effect is skipped when MainPlayerManager.NowThrowNo is 2; such a throw
			// falls through to the zero-pin test below.
			path = "SplitEffect" ;
			
			//サウンド(SE)
			SingletonCustom<AudioManager>.Instance.SePlay(
                AudioManager.SE_INDEX.SPLIT,
                false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
			
			//サウンド(VOICE)
			SingletonCustom<AudioManager>.Instance.VoicePlay(
                AudioManager.VOICE_GIRL_INDEX.SPLIT,
                false, 0.0f, 1.0f, 1.0f, 0.0f, false ) ;
		}
		else
		{	//ミス(倒れた本数が0本)
			// Reached when none of the tests above matched; only a throw that knocked down zero
			// pins gets MissEffect, and otherwise path stays empty with no sound played.
			if( _scoreData.frameList[ _frameNo ].GetFallNum( _throwNo ) == 0 )
			{
				path = "MissEffect" ;
				
				//ガッカリ
				SingletonCustom<AudioManager>.Instance.SePlay(
                    AudioManager.SE_INDEX.DISCOURAGEMENT,
                    false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
				
				//サウンド(VOICE)
				SingletonCustom<AudioManager>.Instance.VoicePlay(
                    AudioManager.VOICE_GIRL_INDEX.MISS,
                    false, 0.0f, 1.0f, 1.0f, 0.0f, false ) ;
			}
		}
		
		//エフェクト再生
		if( path == string.Empty )
		{	//パスが空なら
			// No prefab is spawned in this case, but callers still get half a second to wait
			// before continuing.
			return( 0.5f ) ;
		}
		
		// Spawns the chosen prefab from the Resources root, parented to effectAnchor and lifted 90
		// units on Y by effectPosOffset. It returns the duration reported by the prefab's
		// ThrowResultEffect component, so each of these prefabs must carry that component.
		return(
			( Instantiate(
				Resources.Load( path ),
				effectAnchor.position + effectPosOffset,
				Quaternion.identity,
                effectAnchor ) as GameObject ).GetComponent<ThrowResultEffect>().GetEffectTime() ) ;
	}
	
	/// <summary> ゲームセットエフェクトの再生 </summary>
	public void		PlayGameSetEffect()
	{
		// Loaded from the Effect folder under Resources and placed like the throw-result effects;
		// the kept reference drives IsPlayGameSetEffect.
		gameSetEffect = ( Instantiate(
			Resources.Load( "Effect/GameSetEffect" ),
			effectAnchor.position + effectPosOffset,
			Quaternion.identity,
			effectAnchor ) as GameObject ).GetComponent<GameSetEffect>() ;
	}
	
	/// <summary> ゲームセットエフェクトの予約再生 </summary>
	/// <returns>true: ゲームセットエフェクト予約中 false: ゲームセットエフェクト予約していない</returns>
	public bool		IsPlayGameSetEffect()
	{
		// True from the first PlayGameSetEffect call onward; Unity's overloaded null comparison
		// also returns false once the spawned object has been destroyed.
		return( gameSetEffect != null ) ;
	}
	
	/// <summary> スタートエフェクトの再生 </summary>
	public void		PlayStartEffect()
	{
		// Same placement as the game-set effect; the reference is stored in startEffect.
		startEffect = ( Instantiate(
			Resources.Load( "Effect/StartEffect" ),
			effectAnchor.position + effectPosOffset,
			Quaternion.identity,
			effectAnchor ) as GameObject ).GetComponent<StartEffect>() ;
	}
	
	/// <summary> 残りピンの数を更新 </summary>
	public void		SetRemainingPins(bool[] _isPinStandList)
	{
		// RemainingPinsManager indexes this array once per pin sprite, so it must have at least as
		// many entries as the display has pins.
		remainingPins.SetPinData( _isPinStandList ) ;
	}
	
	/// <summary> 残りピンの数を初期化 </summary>
	public void		SetInitRemainingPins()
	{
		// Returns every pin sprite to the standing, full-brightness colour.
		remainingPins.SetInitPinData() ;
	}
	
	/// <summary> 残りピン表示などの表示・非表示をコントロール </summary>
	/// <param name="_show">
	/// true : 表示
	/// false : 非表示
	/// </param>
	public void		ShowRemainingPins( bool _show )
	{
		// Shows or hides the whole remaining-pins object rather than individual pins.
		remainingPins.gameObject.SetActive( _show ) ;
	}
	
	/// <summary> ターン演出再生開始 </summary>
	/// <returns>ターン演出再生時間</returns>
	public float	PlayTurnProduction()
	{
		// Runs the turn production for the member whose turn it is now and returns the duration
		// that TurnProduction reports.
		return( turnProduction.StartProduction( 
			SingletonCustom<MainPlayerManager>.Instance.NowMemberNo ) ) ;
	}
	
	/// <summary> ユーザーデータ追加ターン演出再生開始 </summary>
	/// <param name="_title">称号</param>
	/// <param name="_name">プレイヤー名</param>
	public void	StartProductionUserData( string _title, string _name )
	{
		// Same current member as PlayTurnProduction, with the title and player name passed along
		// for display.
		turnProduction.StartProductionUserData( 
			SingletonCustom<MainPlayerManager>.Instance.NowMemberNo, _title, _name ) ;
	}
	
	/// <summary> 時間切れ演出再生開始 </summary>
	/// <param name="_kind"></param>
	/// <seealso cref="TimeOverProduction.OneMore"/>
	/// <seealso cref="TimeOverProduction.Machine"/>
	/// <returns>上映時間管理（秒）</returns>
	public float	PlayTimeOverProduction( int _kind )
	{
		// _kind is passed straight to TimeOverProduction, and the value returned is that
		// production's duration in seconds.
		return( timeOverProduction.StartProduction( _kind ) ) ;
	}
	
	/// <summary> ヘルプバルーン演出再生開始 </summary>
	/// <returns>上映時間管理（秒）</returns>
	public float	PlayHelpBalloon()
	{
		// Returns the help balloon production's duration in seconds.
		return( helpBalloon.StartProduction() ) ;
	}
	
	
	//*******************************************************************************
	//ボタンコールバック
	//*******************************************************************************
	
	/// <summary> スクリーンショットを撮るボタン クリックした時 </summary>
	public void	ClickCapture()
	{
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
            AudioManager.SE_INDEX.BUTTON_COMMON,
            false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> タイトルへのボタン クリックした時 </summary>
	public void	ClickTitle()
	{
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
            AudioManager.SE_INDEX.BUTTON_COMMON,
            false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
		
		//Scene遷移
		SingletonCustom<SceneManager>.Instance.NextScene(
            SceneManager.SceneType.TITLE,
            LoadingManager.FADE_TYPE.OUT,  //黒
            false, 0.0f ) ;
        
        //サウンド(SE)
        SingletonCustom<AudioManager>.Instance.SeStop(
            AudioManager.SE_INDEX.SE_MAIN_GAME_RESULT);
	}
	
	/// <summary> リトライボタン クリックした時 </summary>
	public void	ClickRetry()
	{
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
            AudioManager.SE_INDEX.BUTTON_COMMON,
            false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
		
		// Reloads the main game scene with the same fade settings ClickTitle uses, then stops the
		// result-screen sound.
		SingletonCustom<SceneManager>.Instance.NextScene(
            SceneManager.SceneType.MAIN_GAME,
            LoadingManager.FADE_TYPE.OUT,
            false, 0.0f ) ;
        
        //サウンド(SE)
        SingletonCustom<AudioManager>.Instance.SeStop(
            AudioManager.SE_INDEX.SE_MAIN_GAME_RESULT);
	}
	
	/// <summary> Twitterへ呟くボタン クリックした時 </summary>
	public void	ClickTwitter()
	{
		// Posts with empty text arguments through PostShare before the button sound plays.
		PostShare.ToTwitter( string.Empty, string.Empty ) ;
		
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
            AudioManager.SE_INDEX.BUTTON_COMMON,
            false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> LINEにおくるボタン クリックした時 </summary>
	public void	ClickLINE()
	{
		// Sends an empty message through PostShare before the button sound plays.
		PostShare.ToLINE( string.Empty ) ;
		
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
            AudioManager.SE_INDEX.BUTTON_COMMON,
            false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> ネットワーク対戦ボタン クリックした時 </summary>
	public void	ClickNetworkClose()
	{
		// The characters are hidden before the scene change to the online battle scene.
		SingletonCustom<CharacterManager>.Instance.Hide( 0.0f, true, 1.0f ) ;
		
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
            AudioManager.SE_INDEX.BUTTON_COMMON,
            false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
			
		//Scene遷移
		SingletonCustom<SceneManager>.Instance.NextScene(
			SceneManager.SceneType.ONLINE_BATTLE,
            LoadingManager.FADE_TYPE.OUT,  //黒
            false, 0.0f ) ;
	}
	//*******************************************************************************
	
	/// <summary>
	/// リザルト作成
	/// </summary>
	/// <param name="_clear"></param>
	public void	ShowResult(bool _clear = false)
	{
		// A mode not listed in these cases creates nothing, so IsShowResult stays false for it.
		switch( GameSaveData.GetSelectGameMode() )
		{
		case GameSaveData.MainGameMode.SINGLE:
		case GameSaveData.MainGameMode.MULTI:
		case GameSaveData.MainGameMode.NETWORK:
			// Each call instantiates a fresh result screen under uiAnchor, placed at uiAnchor's
			// world position minus this object's local position, and opens it immediately.
			resultManager = ( Instantiate(
				Resources.Load( "UI/Result/ResultManager" ),
				uiAnchor.transform.position - transform.localPosition,	//位置合わせ
				Quaternion.identity,
				uiAnchor ) as GameObject ).GetComponent<ResultManager>() ;
			
			resultManager.Open() ;
			break ;
		//挑戦モード 挑戦結果
		case GameSaveData.MainGameMode.CHALLENGE:			
			// _clear is used only in this case, where it is handed to the challenge result screen.
			challengeResultManager = ( Instantiate(
				Resources.Load( "UI/ChallengeResult" ),
				uiAnchor.transform.position - transform.localPosition,	//位置合わせ
				Quaternion.identity,
				uiAnchor ) as GameObject).GetComponent<ChallengeResult>() ;
			
			challengeResultManager.ShowResult( _clear ) ;
			break ;
		case GameSaveData.MainGameMode.REAL_TIME:
			// The real-time result prefab is loaded from the Resources root and placed the same
			// way as the other result screens.
			realTimeResultManager = ( Instantiate(
				Resources.Load( "RealTimeResultManager" ),
				uiAnchor.transform.position - transform.localPosition,	//位置合わせ
				Quaternion.identity,
				uiAnchor ) as GameObject).GetComponent<RealTimeResultManager>() ;
			
			realTimeResultManager.Open() ;
			break ;
		}
	}
	
	/// <summary> リザルト表示状態か取得 </summary>
	/// <returns>
	/// true : リザルト表示中
	/// false : リザルト非表示中
	/// </returns>
	public bool IsShowResult
	{
		get
		{
			// True once any of the three result screens has been created and still exists; no code
			// here resets these fields.
			return( resultManager != null ||
				challengeResultManager != null ||
                realTimeResultManager != null);
		}
	}

	/// <summary> ポーズ画面作成 </summary>
	public void	ShowPause()
	{
		// NETWORK and REAL_TIME have no case here, so no pause screen is made in those modes.
		switch( GameSaveData.GetSelectGameMode() )
		{
		case GameSaveData.MainGameMode.SINGLE:
		case GameSaveData.MainGameMode.MULTI:
			// Created on the first pause and reused afterwards, so the layout PauseManager.Open
			// performs once is kept between pauses.
			if( pauseManager == null )
			{
                pauseManager = (Instantiate(
                    Resources.Load("UI/PauseManager"),
                    uiAnchor.transform.position - transform.localPosition,  //位置合わせ
                    Quaternion.identity,
                    uiAnchor) as GameObject).GetComponent<PauseManager>();
            }
			
			// Open runs on every pause, whether the instance is new or reused.
			pauseManager.Open() ;
            break;
        //挑戦モード ポーズ
        case GameSaveData.MainGameMode.CHALLENGE:
            // CHALLENGE mode follows the same create-once, reuse-afterwards pattern with its own
            // prefab.
            if ( challengePauseManager == null )
			{
                challengePauseManager = (Instantiate(
                    Resources.Load("UI/ChallengePause"),
                    uiAnchor.transform.position - transform.localPosition,  //位置合わせ
                    Quaternion.identity,
                    uiAnchor) as GameObject).GetComponent<ChallengePause>();
            }
            challengePauseManager.Show();
            break;
        }
	}
	
	/// <summary> ポーズ画面閉じる </summary>
	public void	ClosePause()
	{
		// Closing only acts on an instance that already exists; otherwise the call does nothing.
		switch( GameSaveData.GetSelectGameMode() )
		{
		case GameSaveData.MainGameMode.SINGLE:
		case GameSaveData.MainGameMode.MULTI:
			if( pauseManager != null )
			{
				pauseManager.ClosePause() ;
			}
            break;
		case GameSaveData.MainGameMode.CHALLENGE:
			if( challengePauseManager != null )
			{
				challengePauseManager.ClosePause();
			}
            break ;
		}
	}
	
	/// <summary> ポーズ表示状態か取得 </summary>
	/// <returns>
	/// true : ポーズ表示中
	/// false : ポーズ非表示中
	/// </returns>
	public bool IsShowPause
	{
		get
		{
			// A pause screen from either mode counts, and each reference is tested for null before
			// IsShow is called on it.
			return( ( pauseManager != null &&
				pauseManager.IsShow() ) ||
				( challengePauseManager != null &&
				challengePauseManager.IsShow() ) ) ;
		}
	}
}
