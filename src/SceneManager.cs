/*
 * Keeps one GameObject per screen under this manager and tracks the previous, current and next
 * screen. A transition has two steps. NextScene records the target and asks LoadingManager to
 * fade, and it ignores requests while a fade runs. LoadScene later does the switch: it closes help
 * and dialogs, resets ads, stops sounds, then reactivates the screen's instance or instantiates it
 * from a prefab loaded from Resources by name. DestroyScene destroys game screens but only
 * deactivates the others, so those are reused. A stack of close callbacks stands for the open
 * layers: screens push onto it, Escape invokes the top one and CloseComplete pops it.
 */
using UnityEngine;
using System.Collections.Generic;

//========================================================================//
//!
//!@brief   コンポーネントシーンマネージャスクリプト
//!
//========================================================================//
public class SceneManager : SingletonCustom<SceneManager>
{
	//	引数付きの処理委譲を定義
	public delegate void LayerClose( LayerCloseType _closeType );

	//	レイヤーを閉じた理由
	public enum LayerCloseType
	{
		/// <summary>
		/// Passed to LayerClose callbacks: Update sends BACK_KEY to the topmost layer, and
		/// LoadScene sends CHANGE_SCENE to help and dialog.
		/// </summary>
		NORMAL,					//	通常
		CHANGE_SCENE,			//	シーンチェンジした際
		BACK_KEY,				//	戻るキー
	}

	//	シーンリスト
	public enum SceneType
	{
		/// <summary>
		/// Each value is also an index into LOAD_SCENE_NAME, mSceneObject and mSceneObjectPref, so
		/// a new scene goes before MAX with its prefab name at the same position in
		/// LOAD_SCENE_NAME.
		/// </summary>
		TITLE,				//	タイトルシーン
		CHALLENGE_SELECT,	//	チャレンジ選択シーン
		MAIN_GAME,			//	メインゲームシーン
		CHALLENGE,			//	チャレンジモードシーン
		ONLINE_BATTLE,		//	オンライン対戦シーン
		GACHA,				//	ガチャシーン
		TUTORIAL,			//	チュートリアルシーン
		SCHOOL_SERIES,		//	スクールシリーズシーン
		GAME_SELECT,		//	ゲーム選択
		STAGE_SELECT,		//	ステージ選択
		BALL_SELECT,		//	ボール選択
		MULTI_MODE_SELECT,	//	マルチモード選択
		MINI_GAME,			//	ミニゲーム
		ROOM_MATCH,			//	ルームマッチ
		REAL_TIME_GAME,		//	リアルタイムゲーム
		/// <summary>
		/// MAX sizes the per-scene arrays, and as LoadScene's default argument it means the scene
		/// stored in mNextScene.
		/// </summary>
		MAX
	}
	//	ロードシーン名
	private string[] LOAD_SCENE_NAME = {	"Scene_Title",
											"Scene_ChallengeSelect",
											"Scene_MainGame",		
											"Scene_Challenge",
											"Scene_OnlineBattle",
											"Scene_Gacha",
											"Scene_Tutorial",
											"Scene_SchoolSeries",
											"Scene_GameSelect",
											"Scene_StageSelect",
											"Scene_BallSelect",
											"Scene_MultiModeSelect",
											"Scene_MiniGame",
											"Scene_RoomMatch",
											"Scene_RealTimeGame"};

	/// <summary>
	/// Start dereferences it at once, so it must be assigned before the first frame; its fade flag
	/// gates NextScene.
	/// </summary>
	public LoadingManager mLoadingManager;		//	ローディングマネージャ

	private SceneType mPrevScene;				//	前のシーン
	private SceneType mNowScene;				//	今のシーン
	/// <summary>
	/// NextScene changes only mNextScene; LoadScene moves mNowScene into mPrevScene and then stores
	/// the new scene.
	/// </summary>
	private SceneType mNextScene;				//	次のシーン

	/// <summary>
	/// Used as a stack: the last entry belongs to the topmost open layer, AddNowLayerCloseCallBack
	/// pushes, CloseComplete pops and LoadScene empties it.
	/// </summary>
	private List<LayerClose> mLayerCloseList = new List<LayerClose>();		//	レイヤー開閉リスト

	/// <summary>
	/// Null at an index means that scene has no live instance, either because it was never loaded
	/// or because DestroyScene destroyed it.
	/// </summary>
	private GameObject[] mSceneObject;			//	シーンごとのオブジェクト
	/// <summary>
	/// Non-game scenes drop their prefab right after instantiating it, while game scenes keep it
	/// for the next instantiation.
	/// </summary>
	private GameObject[] mSceneObjectPref;		//	プレファブ

	/// <summary>
	/// Start copies this into all three scene fields and then transitions to it.
	/// </summary>
	[SerializeField]
	[Header("開始シーン")]
	private SceneType START_SCENE;				//	開始シーン
	
	//========================================================================//
	//	Awake関数(継承用)
	//========================================================================//
	void Awake()
	{
	}
	//========================================================================//
	//	Start関数
	//========================================================================//
	void Start()
	{
		// Activated before the first NextScene so the initial fade can run.
		mLoadingManager.gameObject.SetActive( true );

		mSceneObject = new GameObject[(int)SceneType.MAX];
		mSceneObjectPref = new GameObject[(int)SceneType.MAX];

		// All three start equal, so after the first LoadScene the previous scene also reads as the
		// start scene.
		mPrevScene = mNowScene = mNextScene = START_SCENE;
		// No instance exists yet, so NextScene takes its 0.5 branch instead of the 0 used for
		// scenes that are already loaded.
		NextScene( mNextScene, LoadingManager.FADE_TYPE.IN_INIT );

		Application.targetFrameRate = 60;
		// Turns off output from Unity's default logger for the rest of the run.
		Debug.logger.logEnabled = false;
	}
	//========================================================================//
	//	更新関数
	//========================================================================//
	void Update()
	{
		// Unity reports the Android back button as Escape; with no registered layer the key does
		// nothing.
		if( Input.GetKeyDown( KeyCode.Escape ) && mLayerCloseList.Count > 0 )
		{
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
			// Only the topmost layer is told to close; its entry stays on the stack until
			// CloseComplete pops it or LoadScene clears it.
			mLayerCloseList[mLayerCloseList.Count-1].Invoke( LayerCloseType.BACK_KEY );
			return;
		}
	}

	//========================================================================//
	//
	//!@brief 次のシーンへ移行する
	//!
	//!@param	_scene			次のシーン
	//!@param	_type			フェードタイプ
	//!@param	_loadingDelay	ロード開始までの時間
	//
	//========================================================================//
	public void NextScene( SceneType _scene, LoadingManager.FADE_TYPE _type = LoadingManager.FADE_TYPE.OUT, bool _NonLoadingScene = false, float _loadingDelay = 0f )
	{
		// A request made during a fade is dropped, so repeated taps during a transition start only
		// one transition.
		if( mLoadingManager.GetFadeFlg() )
		{
			return;
		}

		// The scene itself is switched later by LoadScene, which reads this value when it is
		// called without an argument.
		mNextScene = _scene;

		//	既にロード済みだったらローディング表示をしない
		if( mSceneObject[(int)_scene] || _NonLoadingScene )
		{
			mLoadingManager.STATE_FADE( _type, true, 0.0f, _loadingDelay );
		}
		else
		{
			mLoadingManager.STATE_FADE( _type, true, 0.5f, _loadingDelay );
		}

		//	次のシーンへ行くのに広告押させないフラグをいれとく
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME );
	}

	//========================================================================//
	//
	//!@brief 今のシーンを破棄または非アクティブにする
	//!
	//!@param	_scene	シーンタイプ
	//
	//========================================================================//
	public void DestroyScene( SceneType _scene = SceneType.MAX )
	{
		//	バナーを消す
		AdManager.Instance.HideAdMobRectangle( GoogleMobileAds.Api.AdPosition.Top );
		AdManager.Instance.HideAdMobRectangle( GoogleMobileAds.Api.AdPosition.Bottom );

		//	オブジェクトがあれば切り替える
		if( mSceneObject[(int)mNowScene] != null )
		{
			//	ゲーム系のシーンは削除する
			if(		mNowScene == SceneType.MAIN_GAME
				||	mNowScene == SceneType.CHALLENGE
				||	mNowScene == SceneType.MINI_GAME
				||	mNowScene == SceneType.GACHA
				||	mNowScene == SceneType.REAL_TIME_GAME
				||	mNowScene == SceneType.ROOM_MATCH
				||	mNowScene == SceneType.ONLINE_BATTLE)
			{
				// Game scenes are destroyed and their slot is nulled, so the next LoadScene
				// instantiates a fresh copy from the kept prefab; the return skips the
				// deactivation below.
				Destroy( mSceneObject[(int)mNowScene] );
				mSceneObject[(int)mNowScene] = null;

				// Runs after the destroy so that assets no longer referenced can be unloaded and
				// collected.
				Resources.UnloadUnusedAssets();
				System.GC.Collect();

				return;
			}

			//	他はActiveオフ
			mSceneObject[(int)mNowScene].SetActive( false );
		}
	}

	//========================================================================//
	//
	//!@brief シーンをアクティブオンにする
	//!
	//!@param	_scene	シーンタイプ
	//
	//========================================================================//
	public void LoadScene( SceneType _scene = SceneType.MAX )
	{
		// MAX, the default, stands for the scene that NextScene recorded.
		if( _scene == SceneType.MAX )
		{
			_scene = mNextScene;
		}

		//	ヘルプとダイアログを閉じる
		SingletonCustom<Scene_Help>.Instance.CloseHelp( LayerCloseType.CHANGE_SCENE );
		// Help and dialog close with CHANGE_SCENE and then the stack is cleared, so no callback
		// from the old scene stays on top.
		SingletonCustom<DM>.Instance.DialogClose( LayerCloseType.CHANGE_SCENE );
		SingletonCustom<PointGetProduction>.Instance.ResetProduction();
		mLayerCloseList.Clear();

		//	バナー広告を開放
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );

		//	アドモブのバナーを小さくする
		AdManager.Instance.HideAdMobRectangle( GoogleMobileAds.Api.AdPosition.Top );
		AdManager.Instance.HideAdMobRectangle( GoogleMobileAds.Api.AdPosition.Bottom );

		//	アドフォネイティブの広告を開放
		AdManager.Instance.ShowNativeAd( 0, false );
		// Native ad slots 0, 1 and 2 are requested again for the next scene.
		AdManager.Instance.RequestNativeAd( 0 );
		AdManager.Instance.RequestNativeAd( 1 );
		AdManager.Instance.RequestNativeAd( 2 );

		//	鳴っているSE停止
		for( int i = 0; i < (int)AudioManager.SE_INDEX.MAX_NUM; ++i )
		{
			// Each loop walks every index below its MAX_NUM and stops only what is playing.
			if( SingletonCustom<AudioManager>.Instance.IsSePlaying( (AudioManager.SE_INDEX)i ) )
			{
				SingletonCustom<AudioManager>.Instance.SeStop( (AudioManager.SE_INDEX)i );
			}
		}
		//	鳴っているボイス停止
		for( int i = 0; i < (int)AudioManager.VOICE_BOY_INDEX.MAX_NUM; ++i )
		{
			if( SingletonCustom<AudioManager>.Instance.IsVoicePlaying( (AudioManager.VOICE_BOY_INDEX)i ) )
			{
				SingletonCustom<AudioManager>.Instance.VoiceStop( (AudioManager.VOICE_BOY_INDEX)i, false );
			}
		}
		//	鳴っているボイス停止
		for( int i = 0; i < (int)AudioManager.VOICE_GIRL_INDEX.MAX_NUM; ++i )
		{
			if( SingletonCustom<AudioManager>.Instance.IsVoicePlaying( (AudioManager.VOICE_GIRL_INDEX)i ) )
			{
				SingletonCustom<AudioManager>.Instance.VoiceStop( (AudioManager.VOICE_GIRL_INDEX)i, false );
			}
		}

		//	キャラ開放
		SingletonCustom<CharacterManager>.Instance.Hide( 0.0f, false, 0.5f );

		// The fields shift before activation, so the new screen's OnEnable, which SetActive or
		// Instantiate triggers, already sees itself as the current scene.
		mPrevScene = mNowScene;
		mNowScene = _scene;

		//	既にあったらアクティブオンにする(アニメーションも再生するため)
		if( mSceneObject[(int)_scene] != null )
		{
			// Reactivation reruns OnEnable, where screens restart their animations and push their
			// layer callback onto the freshly cleared stack.
			mSceneObject[(int)_scene].SetActive( true );
		}
		else
		{
			//	プレファブがなかったら取得
			if( mSceneObjectPref[(int)_scene] == null )
			{
				// The name comes from LOAD_SCENE_NAME at the same enum index; Resources.Load
				// returns null if no resource matches it.
				mSceneObjectPref[(int)_scene] = (GameObject)Resources.Load( LOAD_SCENE_NAME[(int)_scene] );
			}
			
			//	インスタンス生成
			mSceneObject[(int)_scene] = Instantiate( mSceneObjectPref[(int)_scene], transform.position, Quaternion.identity );
			// Keeps every screen instance as a child of the manager; LoadScene and DestroyScene
			// reach it through the array.
			mSceneObject[(int)_scene].transform.parent = transform;

			//	ゲーム系のシーン以外はプレファブ消す
			if(		mNowScene != SceneType.MAIN_GAME
				&&	mNowScene != SceneType.CHALLENGE
				&&	mNowScene != SceneType.MINI_GAME
				&&	mNowScene != SceneType.GACHA
				&&	mNowScene != SceneType.REAL_TIME_GAME
				&&	mNowScene != SceneType.ROOM_MATCH
				&&	mNowScene != SceneType.ONLINE_BATTLE
				&&	mSceneObjectPref[(int)_scene] != null)
			{
				// Only non-game scenes reach here. Their instance is kept and reactivated later,
				// so the prefab is released at once; game-scene prefabs stay cached for
				// reinstantiation after DestroyScene.
				mSceneObjectPref[(int)_scene] = null;

				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
	}

	//========================================================================//
	//	フェード中取得関数
	//========================================================================//
	public bool GetFadeFlg()
	{
		return mLoadingManager.GetFadeFlg();
	}
	//========================================================================//
	//	シーンタイプが今のかチェックする
	//========================================================================//
	public bool CheckNowScene( SceneType _scene )
	{
		return ( mNowScene == _scene ) ? true : false;
	}
	//========================================================================//
	//	シーンタイプが前のかチェックする
	//========================================================================//
	public bool CheckPrevScene( SceneType _scene )
	{
		return ( mPrevScene == _scene ) ? true : false;
	}
	//========================================================================//
	//	シーンタイプが次のかチェックする
	//========================================================================//
	public bool CheckNextScene( SceneType _scene )
	{
		return ( mNextScene == _scene ) ? true : false;
	}

	//========================================================================//
	//	今のシーンタイプを取得
	//========================================================================//
	public SceneType GetNowScene()
	{
		return mNowScene;
	}
	//========================================================================//
	//	前のシーンタイプを取得
	//========================================================================//
	public SceneType GetPrevScene()
	{
		return mPrevScene;
	}
	//========================================================================//
	//	次のシーンタイプを取得
	//========================================================================//
	public SceneType GetNextScene()
	{
		return mNextScene;
	}

	//========================================================================//
	//	レイヤーを閉じ終わった際に呼ばれる関数
	//========================================================================//
	public void CloseComplete()
	{
		// Pops the topmost callback; on an empty list RemoveAt(-1) throws
		// ArgumentOutOfRangeException.
		mLayerCloseList.RemoveAt( mLayerCloseList.Count-1 );
	}

	//========================================================================//
	//	今開いているレイヤーのデリゲートを登録
	//========================================================================//
	public void AddNowLayerCloseCallBack( LayerClose _callBack )
	{
		// The pushed callback becomes the active layer, which Update's back key targets and which
		// screens compare against in IsActive.
		mLayerCloseList.Add( _callBack );
	}

	//========================================================================//
	//	今アクティブになっているレイヤーのデリゲートを取得
	//========================================================================//
	public LayerClose GetNowLayerCloseCallBack()
	{
		if( mLayerCloseList.Count == 0 )
		{
			// Null when no layer is open, so the screens' IsActive comparisons return false.
			return null;
		}
		return mLayerCloseList[mLayerCloseList.Count-1];
	}
}
