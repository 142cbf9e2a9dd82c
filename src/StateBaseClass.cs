/*
 * Base for components that run a state machine of delegates. SetState sets an optional init, run
 * once, a state run every Update, and a delay before either starts; it also resets the state
 * timer. A static pause level shared by all instances stops Update and LateUpdate everywhere, and
 * level ALL also freezes Time.timeScale. Awake calls Init and every enable calls Resume, so
 * subclasses override Init, Resume and LateUpdateMethod rather than the Unity callbacks.
 */
using UnityEngine;

//========================================================================//
//!
//!@brief   ステート管理の基底クラス
//!
//========================================================================//
public class StateBaseClass : MonoBehaviourExtension
{
	//	ポーズのレベル
	public enum PAUSE_LEVEL
	{
		NONE,		//	ポーズなし
		GAME,		//	ゲームを止める
		ALL,		//	全て止める
	}

	//	全オブジェクト共通のポーズレベル
	private static PAUSE_LEVEL mPauseLevel = PAUSE_LEVEL.NONE;

	private System.Action mStateInit;		//	次のステートの初期化(一度だけ)
	private System.Action mState;			//	今のステート(毎フレーム)

	/// <summary>
	/// Added after the state runs, so the first call of a state sees 0.
	/// </summary>
	protected float mStateTime;				//	今のステートに入ってからの時間
	protected float mIntervalTime;			//	ステート開始までの待ち時間
	/// <summary>
	/// When true, timers use Time.unscaledDeltaTime and ignore any time scale.
	/// </summary>
	protected bool mIsUnscaledDeltaTime;	//	タイムスケールを無視するか

	//	経過時間
	protected float DELTA_TIME
	{
		get { return mIsUnscaledDeltaTime ? Time.unscaledDeltaTime : Time.deltaTime; }
	}

	//========================================================================//
	//	ポーズ設定
	//========================================================================//
	public static void SetPauseFlg( PAUSE_LEVEL _level )
	{
		// The level is static, so one call pauses every instance; NONE and GAME set timeScale back
		// to 1 and override any other scale.
		mPauseLevel = _level;
		//	全て止める時は時間も止める
		Time.timeScale = _level == PAUSE_LEVEL.ALL ? 0.0f : 1.0f;
	}

	//========================================================================//
	//	Awake関数: 初期化は自身で呼ぶ
	//========================================================================//
	protected void Awake()
	{
		Init();
	}

	//========================================================================//
	//	activeになった時に呼ばれる
	//========================================================================//
	public void OnEnable()
	{
		// Also runs on the first enable, right after Awake.
		Resume();
	}

	//========================================================================//
	//	初期化
	//========================================================================//
	public virtual void Init()
	{
		mStateInit = null;
		mState = null;
		mStateTime = 0.0f;
		mIntervalTime = 0.0f;
	}

	//========================================================================//
	//	シーン戻り
	//========================================================================//
	public virtual void Resume()
	{
	}

	//========================================================================//
	//	更新関数: 待ち時間の後、初期化を一度、ステートを毎フレーム実行
	//========================================================================//
	protected void Update()
	{
		// While paused, the delay and the state time do not advance either.
		if( mPauseLevel != PAUSE_LEVEL.NONE )
		{
			return;
		}

		if( mIntervalTime > 0.0f )
		{
			// The state starts on the first frame after the delay reaches 0 or below; a 0.5 s
			// delay at 60 fps waits about 30 frames.
			mIntervalTime -= DELTA_TIME;
			return;
		}

		if( mStateInit != null )
		{
			// Cleared before the call, so an init that calls SetState keeps the new init, which
			// runs on a later Update.
			System.Action init = mStateInit;
			mStateInit = null;
			init();
		}

		if( mState != null )
		{
			// A state runs on the same frame as its init.
			mState();
			mStateTime += DELTA_TIME;
		}
	}

	//========================================================================//
	//	LateUpdate関数
	//========================================================================//
	protected void LateUpdate()
	{
		if( mPauseLevel != PAUSE_LEVEL.NONE )
		{
			return;
		}
		LateUpdateMethod();
	}

	//========================================================================//
	//	LateUpdateで呼ばれる処理(継承用)
	//========================================================================//
	public virtual void LateUpdateMethod()
	{
	}

	//========================================================================//
	//	ステート設定(初期化あり)
	//========================================================================//
	protected void SetState( System.Action _init, System.Action _state, float _delay = 0.0f )
	{
		// Calling this from inside a running state takes effect on the next Update.
		mStateInit = _init;
		mState = _state;
		mStateTime = 0.0f;
		mIntervalTime = _delay;
	}

	//========================================================================//
	//	ステート設定(初期化なし)
	//========================================================================//
	protected void SetState( System.Action _state, float _delay = 0.0f, bool _flag = false )
	{
		// Clears any pending init, so only the state runs.
		SetState( null, _state, _delay );
	}

	//========================================================================//
	//	今のステートか
	//========================================================================//
	protected bool IsState( System.Action _state )
	{
		// True for the same method on the same instance, so pass the method group used in
		// SetState.
		return mState == _state;
	}
}
