/*
 * Shows a set of app panels that open store pages. On enable it sets the banners and grows, then
 * pulses, a speech bubble. Each panel fades and flips in with a staggered delay, and the screen
 * pushes its callback onto SceneManager's layer stack. After 4 seconds Update starts shaking one
 * random panel every 5 to 7.5 seconds. Each button acts only while that callback is topmost: it
 * plays a click sound and opens its URL half a second later, while the return button and the back
 * key go to TITLE.
 */
using UnityEngine;
using System.Collections;

public class Scene_SchoolSeries : MonoBehaviour {

	//	アプリタイプ
	public enum APP_TYPE
	{
		/// <summary>
		/// Values index appUrl, so the two must stay in the same order.
		/// </summary>
		BASEBALL_ON_DESK,	//	机の上に野球
		DROP_ERASER,		//	ドロップ消し
		RULER_BATTLE,		//	定規バトル
		ERASER_PARTY,		//	消しゴムパーティー
		GOLF_ON_DESK,		//	机の上にゴルフ
		CHALK_DASH_DX,		//	チョークダッシュ
		SOCCER_ON_DESK,		//	机の上にサッカー
		TABLETENNIS_ON_DESK,//	机の上に卓球
	}

	/// <summary>
	/// Animated by loop index and by random pick, not by APP_TYPE; Update needs at least one entry
	/// for its random pick.
	/// </summary>
	[SerializeField]
	[Header("広告パネル")]
	private tk2dSpriteController[] appPanel;		//	広告アプリパネル

	/// <summary>
	/// Each gap between shakes is drawn between this value and 1.5 times it, that is 5 to 7.5
	/// seconds.
	/// </summary>
	private const float VIBRATION_INTERVAL = 5.0f;	//	振動の間隔
	/// <summary>
	/// Counts down by deltaTime; it is 0 on the first enable, so the first shake comes on the first
	/// frame after isApperPanel turns true.
	/// </summary>
	private float vibrationInterval;			//	振動インターバル
	private int vibrationNo;					//	振動させるパネル番号

	/// <summary>
	/// Cleared in OnEnable and set by _OnApperPanel after its delay; Update does nothing until
	/// then.
	/// </summary>
	private bool isApperPanel;					//	パネルが表示されたか

	[SerializeField]
	[Header("吹き出し")]
	private GameObject linesObj;		//	吹き出し

	//========================================================================//
	//	レイヤーが閉じた時に呼ばれる関数
	//		_closeType	閉じた理由
	//========================================================================//
	void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		// The back key ends up in the return button, whose IsActive check passes because this
		// callback is still topmost when Update invokes it.
		ClickReturnBtn();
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
		// Delegates compare equal when they wrap the same method on the same instance, so this
		// holds only while this component's LayerEnd is the topmost entry and fails once another
		// layer is pushed above it.
		return ( SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd );
	}

	/// <summary>
	/// Holds the URL that _OpenURL built last.
	/// </summary>
	string urlString;

	//	アプリのURLリスト
	string[] appUrl = new string[]
	{
		"market://details?id=com.example.baseballondesk&hl=jp",				//	机の上に野球
		"market://details?id=com.example.droperaser&hl=ja",					//	ドロップ消し
		"market://details?id=com.example.rulerbattle&hl=jp",				//	定規バトル
		"market://details?id=com.example.eraserparty&hl=ja",				//	消しゴムパーティ
		"market://details?id=com.example.golfondesk&hl=jp",					//	机の上にゴルフ
		"market://details?id=com.example.chalkdashdx&hl=jp",				//	チョークダッシュ
		"market://details?id=com.example.soccerondesk&hl=jp",				//	机の上にサッカー
		"market://details?id=com.example.tabletennisondesk&hl=jp"			//	机の上に卓球
	};

	//========================================================================//
	//	アクティブフラグにしたらチェンジ
	//========================================================================//
	void OnEnable()
	{
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

		//	吹き出しオブジェ初期化
		iTween.Stop( linesObj );
		linesObj.transform.SetLocalScale( 0.0f, 0.0f, 1.0f );
		iTween.ScaleTo( linesObj, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f, iTween.PARAM_LIST.TIME, 1.0f, iTween.PARAM_LIST.DELAY, 0.25f ) );
		// 1.25 s equals the 0.25 s delay plus the 1 s grow above, so the pulse starts as the
		// growth ends.
		StartCoroutine( _LinesObjScaling( 2.0f - 0.75f ) );

		//	アプリアイコン表示
		for( int i = 0; i < appPanel.Length; ++i )
		{
			//	初期設定
			iTween.Stop( appPanel[i].gameObject );
			// Alpha 0 here and full white in ColorTo make each panel fade in.
			appPanel[i].ColorA = 0.0f;
			appPanel[i].transform.SetEulerAnglesY( 0.0f );
			appPanel[i].transform.SetEulerAnglesZ( 0.0f );

			// The delay staggers the panels by 0.1 s: panel 0 starts at 0.25 s and panel 3 at 0.55
			// s.
			iTween.ColorTo( appPanel[i].gameObject, iTween.Hash( iTween.PARAM_LIST.COLOR, new Color( 1.0f, 1.0f, 1.0f, 1.0f ),
																iTween.PARAM_LIST.TIME, 1.0f,
																iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
																iTween.PARAM_LIST.DELAY, 0.25f + 0.1f * i ) );

			// RotateFrom starts each panel half a turn about Y from the reset angle and eases it
			// back, with the same stagger as the fade.
			iTween.RotateFrom( appPanel[i].gameObject, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.Y, appPanel[i].transform.localRotation.y + 180.0f,
																	iTween.PARAM_LIST.TIME, 1.0f,
																	iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
																	iTween.PARAM_LIST.DELAY, 0.25f + 0.1f * i ) );
		}

		// Pushed after setup, so from here on this screen's buttons pass IsActive.
		OpenLayer();
		isApperPanel = false;
		// Shaking waits 4 s; with eight panels the last entrance ends at 0.25 + 0.7 + 1.0 = 1.95
		// s.
		StartCoroutine( _OnApperPanel( 4.0f ) );
	}

	//========================================================================//
	//	吹き出しサイズ変更
	//========================================================================//
	IEnumerator _LinesObjScaling( float _delay )
	{
		yield return new WaitForSeconds( _delay );

		// Ping-pongs without end between the 1.0 scale reached earlier and 1.1, until iTween.Stop
		// runs in the next OnEnable.
		iTween.ScaleTo( linesObj, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.X, 1.1f, iTween.PARAM_LIST.Y, 1.1f, iTween.PARAM_LIST.TIME, 1.0f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine, iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong ) );
	}

	//========================================================================//
	//	アプリ表示
	//========================================================================//
	IEnumerator _OnApperPanel( float _delay )
	{
		yield return new WaitForSeconds( _delay );

		isApperPanel = true;
	}

	//========================================================================//
	//	ランダムでパネル振動
	//========================================================================//
	private void Update()
	{
		if( isApperPanel )
		{
			// When the countdown is spent, one panel is picked at random (the integer Random.Range
			// leaves out the upper bound). Its tweens are stopped and its Z angle reset before a 1
			// s, 5 degree shake, and a new gap is drawn; the same panel can be picked twice in a
			// row.
			if( vibrationInterval <= 0.0f )
			{
				//	ランダム
				vibrationNo = Random.Range( 0, appPanel.Length );

				//	アクションをストップ
				iTween.Stop( appPanel[vibrationNo].gameObject );

				//	角度を戻す
				appPanel[vibrationNo].transform.SetLocalEulerAnglesZ( 0.0f );

				//	アクション開始
				iTween.ShakeRotation( appPanel[vibrationNo].gameObject, iTween.Hash( iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.Z, 5.0f, iTween.PARAM_LIST.TIME, 1.0f ) );

				//	インターバル設定
				vibrationInterval = Random.Range( VIBRATION_INTERVAL, VIBRATION_INTERVAL * 1.5f );

			}
			else
			{
				// Counts down only while the panels are shown, so the time before isApperPanel
				// turns true is not subtracted.
				vibrationInterval -= Time.deltaTime;
			}
		}
	}

	//========================================================================//
	//	定規バトルボタン
	//========================================================================//
	void ClickRulerBattleBtn()
	{
		// Each app button starts with this check, so taps are ignored while another layer is on
		// top.
		if( !IsActive() )
		{
			return;
		}

		// The click sound plays at once, while the coroutine opens the store page after its wait.
		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.RULER_BATTLE ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	ゴルフボタン
	//========================================================================//
	void ClickGolfOnDeskBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.GOLF_ON_DESK ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	消しゴムパーティーボタン
	//========================================================================//
	void ClickEraserPartyBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.ERASER_PARTY ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	チョークダッシュボタン
	//========================================================================//
	void ClickChalkDashDxBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.CHALK_DASH_DX ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	ドロップ消しボタン
	//========================================================================//
	void ClickDropEraserBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.DROP_ERASER ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	野球ボタン
	//========================================================================//
	void ClickBaseBallOnDeskBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.BASEBALL_ON_DESK ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	卓球ボタン
	//========================================================================//
	void ClickTableTennisOnDeskBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.TABLETENNIS_ON_DESK ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	サッカーボタン
	//========================================================================//
	void ClickSoccerOnDeskBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		StartCoroutine( _OpenURL( Scene_SchoolSeries.APP_TYPE.SOCCER_ON_DESK ) );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	URLを開く
	//========================================================================//
	IEnumerator _OpenURL( APP_TYPE _app )
	{
		yield return new WaitForSeconds( 0.5f );

		// Casting the enum picks the matching appUrl entry.
		urlString = appUrl[(int)_app];

		if( Define.IsEnglishLanguage() )
		{
			// Replace swaps every occurrence of jp in the string; entries without it open
			// unchanged.
			urlString = urlString.Replace( "jp", "en" );
		}

		Application.OpenURL( urlString );
	}

	//========================================================================//
	//	戻るボタン
	//========================================================================//
	void ClickReturnBtn()
	{
		if( !IsActive() )
		{
			return;
		}

		// Uses the default OUT fade; NextScene ignores the call while a fade is running.
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.TITLE );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}
}
