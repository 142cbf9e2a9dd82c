/*
 * Shows the in-game pause screen. Open registers LayerEnd as the close callback of SceneManager's
 * current layer, sets the GAME pause flag, lays out score boards for the selected mode once per
 * instance, refreshes their scores and activates pauseObj. IsActive compares the current layer's
 * close callback with this instance's LayerEnd, and every button handler and ClosePause return
 * early when the two differ. ClosePause hides pauseObj, completes the layer close and clears the
 * pause flag. The buttons that leave the game ask for confirmation through DM's dialog before
 * changing scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class PauseManager : SingletonCustom
<PauseManager>
{
	/// <summary> ポーズ管理 </summary>
	public enum	RESULT_TYPE
	{
		SINGLE,			//一人用
		BATTLE_CPU,		//ビクトリーモードのCPU戦
		MULTI,			//眞武試合
		NETWORK,		//通信対戦
	}
	
	/// <summary> 見題 </summary>
	[SerializeField, Header( "見題" )]
	private Transform			headling ;
	
	/// <summary> サウンドマネージャー </summary>
	[SerializeField, Header( "サウンドマネージャー" )]
	private SoundManager		soundManager ;
	
	/// <summary> ポーズオブジェクト </summary>
	[SerializeField, Header( "ポーズオブジェクト" )]
	private GameObject			pauseObj ;
	
	/// <summary>
	/// Filled by InitSingle or InitMulti; in UpdateScoreBoard, board i receives score data i.
	/// </summary>
	private List<ScoreBoard>	scoreBoardList = new List<ScoreBoard>() ;
	
	/// <summary> スコアボードアンカー </summary>
	[SerializeField, Header( "スコアボードアンカー" )]
	private Transform			scoreBoardAnchor ;
	/// <summary>
	/// Set after the first Open so that the anchor, heading and board layout steps run only once
	/// per instance.
	/// </summary>
	private bool				isSettingPos ;
	/// <summary>
	/// Anchor Y shift: index 0 for a single player, index 1 for two or more players.
	/// </summary>
	private float[]				singleScoreBoardAnchorOffset = { 74.36f, 15.66f } ;
	/// <summary>
	/// Vertical spacing between boards: index 0 for 10-frame games, index 1 otherwise.
	/// </summary>
	private float[]				singleScoreBoardOffset = { 285.9f, 260.6f } ;
	/// <summary>
	/// Board scale: index 0 for 10-frame games, index 1 otherwise; index 1 also applies to a lone
	/// board in 5-frame games.
	/// </summary>
	private float[]				singleScoreBoardScale = { 0.75f, 0.86f } ;
	/// <summary>
	/// Vertical spacing between boards in MULTI mode with fewer than 10 frames.
	/// </summary>
	private float				multiScoreBoardOffset = 146.0f ;
	private float				multiScoreBoardScale = 0.65f ;
	
	/// <summary> ハイスコアアンカーリスト </summary>
	[SerializeField, Header( "ハイスコアアンカーリスト" )]
	private GameObject[]		highScoreAnchorList ;

	/// <summary> ハイスコアリスト </summary>
	[SerializeField, Header( "ハイスコアリスト" )]
	private NumberSpriteManager[]	highScoreList ;

	/// <summary>
	/// Used in place of scoreBoardList in MULTI mode when the game has 10 frames.
	/// </summary>
	private ResultScoreBoardFull	multiScoreBoardFull ;
	
	
	/// <summary> レイヤー終了時のコールバック </summary>
	private void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		// A layer close started by SceneManager goes through the same ClosePause path as the close
		// button.
		ClosePause() ;
	}

	/// <summary> レイヤー追加 </summary>
	private void OpenLayer()
	{
		// Registers the callback for the current layer, which is what IsActive checks later.
		SceneManager.LayerClose _closeCallBack = LayerEnd;
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( _closeCallBack ) ;
	}
	
	/// <summary> リザルトレイヤー追加されているかどうか </summary>
	private bool IsActive()
	{
		SceneManager.LayerClose _closeCallBack = LayerEnd;
		// Delegates compare equal when their target and method match, so this is true only while
		// this instance's LayerEnd is the current layer's callback.
		return( SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == _closeCallBack );
	}
	
	/// <summary> スコアボードを更新 </summary>
	public void		UpdateScoreBoard()
	{
		// An empty list, as in MULTI mode with 10 frames, skips this loop, and only the full board
		// below is refreshed.
		for( int i = 0; i < scoreBoardList.Count; i++ )
		{
			scoreBoardList[ i ].SetData(
				SingletonCustom<ScoreManager>.Instance.GetScoreData( i ),
			 	SingletonCustom<MainGameManager>.Instance.FrameNum, false ) ;
		}

		if( multiScoreBoardFull!=null )
		{
			multiScoreBoardFull.UpdateScore();
		}
	}
	
	/// <summary> オープン </summary>
	public void	Open()
	{
		// Registering first makes IsActive true for the button handlers and for ClosePause.
		OpenLayer() ;
		
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) ;

		// Layout runs only on the first Open; modes other than SINGLE and MULTI skip it, but still
		// get the pause flag and the score refresh.
		if( isSettingPos == false )
		{
			switch( GameSaveData.GetSelectGameMode() )
			{
			case GameSaveData.MainGameMode.SINGLE:
				InitSingle() ;
				break ;
			
			case GameSaveData.MainGameMode.MULTI:
				InitMulti() ;
				break ;
			}
			
			isSettingPos = true ;
		}
		
		//スコアボードデータ更新
		UpdateScoreBoard() ;
		
		//ポーズ画面表示
		pauseObj.SetActive( true ) ;
	}
	
	/// <summary> 一人用の初期化 </summary>
	private void	InitSingle()
	{
		//スコアボードがなかったら生成
		if( scoreBoardList.Count == 0 )
		{
			string	fileName = string.Empty ;

			//アンカーポジション
			if ( SingletonCustom<MainPlayerManager>.Instance.MemberNum == 1 )
			{
				// One player adds 74.36 to the anchor's local Y; two or more players add 15.66.
				scoreBoardAnchor.AddLocalPositionY( singleScoreBoardAnchorOffset[ 0 ] ) ;
			}
			else
			{
				scoreBoardAnchor.AddLocalPositionY( singleScoreBoardAnchorOffset[ 1 ] ) ;
			}

			//スコアボード
			for( int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++ )
			{
				// 10-frame games use the ScoreBoardFull prefab; any other frame count uses
				// ScoreBoard.
				if ( SingletonCustom<MainGameManager>.Instance.FrameNum == 10 )
				{
					fileName = "ScoreBoardFull" ;
				}
				else
				{
					fileName = "ScoreBoard" ;
				}

				scoreBoardList.Add( ( Instantiate(
					Resources.Load( "UI/ScoreBoard/" + fileName ),
					scoreBoardAnchor.position,
					Quaternion.identity,
					scoreBoardAnchor ) as GameObject ).GetComponent<ScoreBoard>() ) ;
				// Init receives FrameNum twice and the member number taken from MemberOlder at the
				// same index.
				scoreBoardList[ i ].Init(
					SingletonCustom<MainGameManager>.Instance.FrameNum,
					SingletonCustom<MainPlayerManager>.Instance.MemberOlder[ i ],
					SingletonCustom<MainGameManager>.Instance.FrameNum, true ) ;
			}
		}
		
		//プレイヤーが２人以上なら
		if( SingletonCustom<MainPlayerManager>.Instance.MemberNum >= 2 )
		{
			//表示スタイルを変更させる
			Vector3		offset = CalcManager.mVector3Zero ;
			if( SingletonCustom<MainGameManager>.Instance.FrameNum == 10 )
			{
				// The starting offset centres the stack. For 3 players at 10 frames it is 285.9 *
				// 2 * 0.5 = 285.9, so the boards sit at +285.9, 0 and -285.9.
				offset.y = singleScoreBoardOffset[ 0 ] *
					( SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1 ) * 0.5f ;
			}
			else
			{
				offset.y = singleScoreBoardOffset[ 1 ] *
					( SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1 ) * 0.5f ;
			}
					
			for( int i = 0; i < scoreBoardList.Count; i++ )
			{
				if( SingletonCustom<MainGameManager>.Instance.FrameNum == 10 )
				{
					scoreBoardList[ i ].ChangeShowType( 0 ) ;
				}
				else
				{
					scoreBoardList[ i ].ChangeShowType( 1 ) ;
				}
				
				// Each board is placed at the current offset, then the offset moves down by one
				// spacing for the next board.
				scoreBoardList[ i ].transform.position = scoreBoardAnchor.position + offset ;
				if( SingletonCustom<MainGameManager>.Instance.FrameNum == 10 )
				{
					offset.y -= singleScoreBoardOffset[ 0 ] ;
					scoreBoardList[ i ].transform.
						SetLocalScale( singleScoreBoardScale[ 0 ], singleScoreBoardScale[ 0 ], 1.0f ) ;
				}
				else
				{
					offset.y -= singleScoreBoardOffset[ 1 ] ;
					scoreBoardList[ i ].transform.
						SetLocalScale( singleScoreBoardScale[ 1 ], singleScoreBoardScale[ 1 ], 1.0f ) ;
				}
			}
		}
		else
		{
			// A lone board is scaled to 0.86 in 5-frame games and left at 1.0 for any other frame
			// count.
			scoreBoardList[ 0 ].transform.SetLocalScale(
				SingletonCustom<MainGameManager>.Instance.FrameNum == 5 ? singleScoreBoardScale[ 1 ] : 1.0f,
				SingletonCustom<MainGameManager>.Instance.FrameNum == 5 ? singleScoreBoardScale[ 1 ] : 1.0f, 1.0f ) ;
		}
		
		//ハイスコアアンカーの有効化
		highScoreAnchorList[ 0 ].SetActive( SingletonCustom<MainPlayerManager>.Instance.MemberNum == 1 ) ;
		// Only the anchor matching the player count is active; both show GameSaveData's record
		// score for the current frame count.
		if( highScoreAnchorList[ 0 ].activeSelf )
		{
			highScoreList[ 0 ].SetNumber( GameSaveData.GetRecordScore(
				SingletonCustom<MainGameManager>.Instance.FrameNum ).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX ) ;
		}
		highScoreAnchorList[ 1 ].SetActive( !( SingletonCustom<MainPlayerManager>.Instance.MemberNum == 1 ) ) ;
		if( highScoreAnchorList[ 1 ].activeSelf )
		{
			highScoreList[ 1 ].SetNumber( GameSaveData.GetRecordScore(
				SingletonCustom<MainGameManager>.Instance.FrameNum ).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX ) ;
		}
	}
	
	/// <summary> 眞武試合用の初期化 </summary>
	private void	InitMulti()
	{
		Debug.Log("対戦モード ; 初期化") ;

		//見題を調整
		headling.AddLocalPositionY( 38.6f ) ;

		// 10-frame games use a single ResultScoreBoardFull created once, and scoreBoardList stays
		// empty in that case.
		if( SingletonCustom<MainGameManager>.Instance.FrameNum == 10 )
		{
			if( multiScoreBoardFull==null )
			{
				multiScoreBoardFull= ( Instantiate(
				Resources.Load( "UI/Result/ResultScoreBoardFull" ),
				scoreBoardAnchor.position,
				Quaternion.identity,
				scoreBoardAnchor ) as GameObject ).GetComponent<ResultScoreBoardFull>() ;
				multiScoreBoardFull.Init() ;
			}
		}
		else
		{
			//眞スコアボードの生成
			Vector3	pos = CalcManager.mVector3Zero ;
			// Centred as in InitSingle. With 2 players it is 146 * 1 * 0.5 = 73, so the boards sit
			// at +73 and -73.
			pos.y = multiScoreBoardOffset *
				( SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1 ) * 0.5f ;

			// Boards are created only while the list is empty, but the placement loop below runs
			// on every call.
			if( scoreBoardList.Count == 0 )
			{
				for( int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++ )
				{
					scoreBoardList.Add( ( Instantiate(
						Resources.Load( "UI/ScoreBoard/ScoreBoard" ),
						scoreBoardAnchor.position,
						Quaternion.identity,
						scoreBoardAnchor ) as GameObject ).GetComponent<ScoreBoard>() ) ;
					scoreBoardList[ i ].Init(
						SingletonCustom<MainGameManager>.Instance.FrameNum,
						SingletonCustom<MainPlayerManager>.Instance.MemberOlder[ i ],
						SingletonCustom<MainGameManager>.Instance.FrameNum, true ) ;
				}
			}
			
			//各スコアボードの配置
			for( int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++ )
			{
				// Each board is moved to the running offset, switched to show type 0 and scaled to
				// 0.65.
				scoreBoardList[ i ].transform.position = scoreBoardAnchor.position + pos ;
				scoreBoardList[ i ].ChangeShowType( 0 ) ;
				pos.y -= multiScoreBoardOffset ;
				scoreBoardList[ i ].transform.
					SetLocalScale( multiScoreBoardScale, multiScoreBoardScale, 1.0f ) ;
			}
		}
	}
	
	/// <summary> 設定ボタン クリックした時 </summary>
	public void	ClickSoundButton()
	{
		// Clicks are ignored unless this pause is the current layer.
		if( IsActive() == false )
        	return ;
		
		// Hands off to SoundManager's config button handling before the click sound plays.
		soundManager.ClickConfigBtn() ;
		
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
			AudioManager.SE_INDEX.BUTTON_COMMON,
			false, 0.0f, 1.0f, 1.0f, 0.0f ) ;

	}
	
	/// <summary> 遊び方ボタン クリックした時 </summary>
	public void	ClickHelpButton()
	{
		if( IsActive() == false )
        	return ;
		
		SingletonCustom<Scene_Help>.Instance.ShowHelp() ;
		
		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
			AudioManager.SE_INDEX.BUTTON_COMMON,
			false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> レーンセレクトへのボタン クリックした時 </summary>
	public void	ClickLaneSelectButton()
	{
		if( IsActive() == false )
        	return ;
		
		// The dialog receives its text, two callbacks and two button labels in matching order; the
		// second callback is empty, so choosing it leaves the game as it was.
		string message = "現在のゲームを終了して" + System.Environment.NewLine + "レーンセレクトに戻りますか？";
		SingletonCustom<DM>.Instance.OpenDialog( new object[]{
		DM.PARAM_LIST.DIALOG_TEXT, message,
		DM.PARAM_LIST.CALL_BACK, DM.List(
		new System.Action( () =>
		{
			//Scene遷移
			SingletonCustom<SceneManager>.Instance.NextScene(
				SceneManager.SceneType.STAGE_SELECT,
				LoadingManager.FADE_TYPE.OUT,  //黒
				false, 0.0f ) ;
		} ),
		new System.Action( () =>
		{
		} )
		),DM.PARAM_LIST.BUTTON_TEXT, DM.List(
		"はい", "いいえ"
		)
		});

		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
			AudioManager.SE_INDEX.BUTTON_COMMON,
			false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> 閉じるボタン クリックした時 </summary>
	public void	ClickCloseButton()
	{
		if( IsActive() == false )
        	return ;
		
		// Delegates to ClosePause, which checks IsActive a second time.
		ClosePause() ;

		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
			AudioManager.SE_INDEX.BUTTON_COMMON,
			false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> 閉じる処理(おまけ付き) </summary>
	public void		ClosePause()
	{
		// Does nothing unless this pause is the current layer.
		if( IsActive() == false )
        	return ;
		
		pauseObj.SetActive( false ) ;
		// Runs in order: hide the screen, complete the layer close, then clear the pause flag that
		// Open set.
		SingletonCustom<SceneManager>.Instance.CloseComplete() ;

		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE ) ;
	}
	
	/// <summary> リトライボタン クリックした時 </summary>
	public void	ClickRetryButton()
	{
		if( IsActive() == false )
        	return ;
		
		string message = "現在のゲームを終了して" + System.Environment.NewLine + "リトライしますか？";
		// Retry reloads whatever scene SceneManager reports as current, not a fixed scene.
		SingletonCustom<DM>.Instance.OpenDialog( new object[]{
		DM.PARAM_LIST.DIALOG_TEXT, message,
		DM.PARAM_LIST.CALL_BACK, DM.List(
		new System.Action( () =>
		{
			//Scene遷移
			SingletonCustom<SceneManager>.Instance.NextScene(
				SingletonCustom<SceneManager>.Instance.GetNowScene(),
				LoadingManager.FADE_TYPE.OUT,  //黒
				false, 0.0f ) ;
		} ),
		new System.Action( () =>
		{
		} )
		),DM.PARAM_LIST.BUTTON_TEXT, DM.List(
		"はい", "いいえ"
		)
		});

		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
			AudioManager.SE_INDEX.BUTTON_COMMON,
			false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> タイトルへのボタン クリックした時 </summary>
	public void	ClickTitleButton()
	{
		if( IsActive() == false )
        	return ;

		string message = "現在のゲームを終了して" + System.Environment.NewLine + "タイトルに戻りますか？";
		// Same confirmation pattern as the other leaving buttons, with the title scene as the
		// target.
		SingletonCustom<DM>.Instance.OpenDialog( new object[]{
		DM.PARAM_LIST.DIALOG_TEXT, message,
		DM.PARAM_LIST.CALL_BACK, DM.List(
		new System.Action( () =>
		{
			//Scene遷移
			SingletonCustom<SceneManager>.Instance.NextScene(
				SceneManager.SceneType.TITLE,
				LoadingManager.FADE_TYPE.OUT,  //黒
				false, 0.0f ) ;
		} ),
		new System.Action( () =>
		{
		} )
		),DM.PARAM_LIST.BUTTON_TEXT, DM.List(
		"はい", "いいえ"
		)
		});

		//サウンド(SE)
		SingletonCustom<AudioManager>.Instance.SePlay(
			AudioManager.SE_INDEX.BUTTON_COMMON,
			false, 0.0f, 1.0f, 1.0f, 0.0f ) ;
	}
	
	/// <summary> 表示状態か取得 </summary>
	/// <returns>
	/// true : ポーズ表示中
	/// false : ポーズ非表示中
	/// </returns>
	public bool	IsShow()
	{
		// Visibility is read from pauseObj, which Open activates and ClosePause deactivates.
		return( pauseObj.activeSelf ) ;
	}
}
