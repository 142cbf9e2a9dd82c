/*
 * Runs a paged lane-selection screen whose buttons are indexed by stage number, plus one extra
 * button at the stage count that picks a random lane. OnEnable pushes the screen onto the layer
 * stack, shows ads and starts the menu BGM if it is not playing. Once, it binds the buttons to
 * their stages and sets the scroll callbacks; then it scrolls to the saved lane's page and marks
 * locks, page count and arrows. A tap saves the lane and moves the frame, and a second tap on a
 * locked lane offers or explains an unlock battle. Decision resolves the random button, then opens
 * a native ad with StartCallBack, which calls NextScene(MAIN_GAME).
 */
using UnityEngine;
using System.Collections;

public class Scene_StageSelect : MonoBehaviour {


	/// <summary>
	/// SettingFrame reparents it under the selected button, so it scrolls with that button's page.
	/// </summary>
	[SerializeField]
	[Header("サムネフレーム")]
	private Transform selectFrame;		//	サムネ枠
	/// <summary>
	/// The index is the stage number; the entry at StageListManager's stage count is the random
	/// button.
	/// </summary>
	[SerializeField]
	[Header("ボタンリスト")]
	private StageSelectButton[] btnList;		//	ボタンリスト
	[SerializeField]
	[Header("スクロールマネージャ")]
	private ScrollManager scrollManager;	//	スクロールマネージャ
	/// <summary>
	/// Entry 0 shows the page count and entry 1 the current page.
	/// </summary>
	[SerializeField]
	[Header("ページ番号")]
	private NumberSpriteManager[] pageNum;	//	ページ番号
	/// <summary>
	/// Entry 0 is the left arrow and entry 1 the right one, matching ClickPageArrow's argument.
	/// </summary>
	[SerializeField]
	[Header("ページ矢印")]
	private GameObject[] pageArrow;			//	ページ矢印

	/// <summary>
	/// Keeps the button data and scroll callbacks from being set again on later enables.
	/// </summary>
	private bool isInit;					//	初期化フラグ

	//	表示するステージ数
	private int SHOW_STAGE_NUM_ALL_AT_ONCE = 6;


	[SerializeField]
	private DebugWindow debugWindow;		//	デバッグウィンドウ

	//========================================================================//
	//	アクティブフラグにしたらチェンジ
	//========================================================================//
	void OnEnable()
	{
		// Pushed first, so IsActive can pass as soon as no native ad is showing.
		OpenLayer();

		AdManager.Instance.ShowFullScreen(0);
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

		// The menu BGM restarts only when it is not already playing, so coming from another menu
		// screen keeps the track going.
		if( !SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MENU) )
		{
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
			SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MENU, true, 0.0f, GameDataParams.BGM_VOLUME, 1.0f, 0.0f );
		}

		//	初期化
		Init();

		//	データセッティング
		SettingData();
	}

	//========================================================================//
	//	レイヤーが閉じた時に呼ばれる関数
	//		_closeType	閉じた理由
	//========================================================================//
	void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		ReturnScene();
	}
	//========================================================================//
	//	レイヤーが開いた時のコールバック関数登録関数
	//========================================================================//
	private void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
	}
	//========================================================================//
	//	自分のレイヤーが操作出来るかどうか取得する関数
	//========================================================================//
	bool IsActive()
	{
		return ( ( SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd ) && ( !AdManager.Instance.IsShowNativeAd( 0 ) ) );
	}

	//========================================================================//
	//	初期化
	//========================================================================//
	private void Init()
	{
		//	未初期化なら
		if( !isInit )
		{
			isInit = true;

			//	ボタンデータセット
			for( int i = 0; i < btnList.Length; ++i )
			{
				// SetData returns early for the random button's index, leaving that button's own
				// art in place.
				btnList[i].SetData( i );
			}

			//	スクロール開始コールバック登録
			scrollManager.SetScrollStartCallBack( ScrollStart );

			//	スクロール終了コールバック登録
			scrollManager.SetScrollCompleteCallBack( PageSettings );
		}

		//	スクロール位置を現在番号のページ位置へ移動する
		StartCoroutine( "_Init" );
	}
	/// <summary>
	/// The scroll position is set after a 0.01 s wait rather than inside OnEnable.
	/// </summary>
	IEnumerator _Init()
	{
		yield return new WaitForSeconds( 0.01f );

		// Page of the saved lane; for example, lane 7 / 6 = page 1. Each page is offset by a
		// further -1000.
		int no = GameSaveData.GetSelectStageNo() / SHOW_STAGE_NUM_ALL_AT_ONCE;

		// Page 0 sits at x 0; for saved lane 13, page 2 gives x -2000.
		if( no == 0 )
		{
			scrollManager.SetScrollObjPos( 0.0f, 0.0f, 0.0f );
		}
		else
		{
			scrollManager.SetScrollObjPos( -1000.0f * no, 0.0f, 0.0f );
		}
	}

	//========================================================================//
	//	セーブデータ設定
	//========================================================================//
	private void SettingData( )
	{
		//	フレーム位置初期化
		SettingFrame( false );

		//	ステージ解放情報を設定
		for( int i = 0; i < btnList.Length; ++i )
		{
			// A button is locked unless it is lane 0, the random button or unlocked in the save
			// data, so lane 0 is never locked, which ClickDecision's random draw relies on.
			btnList[i].SetLock( ( ( i != 0 ) && ( i != SingletonCustom<StageListManager>.Instance.GetStageNum() ) && ( !GameSaveData.IsStageUnlock( i ) ) ) );
		}

		//	ページ番号設定
		pageNum[0].SetNumber( ( (SingletonCustom<StageListManager>.Instance.GetStageNum() / SHOW_STAGE_NUM_ALL_AT_ONCE) + 1 ).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX );
	
		// Runs here as well as from the scroll-complete callback, so the page number and arrows
		// are right as soon as the screen opens.
		PageSettings();
	}

	//========================================================================//
	//	ページ開始判定
	//========================================================================//
	public void ScrollStart()
	{
		//	矢印ボタン
		for( int i = 0; i < pageArrow.Length; ++i )
		{
			// The arrows hide while a scroll runs; PageSettings shows the right ones again when it
			// completes.
			pageArrow[i].SetActive( false );
		}
	}
	//========================================================================//
	//	ページのものを設定
	//========================================================================//
	public void PageSettings()
	{
		// The last page is stage count / 6 because it holds the random button: with 12 stages the
		// random button is index 12 on page 2, so anchors run from 0 to 2 and pageNum[0] shows 3.
		pageNum[1].SetNumber( ( scrollManager.GetNowAnchorNo() + 1 ).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX );

		//	最初のページだったら左矢印を表示しない
		pageArrow[0].SetActive( ( scrollManager.GetNowAnchorNo() != 0 ) );
		
		//	最後のページだったら右矢印を表示しない
		pageArrow[1].SetActive( ( scrollManager.GetNowAnchorNo() != ( SingletonCustom<StageListManager>.Instance.GetStageNum() / SHOW_STAGE_NUM_ALL_AT_ONCE ) ) );
	}

	//========================================================================//
	//	フレーム位置更新
	//		_random	ランダム
	//========================================================================//
	private void SettingFrame( bool _random = false )
	{
		// The frame follows whatever index is saved, including the random button.
		selectFrame.parent = btnList[GameSaveData.GetSelectStageNo()].transform;
		selectFrame.SetLocalPosition( 0.0f, 0.0f, 0.0f );
		selectFrame.SetLocalScale( 1.0f, 1.0f, 1.0f );
	}

	//========================================================================//
	//	ステージ選択
	//========================================================================//
	public void ClickStageSelect( int _no )
	{
		if( !IsActive() )
		{
			return;
		}

		//	ボタン無効中は操作させない
		if( scrollManager.IsButtonInvalid() )
		{
			return;
		}

		//	選択済みでロックされている場所の選択
		if( _no == GameSaveData.GetSelectStageNo() && btnList[_no].IsLock() )
		{
			//	シングルモードなら開放戦を勧める
			if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.SINGLE ) )
			{
				// Only single mode offers the unlock battle through the dialog callback; other
				// modes get just the notice.
				SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "CPU対戦に勝利すると" + System.Environment.NewLine + "レーンが開放されます" + System.Environment.NewLine + "対戦しますか？" + System.Environment.NewLine + "(10フレームで対戦します)",
														DM.PARAM_LIST.CALL_BACK, DM.List( StartStageOpneBattle, null ) );
			}
			else
			{
				SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "CPU対戦に勝利すると" + System.Environment.NewLine + "レーンが開放されます" );
			}

			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

			// A locked lane is saved on its first tap, because that tap falls through to the code
			// below; only a second tap on it reaches this dialog.
			return;
		}

		//	範囲外の選択は反応しない
		if( _no > SingletonCustom<StageListManager>.Instance.GetStageNum() )
		{
			// Indices above the random button are ignored, while the random button's own index
			// passes.
			return;
		}

		//	セーブデータのステージ選択更新する
		GameSaveData.SetSelectStageNo( _no );

		//	フレーム設定
		SettingFrame();

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}
	//========================================================================//
	//	ステージボタンページ選択
	//========================================================================//
	public void ClickPageArrow( int _no )
	{
		if( !IsActive() )
		{
			return;
		}

		//	左矢印(0)
		if( _no == 0 )
		{
			//	左へ移動
			scrollManager.ForcingMove( scrollManager.GetNowAnchorNo() - 1 );
		}
		else
		{
			//	右(1)
			scrollManager.ForcingMove( scrollManager.GetNowAnchorNo() + 1 );
		}

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	決定ボタン
	//========================================================================//
	public void ClickDecision()
	{
		if( !IsActive() )
		{
			return;
		}

		//	ランダム
		if( GameSaveData.GetSelectStageNo() == SingletonCustom<StageListManager>.Instance.GetStageNum() )
		{
			// Draws from 0 to stage count - 1 until an unlocked lane comes up; SettingData never
			// locks lane 0, so an unlocked lane always exists.
			int random = Random.Range( 0, SingletonCustom<StageListManager>.Instance.GetStageNum() );
			while( btnList[random].IsLock() )
			{
				random = Random.Range( 0, SingletonCustom<StageListManager>.Instance.GetStageNum() );
			}

			// The drawn lane replaces the random choice in the save data, so on the next visit the
			// frame sits on that lane.
			GameSaveData.SetSelectStageNo( random );
		}
		else if( btnList[GameSaveData.GetSelectStageNo()].IsLock() )
		{
			//	シングルモードなら開放戦を勧める
			if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.SINGLE ) )
			{
				SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "開放されていないレーンが" + System.Environment.NewLine + "選択されています" + System.Environment.NewLine + "CPU対戦に勝利すると" + System.Environment.NewLine + "レーンが開放されます" + System.Environment.NewLine + "対戦しますか？" + System.Environment.NewLine + "(10フレームで対戦します)",
														DM.PARAM_LIST.CALL_BACK, DM.List( StartStageOpneBattle, null ) );
			}
			else
			{
				SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "開放されていないレーンが" + System.Environment.NewLine + "選択されています" );
			}

			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

			return;
		}

		// Showing the native ad makes IsActive false, which blocks further taps on this screen.
		AdManager.Instance.ShowNativeAd( 0, true );
		AdManager.Instance.NativeLoadStart( StartCallBack );
		
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	ステージ開放戦を始める
	//========================================================================//
	public void StartStageOpneBattle()
	{
		// The unlock battle overrides the play settings: 2 frames and two members, one of them a
		// player. The CPU in slot 1 uses the lane's unlock ball, with balanced tactics and the
		// lane's strength.
		GameSaveData.SetPlayFrameNum( 2 );

		if( GameSaveData.GetMemberNum() == 1 )
		{
			// With one member, slot 0 is set from GetSelectBallNo(-1) before the count rises to 2.
			GameSaveData.SetSelectBallNo( GameSaveData.GetSelectBallNo( -1 ), 0 );
		}
		GameSaveData.SetMemberNum( 2 );

		GameSaveData.SetPlayerNum( 1 );
		GameSaveData.SetSelectBallNo( SingletonCustom<StageListManager>.Instance.GetStageData(GameSaveData.GetSelectStageNo()).GetLaneOpenBallCpuBallNo(), 1 );

		GameSaveData.SetAiTacticsType( GameDataParams.AiTacticsType.BALANCE );
		// Indexed by the selected lane, so the strength table needs an entry for each lane.
		GameSaveData.SetAiStrength( GameDataParams.stageOpneBattleAiStrength[GameSaveData.GetSelectStageNo()] );

		AdManager.Instance.ShowNativeAd( 0, true );
		// Same start path as ClickDecision: the native ad opens and StartCallBack moves on to
		// MAIN_GAME.
		AdManager.Instance.NativeLoadStart( StartCallBack );
	}

	//========================================================================//
	//	開始コールバック処理
	//========================================================================//
	private void StartCallBack()
	{
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.MAIN_GAME );
	}

	//========================================================================//
	//	戻るボタン
	//========================================================================//
	public void ClickReturn()
	{
		if( !IsActive() )
		{
			return;
		}

		ReturnScene();

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	戻る
	//========================================================================//
	private void ReturnScene()
	{
		// The return button and the back key both lead to BALL_SELECT.
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.BALL_SELECT );
	}


	//========================================================================//
	//	awake
	//========================================================================//
	void Awake()
	{
		// Awake runs before the first OnEnable, so the debug hook is set before the screen can be
		// used.
		debugWindow.debugButtonCallBack = DebugCallBack;
	}

	//========================================================================//
	//	デバッグボタンが押された時
	//========================================================================//
	public void DebugCallBack( int _no )
	{
		if( !IsActive() )
		{
			return;
		}

		// Cases 0 and 1 call DebugOpen on window 0 with true and false; case 2 unlocks every lane.
		switch( _no )
		{
		case 0:	
			debugWindow.DebugOpen( 0, true );
			break;
		case 1:
			debugWindow.DebugOpen( 0, false );
			break;
		//	全ステージ開放
		case 2:
			for( int i = 0; i < SingletonCustom<StageListManager>.Instance.GetStageNum(); ++i )
			{
				GameSaveData.SetStageUnlock( i, true );
			}
			// Requests the current scene again through NextScene, with the usual fade.
			SingletonCustom<SceneManager>.Instance.NextScene( SingletonCustom<SceneManager>.Instance.GetNowScene() );
			break;
		}
	}
}
