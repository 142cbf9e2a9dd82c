/*
 * Runs a native-ad panel with a timed loading phase. LoadStart picks a random duration of 3 to 5
 * seconds and one of the serialized curves, and Update fills the gauge along that curve. When time
 * is up, Update swaps the loading start button for the real one, starts a pulsing tween, flips the
 * loading texts and fills the gauge. ClickStart then runs the callback given to LoadStart. Show
 * resets the panel to its loading look, and the two Set methods rebind the ad buttons either to a
 * delayed click event or to opening a URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class NativeAdManager : MonoBehaviour {
	
	// ネイティブ表示中は裏のボタンを押せないようにするフラグ
	public static bool isReservation = false;

	// タイトル.
	[Header("タイトル")]
	public Text adTitle = null;
	// 説明.
	[Header("説明")]
	public Text adDescription = null;
	// 画像.
	[Header("画像")]
	public RawImage adTex = null;

	// ロード時間
	private float LOAD_TIME;
	private float loadTime = 0f;
	private bool isLoad = false;

	// ロード完了後のコールバック
	private Action callBack;

	// ゲージ画像.
	[SerializeField, Header("ゲージ画像")]
	public Image gaugeTex = null;
	// アニメーションカーブ
	[SerializeField]
	private List<AnimationCurve> animetionCarve = new List<AnimationCurve>();
	private int animetionCarveNo = 0;

	// 広告ボタン
	[Header("広告ボタン")]
	public Image adButton = null;

	// スタートボタン.
	[SerializeField, Header("スタートボタン")]
	private Image startButton = null;
	// スタートボタン(ロード中).
	[SerializeField, Header("スタートボタンロード中")]
	private Image startButtonUnload = null;
	// ロードテキスト(ロード中).
	[SerializeField, Header("ロードテキスト(読込中)")]
	private Image loadingTextNow = null;
	// ロードテキスト(ロード完了).
	[SerializeField, Header("ロードテキスト(読込完了)")]
	private Image loadingTextEnd = null;
	// ----

	private string houseAdUrl = null;

	// 広告がクリックされた時に呼ばれるイベント.
	private Action adClickEvent = null;

	void Update () {
	
		if( isLoad ){
			
			// Unscaled time keeps the load advancing even while Time.timeScale is zero.
			loadTime += Time.unscaledDeltaTime;

			if( loadTime >= LOAD_TIME ){
				
				// loadTime is clamped to LOAD_TIME and isLoad is cleared, so this finish branch
				// runs once per LoadStart.
				loadTime = LOAD_TIME;
				isLoad = false;
				
				if(startButton != null){
					startButton.gameObject.SetActive(true);
					startButtonUnload.gameObject.SetActive(false);

					// The start button pulses between its scale and 0.9 every 0.5 seconds until
					// the loading branch stops the tween.
					iTween.ScaleTo( startButton.gameObject , iTween.Hash( "x",0.9 , "y",0.9, "time",0.5f, "islocal",true , "EaseType", iTween.EaseType.linear , "looptype",iTween.LoopType.pingPong ) );
				}
				if(loadingTextNow != null){
					loadingTextNow.gameObject.SetActive(false);
				}
				if(loadingTextEnd != null){
					loadingTextEnd.gameObject.SetActive(true);
				}

				if( gaugeTex != null ){
					
					// 100%表示.
					gaugeTex.fillAmount = 1.0f;
				}
			}else{

				// ロード中.

				if(startButton.gameObject.activeSelf){
					
					// This branch is reached on a loading frame while the start button is still
					// showing, such as when LoadStart is called again after a finished load. The
					// tween is stopped and the scale reset to one, so the next pulse starts from
					// normal size.
					startButton.gameObject.SetActive(false);
					startButtonUnload.gameObject.SetActive(true);

					iTween.Stop( startButton.gameObject , "scale" );
					startButton.transform.localScale = Vector3.one;
				}

				loadingTextEnd.gameObject.SetActive(false);
				loadingTextNow.gameObject.SetActive(true);

				// For example, with LOAD_TIME 4 and loadTime 1 the gauge takes Evaluate(0.25), so
				// its shape follows the chosen curve rather than a straight line.
				if( gaugeTex != null ){
					// ゲージ.
					gaugeTex.fillAmount = animetionCarve[ animetionCarveNo ].Evaluate( loadTime / LOAD_TIME );
				}
			}
		}
	}

	/// <summary>
	/// 非表示ロード開始.
	/// </summary>
	public void LoadStart( Action _callBack = null ){

		callBack = _callBack;
		loadTime = 0.0f;
		isLoad = true;

		LOAD_TIME = UnityEngine.Random.Range( 3.0f , 5.0f );
		// The int overload excludes the upper bound, so the index stays below
		// animetionCarve.Count.
		animetionCarveNo = UnityEngine.Random.Range( 0 , animetionCarve.Count );
	}

	/// <summary>
	/// チェック前に広告が入っていると表示されない為、解除するまで非表示にしておく
	/// </summary>
	public void Show( bool _flg = true ){

		// ゲージ0%.
		if( gaugeTex != null ){
			gaugeTex.fillAmount = 0.0f;
		}
		
		// スタートボタン.
		if(startButton != null){
			startButton.gameObject.SetActive(false);
		}
		if(startButtonUnload != null){
			startButtonUnload.gameObject.SetActive(true);
		}

		// ロード中.
		if(loadingTextNow != null){
			loadingTextNow.gameObject.SetActive(true);
		}
		// ロード完了.
		if(loadingTextEnd != null){
			loadingTextEnd.gameObject.SetActive(false);
		}

		// The reset above runs even when hiding, so the next show starts from the loading look.
		this.gameObject.SetActive(_flg);
	}

	/// <summary>
	/// 表示中か
	/// </summary>
	public bool IsShow(){
		return this.gameObject.activeSelf;
	}
	
	/// <summary>
	/// スタートボタンが押された.
	/// </summary>
	public void ClickStart(){

		// Clicks are ignored until the load finishes, because only Update's finish branch
		// activates startButton after Show or the loading branch deactivate it.
		if( !startButton.gameObject.activeSelf ){
			
			return;
		}

		// This static flag is shared by every instance and is cleared before the callback runs.
		isReservation = false;

		if( callBack != null ){
			
			callBack.Invoke();
		}
	}

	/// <summary>
	/// 広告チェック
	/// </summary>
	public void ClickCheck(){

		StartCoroutine( _ClickCheck() );
	}

	IEnumerator _ClickCheck(){

		// The event fires 0.4 seconds later through a coroutine, so it does not run if this object
		// is deactivated in between, because Unity stops coroutines on deactivation.
		yield return new WaitForSeconds( 0.4f );

		if( adClickEvent != null ){
			
			adClickEvent.Invoke();
		}
	}

	/// <summary>
	/// 広告クリック時に、ADが取得したデータを開くように設定する
	/// </summary>
	public void SetAdClickEvent( Action _event ){
		
		adClickEvent = _event;

		if( adButton != null ){
			// Clearing first keeps repeated calls from stacking handlers. It also drops any URL
			// listener set by SetHouseAdClickListener, and that method does the same in reverse,
			// so the last call wins.
			adButton.GetComponent<Button>().onClick.RemoveAllListeners();
			adButton.GetComponent<Button>().onClick.AddListener(() => {
				ClickCheck();
			});
		}
	}

	/// <summary>
	/// 独自広告を押したらリンク先に飛ぶように設定する.
	/// </summary>
	public void SetHouseAdClickListener( string _url  ){

		houseAdUrl = _url;

		if( adTex != null ){
			adTex.GetComponent<Button>().onClick.RemoveAllListeners();
			adTex.GetComponent<Button>().onClick.AddListener(() => {
                // The lambda reads houseAdUrl at click time, so the URL from the most recent call
                // is used.
                Application.OpenURL(houseAdUrl);
			});
		}

		if( adButton != null ){
			adButton.GetComponent<Button>().onClick.RemoveAllListeners();
			adButton.GetComponent<Button>().onClick.AddListener(() => {
                Application.OpenURL(houseAdUrl);
			});
		}
	}
}
