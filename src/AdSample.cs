/*
 * Drives an ad test screen. Each frame it writes Tapjoy and Maio video readiness and the load
 * state of native ads 0 and 1 into UI Text fields. The public button handlers forward to
 * AdManager.Instance for banners, interstitials, full-screen, native and text pop-up ads. Playing
 * a video records the chosen network in videoAdType before CompleteVideoAd is registered as the
 * finish callback, so the result lands in that network's label.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdSample : MonoBehaviour {

	// 動画広告の種類
	public enum VideoAdType{
		ADCOLONY,
		TAPJOY,
		UNITY_ADS,
		MAIO,
	}

	/// <summary>
	/// 動画広告データ.
	/// </summary>
	[System.Serializable]
	public struct VideoAdData{
		/// <summary>
		/// Label for whether this network's video can play now; in this class only the Tapjoy and
		/// Maio instances are written, in Update.
		/// </summary>
		public Text isReadyVideoAd;
		public Text isCompleteVideoAd;
	};

	public VideoAdData adColonyData;
	public VideoAdData tapjoyData;
	public VideoAdData unityAdsData;
	public VideoAdData maioAdsData;

	// 動画広告ボタンが押されたアドネットワーク.
	private VideoAdType videoAdType;

	// ネイティブネーティブ(debug)
	public Text loadNative0;
	public Text loadNative1;
	// ----

	public GameObject videoAdAnchor;
	public GameObject texAdAnchor;
	
	public void ClickChangeAdType(){
		// enableを切り替える
		videoAdAnchor.SetActive( !videoAdAnchor.activeSelf );
		// This reads videoAdAnchor.activeSelf after it was just toggled, so texAdAnchor always
		// ends up opposite to videoAdAnchor. For example, if video was shown before the click,
		// video is now hidden and text is shown.
		texAdAnchor.SetActive( !videoAdAnchor.activeSelf );
	}


	void Update () {

		// Tapjoy動画広告再生可否.
		tapjoyData.isReadyVideoAd.text = AdManager.Instance.IsCanPlayTapjoyVideoAd() ?"視聴可能":"準備中"; 
		// Maio動画広告再生可否.
		maioAdsData.isReadyVideoAd.text = AdManager.Instance.IsCanPlayMaioVideoAd() ?"視聴可能":"準備中"; 

		loadNative0.text = AdManager.Instance.IsLoadNativeAd( 0 ) ?"◯":"×"; 
		loadNative1.text = AdManager.Instance.IsLoadNativeAd( 1 ) ?"◯":"×"; 

		// The && short-circuits, so ShowAppQuitDialog is called only on the frame Escape goes
		// down. The application quits only when that call returns false.
		if( Input.GetKeyDown(KeyCode.Escape) && !AdManager.Instance.ShowAppQuitDialog() ){
			Application.Quit();
		}
	}

	/// <summary>
	/// Tapjoy動画広告を再生
	/// </summary>
	public void PlayVideoAdTapjoy(){

		if( AdManager.Instance.IsCanPlayTapjoyVideoAd() ){
			// The network is set before the callback is registered so that CompleteVideoAd, which
			// switches on videoAdType, writes into tapjoyData. Nothing happens if the ad is not
			// ready.
			videoAdType = VideoAdType.TAPJOY;
			// コールバック設定.
			AdManager.Instance.SetCompleteVideoAdCallBack( CompleteVideoAd );
			// Tapjoy動画広告再生.
			AdManager.Instance.PlayTapjoyVideoAd();
		}
	}

	/// <summary>
	/// Maio動画広告を再生
	/// </summary>
	public void PlayVideoAdMaio(){

		if( AdManager.Instance.IsCanPlayMaioVideoAd() ){
			videoAdType = VideoAdType.MAIO;
			// コールバック設定.
			AdManager.Instance.SetCompleteVideoAdCallBack( CompleteVideoAd );
			// Maio動画広告再生.
			AdManager.Instance.PlayMaioVideoAd();
		}
	}

	/// <summary>
	/// 動画広告視聴完了.
	/// </summary>
	public void CompleteVideoAd( bool _success ){

		// In this class only PlayVideoAdTapjoy and PlayVideoAdMaio assign videoAdType. Its default
		// is ADCOLONY, the first enum member.
		switch( videoAdType ){
			case VideoAdType.ADCOLONY:
			adColonyData.isCompleteVideoAd.text = _success?"視聴成功":"視聴失敗"; 
			break;
			case VideoAdType.TAPJOY:
			tapjoyData.isCompleteVideoAd.text = _success?"視聴成功":"視聴失敗"; 
			break;
			case VideoAdType.UNITY_ADS:
			unityAdsData.isCompleteVideoAd.text = _success?"視聴成功":"視聴失敗"; 
			break;
			case VideoAdType.MAIO:
			maioAdsData.isCompleteVideoAd.text = _success?"視聴成功":"視聴失敗"; 
			break;
		}
	}

	public void ShowBannerTop(){
		Debug.Log( "ShowBannerTop" );
		AdManager.Instance.ShowImBanner(AdManager.BANNER_POS.TOP, true );
	}
	public void HideBannerTop(){
		Debug.Log( "HideBannerTop" );
		AdManager.Instance.ShowImBanner(AdManager.BANNER_POS.TOP, false );
	}
	public void ShowBannerBottom(){
		Debug.Log( "ShowBannerBottom" );
		AdManager.Instance.ShowImBanner(AdManager.BANNER_POS.BOTTOM, true );
	}
	public void HideBannerBottom(){
		Debug.Log( "HideBannerBottom" );
		AdManager.Instance.ShowImBanner(AdManager.BANNER_POS.BOTTOM, false );
	}
	public void ShowInterstitial0(){
		Debug.Log( "ShowInterstitial0" );
		AdManager.Instance.ShowImInterstitial(0);
	}
	public void ShowInterstitial1(){
		Debug.Log( "ShowInterstitial1" );
		AdManager.Instance.ShowImInterstitial(1);
	}
	public void ShowImFullScreen0(){
		Debug.Log( "ShowImFullScreen0" );
		AdManager.Instance.ShowImFullScreen(0);
	}
	public void ShowImFullScreen1(){
		Debug.Log( "ShowImFullScreen1" );
		AdManager.Instance.ShowImFullScreen(1);
	}
	public void RequestNative0(){
		Debug.Log( "RequestNative0" );
		AdManager.Instance.RequestNativeAd(0);
	}
	public void RequestNative1(){
		Debug.Log( "RequestNative1" );
		AdManager.Instance.RequestNativeAd(1);
	}
	public void ShowNative0(){
		Debug.Log( "ShowNative0" );
		AdManager.Instance.ShowNativeAd(0, true );
	}
	public void ShowNative1(){
		Debug.Log( "ShowNative1" );
		AdManager.Instance.ShowNativeAd(1, true );
	}
	public void LoadStartNative(){
		Debug.Log( "LoadStartNative" );
		// CallBack is passed to NativeLoadStart as the completion action; here it only logs.
		AdManager.Instance.NativeLoadStart( CallBack );
	}
	public void CallBack(){
		Debug.Log( "コールバック" );
	}
	public void HideNative0(){
		Debug.Log( "HideNative0" );
		AdManager.Instance.ShowNativeAd(0, false );
	}
	public void HideNative1(){
		Debug.Log( "HideNative1" );
		AdManager.Instance.ShowNativeAd(1, false );
	}
	public void ShowTextPopUp(){
		Debug.Log( "ShowTextPopUp(" );
		AdManager.Instance.ShowiMobileTextPopUp();
	}
}
