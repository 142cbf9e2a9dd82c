/*
 * Debug menu root that stays active only in debug mode; otherwise it is hidden and moved to local
 * Y 2000. It opens or closes numbered child windows, forwards button numbers to
 * debugButtonCallBack, and closes every child window when disabled.
 */
using UnityEngine;

/// <summary>
/// デバッグウィンドウ.
/// </summary>
public class DebugWindow : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] debugWindow = null;

	// デバッグメニューのコールバック.
	public System.Action<int> debugButtonCallBack;

	/// <summary>
	/// オブジェクト生成.
	/// </summary>
	private void Awake() {

		// アクティブ化.
		this.gameObject.SetActive( DebugManager.Instance.IsDebug( DebugManager.DEBUG_TYPE.MAX ) );

		// 非アクティブの場合はオブジェクトを移動させる.
		if( !this.gameObject.activeSelf ){

			transform.SetLocalPositionY( 2000.0f );
		}
	}
	
	/// <summary>
	/// デバッグウィンドウの表示を切り替える.
	/// </summary>
	public void DebugOpen( int _no , bool _show ){
		
		if( _no < debugWindow.Length ){

			debugWindow[ _no ].SetActive( _show );
		}
	}

	/// <summary>
	/// 処理するボタン.
	/// </summary>
	public void ClickDebug( int _no ){

		// With no listener assigned, clicks are ignored.
		if( debugButtonCallBack != null ){
			debugButtonCallBack( _no );
		}
	}

	private void OnDisable() {

		for( int i = 0 ; i < debugWindow.Length ; ++i ){

			debugWindow[ i ].SetActive( false );
		}
	}
}
