using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// デバッグ用.
/// </summary>
public class DebugManager : MonoBehaviour {

#if UNITY_EDITOR
	private bool DEBUG = true;
	private bool DEBUG_LOG = true;
#else

    #if DEBUG
    private bool DEBUG = true;
    #else
    private bool DEBUG = false;
    #endif
    private bool DEBUG_LOG = false;
#endif
    // デバッグ用は基本使わない.
    public enum DEBUG_TYPE{
        MAX = 0,
    }

    private List<string> DEBUG_NAME = new List<string>();

	private static DebugManager instance = null;

	private List<bool> mDebugFlg = new List<bool>();
	private List<string> mDebugValue = new List<string>();


	private Transform mDebugText;

	public static DebugManager Instance{
		get{ 
			return instance;
		}
	}

	private List<bool> gsDebugFlg{
		get{ 
			return mDebugFlg;
		}
		set{ 
			mDebugFlg = value;
		}
	}

	private List<string> gsDebugValue{
		get{ 
			return mDebugValue;
		}
		set{ 
			mDebugValue = value;
		}
	}
		
		
	private void Awake() {
		if (null == instance) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Start.
	/// </summary>
	private void Start () {

		// デバッグ用のテキストを探す.
		if( mDebugText == null ){

			mDebugText = transform.Find ("DebugText");
			// 表示を許可する.
			if( mDebugText != null ){
				mDebugText.gameObject.SetActive( true );
			}
		}
	}

	/// <summary>
	/// Update.
	/// </summary>
	void Update () {
		
		ShowDebugText ();
	}

	/// <summary>
	/// デバッグ表示.
	/// </summary>
	private void ShowDebugText(){
		
		if (mDebugText == null) {
			
			return;
		}

		// デバッグ表示.
		mDebugText.gameObject.SetActive (DEBUG);
	}

	/// <summary>
	/// デバッグフラグが立っているかのチェック.
	/// </summary>
	public bool IsDebug( DEBUG_TYPE _type = DEBUG_TYPE.MAX ){
		
		// Maxだったら、全体のデバッグの状態を参照する.
		if ( _type == DEBUG_TYPE.MAX ) {
			return DEBUG;
		} else {
			// タイプを指定したらその種類のデバッグを参照する.
			return (DEBUG && mDebugFlg[(int)_type]);
		}
	}

	/// <summary>
	/// デバッグ.
	/// </summary>
	public bool IsShowLog(){
		return (DEBUG && DEBUG_LOG);
	}
}
