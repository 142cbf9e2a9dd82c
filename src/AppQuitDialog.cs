using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Back-key dialog that shows one randomly picked in-house ad; SetHouseAdData must run before the
/// first toggle, since Show indexes both arrays.
/// </summary>
public class AppQuitDialog : MonoBehaviour {

	/// <summary>
	/// ダイアログアンカー.
	/// </summary>
	[SerializeField, Header( "ダイアログアンカー" )]
	private GameObject dialogAnchor;
	// 広告画像.
	[SerializeField, Header("広告画像")]
	private RawImage adImage = null;
	private int showAdNo = 0;
	// 表示中の広告URL.
	private string showAdUrl = null;
	
	// 表示フラグ.
	private bool isShow = false;

	// 広告素材
	private Texture[] adTex = null;
	// 広告URL
	private string[] adUrl = null;

	// ボタン.
	[SerializeField, Header("ボタン")]
	private Button[] btnTex = null;

	// ボタンテキスト.
	[SerializeField, Header("ボタンテキスト")]
	private Text[] btnText = null;

	// ボタンを押せるまでの時間.
	private float pushInterval = 0.1f;

	/// <summary>
	/// The countdown runs every frame, so Show is refused for 0.1 s after each toggle, which also
	/// swallows repeated back-key presses.
	/// </summary>
	private void Update () {

        // ボタン間隔の更新.
        pushInterval -= Time.deltaTime;

		// バックキー.
		if( Input.GetKeyDown(KeyCode.Escape) ){

			// Escape only ever hides; opening is done by other callers of Show(true).
			this.Show( false );
		}
	}

	/// <summary>
	/// 表示_背面からクリック可能.
	/// </summary>
	public void Show(bool _show){

		// 間隔チェック
		if( pushInterval > 0.0f ){
			
			return;
		}

		// 自身の表示切替
		if( isShow != _show ){

			// A new ad is picked on hiding as well as showing, so an empty adTex makes
			// Random.Range return 0 and the index fails.
			dialogAnchor.SetActive( _show );
			isShow = _show;

			showAdNo = Random.Range( 0, adTex.Length );
			adImage.texture = adTex[showAdNo];

			// adUrl is indexed with the same number, so it needs at least as many entries as
			// adTex.
			showAdUrl = adUrl[showAdNo];

			// インターバル設定.
			pushInterval = 0.1f;
		}
	}

	private void OnDisable() {

		// 非表示.
		Show( false );
	}

	/// <summary>
	/// 広告機能を持っていない背面の非表示用関数
	/// </summary>
	public void Hide(){

		// 非表示にする.
		Show(false);
	}

	/// <summary>
	/// 画像設定
	/// </summary>
	public void SetHouseAdData( Texture[] _tex , string[] _url ){
		
		// 画像をセット.
		adTex = _tex;

		// リンク先をセット.
		adUrl = _url;
	}
	
	/// <summary>
	/// Adボタンが押された時.
	/// </summary>
	public void ClickAdBtn(){
		
		Debug.Log( "ClickAdBtn" );
		Application.OpenURL( showAdUrl );
	}

	/// <summary>
	/// Cancelボタンが押された.
	/// </summary>
	public void ClickCancelBtn(){
		
		Debug.Log( "ClickCancelBtn" );
		Hide();
	}

	/// <summary>
	/// AppQuitボタンが押された.
	/// </summary>
	public void ClickAppQuitBtn(){

		Debug.Log( "ClickAppQuitBtn" );
		Application.Quit();
	}
}
