using UnityEngine;
using System.Collections;
using Tapjoy = TapjoyUnity.Tapjoy;
using TJPlacement = TapjoyUnity.TJPlacement;
using TJActionRequest = TapjoyUnity.TJActionRequest;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// インスタンスを取得
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            return instance;
        }
    }
    //インスタンス用の変数
    private static AdManager instance = null;
    private bool isAdInit = false;

    #region I-mobile関連
    public const int POINT_VIDEO_AD = 100;

    // <<< Scene1
    // [Sceneバナー(320×50)(スマートフォン専用)]
    private string IM_MEDIA_ID = "";
    private string IM_INTERSTITIAL_ID_0 = "";
    // [Scene1インタースティシャル]
    private string IM_INTERSTITIAL_ID_1 = "";
    // [アプリ起動時のフルスクリーン(320×480)]
    private string IM_FULLSCREEN_ID_0 = "";
    // [ゲームオーバー後のフルスクリーン(320×480)]
    private string IM_FULLSCREEN_ID_1 = "";

    // [バナー(TOP)(320×50)]
    private string IM_BANNER_TOP_ID = "";
    // [バナー(BOTTOM)(320×50)]
    private string IM_BANNER_BOTTOM_ID = "";
    //表示位置（水平）
    private int IM_BANNER_POS_H_TOP = 0;
    private int IM_BANNER_POS_H_BOTTOM = 0;

    // [テキストポップアップ]
    private string IM_TEXTPOPUP_ID = "";

    // [NATIVE AD 1]
    private string IM_NATIVE_ID_0 = "";

    // [NATIVE AD 2]
    private string IM_NATIVE_ID_1 = "";

    // [NATIVE AD 3]
    private string IM_NATIVE_ID_2 = "";

    //publisherのID
    public string IM_PUBLISHER_ID = "YOUR_IMOBILE_PUBLISHER_ID";
    //[Sceneバナー(320×50)(スマートフォン専用)]
    public string IM_MEDIA_ID_ANDROID;
    public string IM_INTERSTITIAL_ID_0_ANDROID;
    // [Scene1インタースティシャル]
    public string IM_INTERSTITIAL_ID_1_ANDROID;
    // [アプリ起動時のフルスクリーン(320×480)]
    public string IM_FULLSCREEN_ID_0_ANDROID;
    // [ゲームオーバー後のフルスクリーン(320×480)]
    public string IM_FULLSCREEN_ID_1_ANDROID;

    // [バナー(TOP)(320×50)]
    public string IM_BANNER_TOP_ID_ANDROID;
    // [バナー(BOTTOM)(320×50)]
    public string IM_BANNER_BOTTOM_ID_ANDROID;
    //表示位置（水平）
    public int IM_BANNER_POS_H_TOP_ANDROID = 0;
    public int IM_BANNER_POS_H_BOTTOM_ANDROID = 0;
    private int imBannerViewIdTop = 1;
    private int imBannerViewIdBottom = 1;

    // [テキストポップアップ]
    public string IM_TEXTPOPUP_ID_ANDROID;

    // [NATIVE AD 1]
    public string IM_NATIVE_ID_0_ANDROID;

    // [NATIVE AD 2]
    public string IM_NATIVE_ID_1_ANDROID;

    // [NATIVE AD 3]
    public string IM_NATIVE_ID_2_ANDROID;

    //[Sceneバナー(320×50)(スマートフォン専用)]
    public string IM_MEDIA_ID_iOS;
    public string IM_INTERSTITIAL_ID_0_iOS;
    // [Scene1インタースティシャル]
    public string IM_INTERSTITIAL_ID_1_iOS;
    // [アプリ起動時のフルスクリーン(320×480)]
    public string IM_FULLSCREEN_ID_0_iOS;
    // [ゲームオーバー後のフルスクリーン(320×480)]
    public string IM_FULLSCREEN_ID_1_iOS;

    // [バナー(TOP)(320×50)]
    public string IM_BANNER_TOP_ID_iOS;
    // [バナー(BOTTOM)(320×50)]
    public string IM_BANNER_BOTTOM_ID_iOS;
    //表示位置（水平）
    public int IM_BANNER_POS_H_TOP_iOS = 0;
    public int IM_BANNER_POS_H_BOTTOM_iOS = 0;

    // [テキストポップアップ]
    public string IM_TEXTPOPUP_ID_iOS;

    // [NATIVE AD 1]
    public string IM_NATIVE_ID_0_iOS;

    // [NATIVE AD 2]
    public string IM_NATIVE_ID_1_iOS;

    // [NATIVE AD 3]
    public string IM_NATIVE_ID_2_iOS;

    // >>>

    public enum BANNER_POS
    {
        BOTTOM = 0,
        MIDDLE,
        TOP
    }

    //ネイティブ
    public NATIVE_AD_PARAM imNativeAdParam_0;
    public NATIVE_AD_PARAM imNativeAdParam_1;
    public NATIVE_AD_PARAM imNativeAdParam_2;
    private IMobileSdkAdsUnityPlugin.AdAlignPosition[] IM_VIEW_POS_H = {
        IMobileSdkAdsUnityPlugin.AdAlignPosition.Left,
        IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
        IMobileSdkAdsUnityPlugin.AdAlignPosition.Right
    };

    [System.Serializable]
    public struct NATIVE_AD_PARAM
    {
        public NativeAdManager adObj;
        public bool isAdInit;
        public IMobileNativeAdObject adData;
        public System.Action<IMobileNativeAdObject[]> imAdCallBack;
        public bool isAdRequest;
    }

    private void SetID()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            IM_MEDIA_ID = IM_MEDIA_ID_ANDROID;
            IM_INTERSTITIAL_ID_0 = IM_INTERSTITIAL_ID_0_ANDROID;
            IM_INTERSTITIAL_ID_1 = IM_INTERSTITIAL_ID_1_ANDROID;
            IM_FULLSCREEN_ID_0 = IM_FULLSCREEN_ID_0_ANDROID;
            IM_FULLSCREEN_ID_1 = IM_FULLSCREEN_ID_1_ANDROID;
            IM_BANNER_TOP_ID = IM_BANNER_TOP_ID_ANDROID;
            IM_BANNER_BOTTOM_ID = IM_BANNER_BOTTOM_ID_ANDROID;
            IM_BANNER_POS_H_TOP = IM_BANNER_POS_H_TOP_ANDROID;
            IM_BANNER_POS_H_BOTTOM = IM_BANNER_POS_H_BOTTOM_ANDROID;
            IM_TEXTPOPUP_ID = IM_TEXTPOPUP_ID_ANDROID;
            IM_NATIVE_ID_0 = IM_NATIVE_ID_0_ANDROID;
            IM_NATIVE_ID_1 = IM_NATIVE_ID_1_ANDROID;
            IM_NATIVE_ID_2 = IM_NATIVE_ID_2_ANDROID;
            MAIO_ID = MAIO_ID_ANDROID;
        }
        else
        {
            IM_MEDIA_ID = IM_MEDIA_ID_iOS;
            IM_INTERSTITIAL_ID_0 = IM_INTERSTITIAL_ID_0_iOS;
            IM_INTERSTITIAL_ID_1 = IM_INTERSTITIAL_ID_1_iOS;
            IM_FULLSCREEN_ID_0 = IM_FULLSCREEN_ID_0_iOS;
            IM_FULLSCREEN_ID_1 = IM_FULLSCREEN_ID_1_iOS;
            IM_BANNER_TOP_ID = IM_BANNER_TOP_ID_iOS;
            IM_BANNER_BOTTOM_ID = IM_BANNER_BOTTOM_ID_iOS;
            IM_BANNER_POS_H_TOP = IM_BANNER_POS_H_TOP_iOS;
            IM_BANNER_POS_H_BOTTOM = IM_BANNER_POS_H_BOTTOM_iOS;
            IM_TEXTPOPUP_ID = IM_TEXTPOPUP_ID_iOS;
            IM_NATIVE_ID_0 = IM_NATIVE_ID_0_iOS;
            IM_NATIVE_ID_1 = IM_NATIVE_ID_1_iOS;
            IM_NATIVE_ID_2 = IM_NATIVE_ID_2_iOS;
            MAIO_ID = MAIO_ID_iOS;
        }
    }
    #endregion

    private bool imShowBanner = false;
    private bool isShowTextPopUp = false;

    #region NativeHouseAd
    public Texture2D[] imNativeHouseAd;
    public Texture2D[] imNativeHouseAdEn;
    private int imNativeHouseAdNo = 0;
    
    public enum NATIVE_HOUSE_AD_TYPE
    {
        DROP_ERASER,
        ERASER_PARTY,
        RULER_BATTLE,
        GOLF_ON_DESK,
        CHALK_DASH_DX,
        WORLD_SPIN,
        BASEBALL_ON_DESK,
        SOCCER_ON_DESK,
        TABLE_TENNIS_ON_DESK
    }

    public static readonly string[] IM_NATIVE_HOUSE_AD_URL =
    {
        "market://details?id=jp.co.dravito.lormerio.droperaser&hl=ja",
        "market://details?id=jp.co.dravito.lormerio.eraserparty&hl=ja",
        "market://details?id=jp.co.dravito.lormerio.rulerbattle&hl=jp",
        "market://details?id=jp.co.dravito.lormerio.golfondesk&hl=jp",
        "market://details?id=com.lormerio.chalkdashdx&hl=jp",
        "market://details?id=jp.co.dravito.lormerio.turnworldcenter&hl=ja",
        "market://details?id=jp.co.dravito.lormerio.baseballondesk&hl=ja",
        "market://details?id=jp.co.dravito.lormerio.soccerondesk&hl=ja",
        "market://details?id=jp.co.dravito.lormerio.tabletennisondesk&hl=jp",
    };

    private string[,] IM_NATIVE_HOUSE_AD_TITLE =
    {
        { "消しゴム落とし", "消しゴム落とし" },
        { "消しゴムパーティ", "消しゴムパーティ" },
        { "定規バトル", "定規バトル" },
        { "机でGOLF", "机でGOLF" },
        { "チョークダッシュDX", "チョークダッシュDX" },
        { "世界の中心で回る", "世界の中心で回る" },
        { "机で野球", "机で野球" },
        { "机でサッカー", "机でサッカー" },
        { "机で卓球", "机で卓球" },
    };

    private string[,] IM_NATIVE_HOUSE_AD_DESC =
    {
        { 
            "弾いて！ぶつけて！突き落とせ！ 懐かしの消しゴム落としが人気ゲームアプリで登場！ 敵の消しゴムを机の外へ弾き飛ばせ！",
            "弾いて！ぶつけて！突き落とせ！ 懐かしの消しゴム落としが人気ゲームアプリで登場！ 敵の消しゴムを机の外へ弾き飛ばせ！"
        },
        { 
            "あの大ヒットアプリ「消しゴム落とし」が今度はパーティー版になって帰ってきた！！ 多人数プレイに特化した消しゴム落とし「消しゴムパーティー」ついに登場！",
            "あの大ヒットアプリ「消しゴム落とし」が今度はパーティー版になって帰ってきた！！ 多人数プレイに特化した消しゴム落とし「消しゴムパーティー」ついに登場！"
        },
        { 
            "消しゴム落としのスピンオフ企画！ 定規戦争や定規落としがアプリに！ 今度は定規でハチャメチャバトル！！",
            "消しゴム落としのスピンオフ企画！ 定規戦争や定規落としがアプリに！ 今度は定規でハチャメチャバトル！！"
        },
        { 
            "懐かしい学校の机でのゴルフ遊びがスマホアプリになって登場！！",
            "懐かしい学校の机でのゴルフ遊びがスマホアプリになって登場！！"
        },
        { 
            "あのチョークダッシュがデラックスになって帰ってきた！ チョークで道を作る直感アクション！",
            "あのチョークダッシュがデラックスになって帰ってきた！ チョークで道を作る直感アクション！"
        },
        { 
            "スイッチを押すとクリア！ 手軽に簡単に誰でもできるアクションパズルが登場！！",
            "スイッチを押すとクリア！ 手軽に簡単に誰でもできるアクションパズルが登場！！"
        },
        { 
            "懐かしい学校の机での野球遊びがスマホアプリになって登場！ペンをバットに見立てて、机の上で野球しよう！",
            "懐かしい学校の机での野球遊びがスマホアプリになって登場！ペンをバットに見立てて、机の上で野球しよう！"
        },
        { 
            "みんなの机の上がサッカーグランドになった！ ハチャメチャサッカーがキックオフ！",
            "みんなの机の上がサッカーグランドになった！ ハチャメチャサッカーがキックオフ！"
        },
        { 
            "学校の机を使って卓球しよう！ ラケットはノートや黒板消し！さらにあんなものまで・・・。 まったく新しい卓球アプリが新登場！！",
            "学校の机を使って卓球しよう！ ラケットはノートや黒板消し！さらにあんなものまで・・・。 まったく新しい卓球アプリが新登場！！"
        },
    };
    #endregion

    private bool isBannerTopInit = false;
    private bool isBannerBottomInit = false;

    private string VIDEO_AD_FLG = "MOVIE_AD_FLG";
    private string VIDEO_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";
    private double VIDEO_TIME_SPAN = 60;

    private CompleteVideoAdCallBack completeVideoAdCallBack;

    // MAIO (for Android)
    private string MAIO_ID = "";
    public string MAIO_ID_ANDROID;

    // MAIO (for iOS)
    public string MAIO_ID_iOS;

    public bool MAIO_TEST_MODE = false;

    #region Tapjoy
    private bool tapjoyConnected = false;

    private TJPlacement tapjoyOfferWall;
    private string TAPJOY_OFFERWALL_PLACEMENT_NAME = "OfferWall";
    private TapjoyCallMethod tapjoyCallMethod;
    public delegate void CompleteVideoAdCallBack(bool _success);

    public delegate void TapjoyCallMethod(int _point);
    #endregion

    #region UnityAds
    public string UNITYADS_ID_ANDROID;
    public string UNITYADS_ID_IOS;
    #endregion

    #region AppQuitDialog
    public AppQuitDialog appQuitDialog;
    #endregion

    #region AppLovin
    AppLovin myApplovin;
    #endregion

    #region AdMob
    private BannerView adMobBannerView;
    // Android
    public string DFP_UNIT_BANNER_ID_ANDROID = "";
    // iPhone
    public string DFP_UNIT_BANNER_ID_IOS = "";

    private InterstitialAd adMobInterstitialAd;
    // Android
    public string DFP_UNIT_INST_ID_ANDROID = "";
    // iPhone
    public string DFP_UNIT_INST_ID_IOS = "";
    #endregion

    #region AdMob Rectangle
    // 上配置
    private BannerView adMobRectangleViewTop = null;
    private bool isLoadedAdMobRectangleViewTop = false;
    private bool isShowAdMobRectangleViewTop = false;
    public string DFP_UNIT_REC_TOP_ID_ANDROID = "";
    public string DFP_UNIT_REC_TOP_ID_IOS = "";

    // 下配置
    private BannerView adMobRectangleViewBottom = null;
    private bool isLoadedAdMobRectangleViewBottom = false;
    private bool isShowAdMobRectangleViewBottom = false;
    public string DFP_UNIT_REC_BOTTOM_ID_ANDROID = "";
    public string DFP_UNIT_REC_BOTTOM_ID_IOS = "";

    // ロード用のReactangle
    private BannerView adMobRectangleViewLoad = null;
    public string DFP_UNIT_REC_LOAD_ID_ANDROID = "";
    public string DFP_UNIT_REC_LOAD_ID_IOS = "";
    #endregion

    // ネットワークエラー
    private bool IsCanNetwork = true;
    private bool isSkip = false;

    private void Awake()
    {
        // ID設定
        SetID();

        // ネットワーク判定
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                Debug.Log("ネットワークには到達不可");
                IsCanNetwork = false;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                Debug.Log("キャリアデータネットワーク経由で到達可能");
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                Debug.Log("Wifiまたはケーブル経由で到達可能");
                break;
        }

        //自信を登録する
        if (null == instance)
        {
            instance = this;
            // シーンを跨いでオブジェクトが消されないようにする。
            DontDestroyOnLoad(this.gameObject);
        }
        //既に自分自身の情報が登録されていたら、自身を破棄（重複防止）
        else
        {
            if (instance != this)
                Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // ネットワークが可能
        if (IsCanNetwork)
        {
            // ID設定
            IMobileSdkAdsUnityPlugin.register(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_INTERSTITIAL_ID_0);
            IMobileSdkAdsUnityPlugin.register(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_INTERSTITIAL_ID_1);
            IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_BANNER_TOP_ID);
            IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_BANNER_BOTTOM_ID);
            IMobileSdkAdsUnityPlugin.registerFullScreen(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_FULLSCREEN_ID_0);
            IMobileSdkAdsUnityPlugin.registerFullScreen(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_FULLSCREEN_ID_1);
            IMobileSdkAdsUnityPlugin.registerFullScreen(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_TEXTPOPUP_ID);
            IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_NATIVE_ID_0);
            IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_NATIVE_ID_1);
            IMobileSdkAdsUnityPlugin.registerInline(IM_PUBLISHER_ID, IM_MEDIA_ID, IM_NATIVE_ID_2);

            IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);

            // ページに対してAD SDKを関与させるメソッド
            IMobileSdkAdsUnityPlugin.start(IM_INTERSTITIAL_ID_0);
            IMobileSdkAdsUnityPlugin.start(IM_INTERSTITIAL_ID_1);
            IMobileSdkAdsUnityPlugin.start(IM_BANNER_TOP_ID);
            IMobileSdkAdsUnityPlugin.start(IM_BANNER_BOTTOM_ID);
            IMobileSdkAdsUnityPlugin.start(IM_TEXTPOPUP_ID);
            IMobileSdkAdsUnityPlugin.start(IM_NATIVE_ID_0);
            IMobileSdkAdsUnityPlugin.start(IM_NATIVE_ID_1);
            IMobileSdkAdsUnityPlugin.start(IM_NATIVE_ID_2);

            // アドネットワーク 必要なインスタンスを生成
            Maio.OnInitialized += OnMaioInitialized;
            Maio.OnChangedCanShow += OnMaioChangedCanShow;
            Maio.OnStartAd += OnMaioStartAd;
            Maio.OnFinishedAd += OnMaioFinishedAd;
            Maio.OnClickedAd += OnMaioClickedAd;
            Maio.OnClosedAd += OnMaioClosedAd;
            Maio.OnFailed += OnMaioFailedAd;

            Maio.Start(MAIO_ID);

            // アドネットワーク Tapjoy
            Tapjoy.OnConnectSuccess += HandleConnectSuccess;
            Tapjoy.OnConnectFailure += HandleConnectFailure;

            TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
            TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
            TJPlacement.OnContentReady += HandlePlacementContentReady;
            TJPlacement.OnContentShow += HandlePlacementContentShow;
            TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
            TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
            TJPlacement.OnRewardRequest += HandleOnRewardRequest;

            Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
            Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
            Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
            Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
            Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
            Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
            Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;

            Tapjoy.OnVideoStart += HandleVideoStart;
            Tapjoy.OnVideoError += HandleVideoError;
            Tapjoy.OnVideoComplete += HandleVideoComplete;

            // アドネットワーク AppLovin (動画)
            AppLovin.InitializeSdk();
            AppLovin.SetUnityAdListener(gameObject.name);
            AppLovin.LoadRewardedInterstitial();

            // アドネットワーク AdMob (バナー)
            AdMobRequestBanner();

            // アドネットワーク AdMob (インタースティシャル)
            AdMobRequestInterstitial();

            // アドネットワーク AdMob (レクタングル)
            AdMobRequestRectangle(AdPosition.Top);
            AdMobRequestRectangle(AdPosition.Bottom);

            // アドネットワーク UnityAds
            if (Advertisement.isSupported)
            {
                Advertisement.Initialize(UNITYADS_ID_ANDROID);
            }
            isAdInit = true;
        }

        // HouseAdのスプライトを画像にセットする
        appQuitDialog.SetHouseAdData(imNativeHouseAd, IM_NATIVE_HOUSE_AD_URL);
    }

    //多重起動防止
    void OnDestroy()
    {
        if (instance == this && isAdInit)
        {
            //リスナーの解除
            Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
            Tapjoy.OnConnectFailure -= HandleConnectFailure;

            TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
            TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
            TJPlacement.OnContentReady -= HandlePlacementContentReady;
            TJPlacement.OnContentShow -= HandlePlacementContentShow;
            TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
            TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
            TJPlacement.OnRewardRequest -= HandleOnRewardRequest;

            Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
            Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
            Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
            Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
            Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
            Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
            Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;

            Tapjoy.OnVideoStart -= HandleVideoStart;
            Tapjoy.OnVideoError -= HandleVideoError;
            Tapjoy.OnVideoComplete -= HandleVideoComplete;

            if (adMobBannerView != null)
                adMobBannerView.Destroy();

            if (adMobInterstitialAd != null)
                adMobInterstitialAd.Destroy();

            if (adMobRectangleViewTop != null)
                adMobRectangleViewTop.Destroy();
            if (adMobRectangleViewBottom != null)
                adMobRectangleViewBottom.Destroy();
            if (adMobRectangleViewLoad != null)
                adMobRectangleViewLoad.Destroy();

            // アドネットワークのインスタンスを破棄
            Maio.OnInitialized -= OnMaioInitialized;
            Maio.OnChangedCanShow -= OnMaioChangedCanShow;
            Maio.OnStartAd -= OnMaioStartAd;
            Maio.OnFinishedAd -= OnMaioFinishedAd;
            Maio.OnClickedAd -= OnMaioClickedAd;
            Maio.OnClosedAd -= OnMaioClosedAd;
            Maio.OnFailed -= OnMaioFailedAd;
        }
    }

    #region インタースティシャル
    /// <summary>
    /// バナー広告
    /// </summary>
    /// <param name="_pos">広告表示位置</param>
    /// <param name="_show">true:表示 false:非表示</param>
    public void ShowBanner(BANNER_POS _pos, bool _show)
    {
        if (!IsAdActive())
            return;

        if (_pos != BANNER_POS.BOTTOM)
        {
            // IM
            ShowImBanner(_pos, _show);
        }
        else
        {
            // AdMob
            if (_show)
                ShowAdMobBanner();
            else
                HideAdMobBanner();
        }
    }

    /// <summary>
    /// インタースティシャル広告
    /// </summary>
    /// <param name="_no">広告番号</param>
    public void ShowInterstitial(int _no)
    {
        if (!IsAdActive())
            return;

        if (!isShowTextPopUp)
        {
            ShowiMobileTextPopUp();
        }
        else
        {
            ShowImInterstitial(_no);
        }
    }

    /// <summary>
    /// フルスクリーン広告
    /// </summary>
    /// <param name="_no">広告番号(未使用)</param>
    public void ShowFullScreen(int _no)
    {
        if (!IsAdActive())
            return;

        if (!isShowTextPopUp)
        {
            ShowiMobileTextPopUp();
        }
        else
        {
            ShowAdMobInterstitial();
        }
    }
    #endregion

    #region I-mobile
    /// <summary>
    /// 通常インタースティシャル広告
    /// </summary>
    public void ShowImInterstitial(int _no = 0)
    {
        if (!IsAdActive())
            return;

        switch (_no)
        {
            case 0:
                IMobileSdkAdsUnityPlugin.show(IM_INTERSTITIAL_ID_0);
                break;
            case 1:
                IMobileSdkAdsUnityPlugin.show(IM_INTERSTITIAL_ID_1);
                break;

            default:
                IMobileSdkAdsUnityPlugin.show(IM_INTERSTITIAL_ID_0);
                break;
        }
    }
    /// <summary>
    /// フルスクリーン広告
    /// </summary>
    public void ShowImFullScreen(int _no = 0)
    {
        if (!IsAdActive())
            return;

        switch (_no)
        {
            case 0:
                IMobileSdkAdsUnityPlugin.show(IM_FULLSCREEN_ID_0);
                break;
            case 1:
                IMobileSdkAdsUnityPlugin.show(IM_FULLSCREEN_ID_1);
                break;

            default:
                IMobileSdkAdsUnityPlugin.show(IM_FULLSCREEN_ID_0);
                break;
        }
    }
    /// <summary>
    /// バナー広告
    /// </summary>
    /// <param name="_pos">広告表示位置</param>
    public void ShowImBanner(BANNER_POS _pos, bool _show = true)
    {
        if (!IsAdActive())
            return;

        if (!imShowBanner)
        {
            // アドロード後、非表示に設定されていなければ表示
            if (_show)
            {
                imShowBanner = true;
                StartCoroutine(_ShowImBanner(_pos, _show));
            }
        }
        else
        {
            if (_pos == BANNER_POS.TOP)
            {
                if (!isBannerTopInit)
                {
                    if (_show)
                    {
                        // AdMobで広告が出れば、I-mobileのバナーは表示出来ない為、非表示では呼び出さない。
                        imBannerViewIdTop = IMobileSdkAdsUnityPlugin.show(IM_BANNER_TOP_ID, IMobileSdkAdsUnityPlugin.AdType.Inline, IM_VIEW_POS_H[IM_BANNER_POS_H_TOP], IMobileSdkAdsUnityPlugin.AdValignPosition.Top, IsVerticallyLongAspectRatio(5, 8));
                        isBannerTopInit = true;
                    }
                }
                else
                {
                    //表示・非表示の切り替え
                    IMobileSdkAdsUnityPlugin.setVisibility(imBannerViewIdTop, _show);
                }
            }

            if (_pos == BANNER_POS.BOTTOM)
            {
                if (!isBannerBottomInit)
                {
                    if (_show)
                    {
                        imBannerViewIdBottom = IMobileSdkAdsUnityPlugin.show(IM_BANNER_BOTTOM_ID, IMobileSdkAdsUnityPlugin.AdType.Inline, IM_VIEW_POS_H[IM_BANNER_POS_H_BOTTOM], IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom, IsVerticallyLongAspectRatio(5, 8));
                        isBannerBottomInit = true;
                    }
                }
                else
                {
                    //表示・非表示の切り替え
                    IMobileSdkAdsUnityPlugin.setVisibility(imBannerViewIdBottom, _show);
                }
            }
        }
    }

    public IEnumerator _ShowImBanner(BANNER_POS _pos, bool _show = true)
    {
        yield return new WaitForSeconds(1f);
        ShowImBanner(_pos, _show);
    }

    /// <summary>
    /// テキストポップアップ
    /// </summary>
    public void ShowiMobileTextPopUp()
    {
        if (!IsAdActive())
            return;

        IMobileSdkAdsUnityPlugin.show(IM_TEXTPOPUP_ID);
        isShowTextPopUp = true;
    }

    /// <summary>
    /// ネイティブ広告
    /// </summary>
    public void ShowNativeAd(int _no, bool _show = true)
    {
        switch (_no)
        {
            case 0:
                if (imNativeAdParam_0.isAdInit)
                {
                    imNativeAdParam_0.adObj.Show(_show);
                }
                else
                {
                    if (_show)
                    {
                        imNativeHouseAdNo = Random.Range(0, imNativeHouseAd.Length);
                        if (imNativeAdParam_0.adObj.adTex != null)
                            imNativeAdParam_0.adObj.adTex.texture = imNativeHouseAd[imNativeHouseAdNo];
                        imNativeAdParam_0.adObj.SetHouseAdClickListener(IM_NATIVE_HOUSE_AD_URL[imNativeHouseAdNo]);
                        if (imNativeAdParam_0.adObj.adTitle != null)
                            imNativeAdParam_0.adObj.adTitle.text = IM_NATIVE_HOUSE_AD_TITLE[imNativeHouseAdNo, (IsEnglishLanguage()) ? 0 : 1];
                        if (imNativeAdParam_0.adObj.adDescription != null)
                            imNativeAdParam_0.adObj.adDescription.text = IM_NATIVE_HOUSE_AD_DESC[imNativeHouseAdNo, (IsEnglishLanguage()) ? 0 : 1];
                    }

                    imNativeAdParam_0.adObj.Show(_show);
                }

                if (IsLoadedAdMobRectangle(AdPosition.Top))
                {
                    if (_show)
                        ShowAdMobRectangle(AdPosition.Top);
                    else
                        HideAdMobRectangle(AdPosition.Top);
                }
                break;

            case 1:
                if (IsLoadedAdMobRectangle(AdPosition.Top))
                {
                    if (_show)
                        ShowAdMobRectangle(AdPosition.Top);
                    else
                        HideAdMobRectangle(AdPosition.Top);
                    imNativeAdParam_1.adObj.Show(false);
                }
                else
                {
                    if (imNativeAdParam_1.isAdInit)
                    {
                        imNativeAdParam_1.adObj.Show(_show);
                    }
                    else
                    {
                        if (_show)
                        {
                            imNativeHouseAdNo = Random.Range(0, imNativeHouseAd.Length);
                            if (imNativeAdParam_1.adObj.adTex != null)
                                imNativeAdParam_1.adObj.adTex.texture = imNativeHouseAd[imNativeHouseAdNo];
                            imNativeAdParam_1.adObj.SetHouseAdClickListener(IM_NATIVE_HOUSE_AD_URL[imNativeHouseAdNo]);
                            if (imNativeAdParam_1.adObj.adTitle != null)
                                imNativeAdParam_1.adObj.adTitle.text = IM_NATIVE_HOUSE_AD_TITLE[imNativeHouseAdNo, (IsEnglishLanguage()) ? 0 : 1];
                            if (imNativeAdParam_1.adObj.adDescription != null)
                                imNativeAdParam_1.adObj.adDescription.text = IM_NATIVE_HOUSE_AD_DESC[imNativeHouseAdNo, (IsEnglishLanguage()) ? 0 : 1];
                        }

                        imNativeAdParam_1.adObj.Show(_show);
                    }
                }
                break;

            case 2:
                if (IsLoadedAdMobRectangle(AdPosition.Bottom))
                {
                    if (_show)
                        ShowAdMobRectangle(AdPosition.Bottom);
                    else
                        HideAdMobRectangle(AdPosition.Bottom);
                }
                break;
        }
    }

    /// <summary>
    /// ネイティブ広告リクエスト
    /// </summary>
    public void RequestNativeAd(int _no)
    {
        if (!IsAdActive())
            return;

        switch (_no)
        {
            case 0:
                if (!imNativeAdParam_0.isAdRequest)
                {
                    imNativeAdParam_0.imAdCallBack = delegate (IMobileNativeAdObject[] adArray)
                        {
                            imNativeAdParam_0.adData = adArray[0];
                            if (adArray[0] != null)
                            {
                                if (imNativeAdParam_0.adObj.adTitle != null)
                                    imNativeAdParam_0.adObj.adTitle.text = (imNativeAdParam_0.adData.AdTitle.Length > 18) ? imNativeAdParam_0.adData.AdTitle.Remove(15, imNativeAdParam_0.adData.AdTitle.Length - 15) + " …" : imNativeAdParam_0.adData.AdTitle;
                                if (imNativeAdParam_0.adObj.adDescription != null)
                                    imNativeAdParam_0.adObj.adDescription.text = imNativeAdParam_0.adData.AdDescription;
                                if (imNativeAdParam_0.adObj.adTex != null)
                                    imNativeAdParam_0.adObj.adTex.texture = imNativeAdParam_0.adData.AdImage;

                                imNativeAdParam_0.adData.setClickListener(imNativeAdParam_0.adObj.adButton.gameObject);
                                imNativeAdParam_0.adData.setClickListener(imNativeAdParam_0.adObj.adTex.gameObject);
                                imNativeAdParam_0.isAdInit = true;
                            }
                        };
                    IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_0, imNativeAdParam_0.imAdCallBack, false);
                    imNativeAdParam_0.isAdRequest = true;
                }
                break;

            case 1:
                if (!imNativeAdParam_1.isAdRequest)
                {
                    imNativeAdParam_1.imAdCallBack = delegate (IMobileNativeAdObject[] adArray)
                    {
                        imNativeAdParam_1.adData = adArray[0];
                        if (adArray[0] != null)
                        {
                            if (imNativeAdParam_1.adObj.adTitle != null)
                                imNativeAdParam_1.adObj.adTitle.text = (imNativeAdParam_1.adData.AdTitle.Length > 18) ? imNativeAdParam_1.adData.AdTitle.Remove(15, imNativeAdParam_1.adData.AdTitle.Length - 15) + " …" : imNativeAdParam_1.adData.AdTitle;
                            if (imNativeAdParam_1.adObj.adDescription != null)
                                imNativeAdParam_1.adObj.adDescription.text = imNativeAdParam_1.adData.AdDescription;
                            if (imNativeAdParam_1.adObj.adTex != null)
                                imNativeAdParam_1.adObj.adTex.texture = imNativeAdParam_1.adData.AdImage;

                            imNativeAdParam_1.adData.setClickListener(imNativeAdParam_1.adObj.adTex.gameObject);
                            imNativeAdParam_1.isAdInit = true;
                        }
                    };
                    IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_1, imNativeAdParam_1.imAdCallBack, false);
                    imNativeAdParam_1.isAdRequest = true;
                }
                break;

            case 2:
                if (!imNativeAdParam_2.isAdRequest)
                {
                    imNativeAdParam_2.imAdCallBack = delegate (IMobileNativeAdObject[] adArray)
                        {
                            imNativeAdParam_2.adData = adArray[0];
                            if (adArray[0] != null)
                            {
                                if (imNativeAdParam_2.adObj.adTitle != null)
                                    imNativeAdParam_2.adObj.adTitle.text = (imNativeAdParam_2.adData.AdTitle.Length > 10) ? imNativeAdParam_2.adData.AdTitle.Remove(7, imNativeAdParam_2.adData.AdTitle.Length - 7) + " ・・・" : imNativeAdParam_2.adData.AdTitle;
                                if (imNativeAdParam_2.adObj.adDescription != null)
                                    imNativeAdParam_2.adObj.adDescription.text = imNativeAdParam_2.adData.AdDescription;
                                if (imNativeAdParam_2.adObj.adTex != null)
                                    imNativeAdParam_2.adObj.adTex.texture = imNativeAdParam_2.adData.AdImage;

                                imNativeAdParam_2.adData.setClickListener(imNativeAdParam_2.adObj.adTex.gameObject);
                                imNativeAdParam_2.isAdInit = true;
                            }
                        };
                    IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_2, imNativeAdParam_2.imAdCallBack, false);
                    imNativeAdParam_2.isAdRequest = true;
                }
                break;
        }
    }

    public bool IsShowNativeAd(int _no)
    {
        switch (_no)
        {
            case 0:
                return imNativeAdParam_0.adObj.gameObject.activeSelf;
            case 1:
                return imNativeAdParam_1.adObj.gameObject.activeSelf;
            case 2:
                return imNativeAdParam_2.adObj.gameObject.activeSelf;
        }
        return false;
    }

    public bool IsLoadNativeAd(int _no)
    {
        switch (_no)
        {
            case 0:
                return imNativeAdParam_0.isAdInit;
            case 1:
                return imNativeAdParam_1.isAdInit;
            case 2:
                return imNativeAdParam_2.isAdInit;
        }
        return false;
    }

    public void NativeLoadStart(System.Action _callBack)
    {
        imNativeAdParam_0.adObj.LoadStart(_callBack);
    }

    public void NativeLoadStart2(System.Action _callBack)
    {
        imNativeAdParam_1.adObj.LoadStart(_callBack);
    }

    public void NativeLoadStart3(System.Action _callBack)
    {
        imNativeAdParam_2.adObj.LoadStart(_callBack);
    }

    private void imobileSdkAdsSpotDidReady(string value)
    {
    }

    private void imobileSdkAdsSpotDidFail(string value)
    {
        if (!imNativeAdParam_0.isAdInit && value.IndexOf(IM_NATIVE_ID_0) >= 0)
            IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_0, imNativeAdParam_0.imAdCallBack, false);
        else if (!imNativeAdParam_1.isAdInit && value.IndexOf(IM_NATIVE_ID_1) >= 0)
            IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_1, imNativeAdParam_1.imAdCallBack, false);
        else if (!imNativeAdParam_2.isAdInit && value.IndexOf(IM_NATIVE_ID_2) >= 0)
            IMobileSdkAdsUnityPlugin.getNativeAdData(IM_NATIVE_ID_2, imNativeAdParam_2.imAdCallBack, false);
    }

    private void imobileSdkAdsSpotDidShow(string value)
    {
    }

    private void imobileSdkAdsSpotDidClick(string value)
    {
    }

    private void imobileSdkAdsSpotDidClose(string value)
    {
    }
    #endregion

    #region MAIO
    /// <summary>
    /// 経過時間が過ぎたか判定(ビデオ再生可能)
    /// </summary>
    /// <returns></returns>
    private bool IsCanPlayElapsedTime()
    {
        if (!IsAdActive())
            return false;

        if (PlayerPrefs.GetInt(VIDEO_AD_FLG) == 1)
        {
            System.DateTime pastDT = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(VIDEO_AD_SAVE_TIME)));
            //日付の差分の取り出し
            if ((System.DateTime.Now - pastDT).TotalSeconds >= VIDEO_TIME_SPAN)
            {
                PlayerPrefs.SetInt(VIDEO_AD_FLG, 0);
                PlayerPrefs.Save();
                return true;
            }
            else
            {
                return false;
            }

        }

        return true;
    }

    /// <summary>
    /// 動画広告視聴出来るか判定
    /// </summary>
    public bool IsCanPlayVideoAds(bool _limitless = false)
    {
        if (!IsAdActive())
            return false;

        return ((IsCanPlayElapsedTime() || _limitless) && (IsCanPlayMaioVideoAd() || IsCanPlayAppLovinVideoAd() || IsCanPlayTapjoyVideoAd() || IsCanPlayUnityAdsVideoAd()));
    }

    /// <summary>
    /// 動画広告視聴
    /// </summary>
    public void PlayVideoAds(CompleteVideoAdCallBack _callBack, bool _limitless = false)
    {
        if (!IsAdActive())
            return;

        completeVideoAdCallBack = _callBack;

        if (IsCanPlayElapsedTime() || _limitless)
        {
            if (IsCanPlayMaioVideoAd())
            {
                PlayMaioVideoAd();
                SingletonCustom<AudioManager>.Instance.BgmVolumeChange(0f);
            }
            else if (IsCanPlayAppLovinVideoAd())
            {
                PlayAppLovinVideoAd();
                SingletonCustom<AudioManager>.Instance.BgmVolumeChange(0f);
            }
            else if (IsCanPlayTapjoyVideoAd())
            {
                PlayTapjoyVideoAd();
                SingletonCustom<AudioManager>.Instance.BgmVolumeChange(0f);
            }
            else if (IsCanPlayUnityAdsVideoAd())
            {
                PlayUnityAdsVideoAd();
                SingletonCustom<AudioManager>.Instance.BgmVolumeChange(0f);
            }
            else
            {
                Debug.Log("視聴できる動画がない");
            }
        }
    }

    /// <summary>
    /// 動画視聴終了処理
    /// </summary>
    private void CompleteVideoAd(bool _success)
    {
        Debug.Log("動画視聴 : " + _success);
        
        if (_success)
        {
            // 現在の日付で保存
            PlayerPrefs.SetInt(VIDEO_AD_FLG, 1);
            //日付はlong型で保存
            System.DateTime saveTime = System.DateTime.Now;
            PlayerPrefs.SetString(VIDEO_AD_SAVE_TIME, saveTime.ToBinary().ToString());
            PlayerPrefs.Save();
        }

        if (completeVideoAdCallBack != null)
        {
            completeVideoAdCallBack(_success);
            completeVideoAdCallBack = null;
        }

        SingletonCustom<AudioManager>.Instance.BgmVolumeChange(GameDataParams.BGM_VOLUME);
    }

    public void SetCompleteVideoAdCallBack(CompleteVideoAdCallBack _callBack)
    {
        completeVideoAdCallBack = _callBack;
    }
    #endregion

    #region Maio
    /// <summary>
    /// 動画広告視聴出来るか判定(Maio)
    /// </summary>
    public bool IsCanPlayMaioVideoAd()
    {
        if (!IsAdActive())
            return false;

        return Maio.CanShow();
    }

    /// <summary>
    /// 動画広告視聴(Maio)
    /// </summary>
    public void PlayMaioVideoAd()
    {
        if (!IsAdActive())
            return;

        if (IsCanPlayMaioVideoAd())
        {
            Maio.Show();
        }
    }

    #region アドネットワーク Maio
    public void OnMaioInitialized()
    {
        Debug.LogFormat("Maio : OnInitialized");
    }

    /// <summary>
    /// 広告再生可否が変更されたときのイベントハンドラ
    /// 直近でShow()またはCanShow()を呼び出している場合、イベントは発行されない
    /// </summary>
    /// <param name="zoneId">広告再生可否が変更されたゾーンのゾーンID</param>
    /// <param name="newValue">広告再生可否の新しい状態</param>
    public void OnMaioChangedCanShow(string _zoneId, bool _newValue)
    {
        Debug.LogFormat(string.Format("Maio : OnChangedCanShow('{0}', {1})", _zoneId, _newValue));
    }

    /// <summary>
    /// 広告再生が開始したときのイベントハンドラ
    /// </summary>
    /// <param name="zoneId">広告再生が開始したゾーンのゾーンID</param>
    public void OnMaioStartAd(string _zoneId)
    {
        Debug.LogFormat(string.Format("Maio : OnStartAd('{0}')", _zoneId));

        isSkip = false;
    }

    /// <summary>
    /// 広告再生が正常終了したときのイベントハンドラ
    /// 正常終了の条件は、インセンティブの場合は広告動画を最後まで再生すること
    /// </summary>
    /// <param name="zoneId">広告再生が終了したゾーンのゾーンID</param>
    /// <param name="playtime">動画の再生秒数。0の場合は、動画を再生していない。</param>
    /// <param name="skipped">広告途中でスキップしたか</param>
    /// <param name="rewardParam">インセンティブパラメータ</param>
    public void OnMaioFinishedAd(string _zoneId, int _playtime, bool _skipped, string _rewardParam)
    {
        Debug.LogFormat(string.Format("Maio : OnFinishedAd('{0}', {1}, {2}, '{3}')",
            _zoneId,
            _playtime,
            _skipped,
            _rewardParam));

        isSkip = _skipped;
    }

    /// <summary>
    /// 広告がクリックされたときのイベントハンドラ
    /// </summary>
    /// <param name="zoneId">広告がクリックされたゾーンのゾーンID</param>
    public void OnMaioClickedAd(string _zoneId)
    {
        Debug.LogFormat(string.Format("Maio : OnClickedAd('{0}')", _zoneId));
    }

    /// <summary>
    /// 広告を閉じたときのイベントハンドラ。
    /// 広告が再生できない場合には、OnFailedが発行され、OnClosedAdは発行されない。
    /// </summary>
    /// <param name="zoneId">広告を閉じたゾーンのゾーンID</param>
    public void OnMaioClosedAd(string _zoneId)
    {
        Debug.LogFormat(string.Format("Maio : OnClosedAd('{0}')", _zoneId));

        CompleteVideoAd(!isSkip);
    }

    /// <summary>
    /// 指定したゾーンで広告再生に失敗したときのイベントハンドラ
    /// </summary>
    /// <param name="zoneId">広告再生に失敗したゾーンのゾーンID</param>
    /// <param name="reason">失敗の種類</param>
    public void OnMaioFailedAd(string _zoneId, Maio.FailReason _reason)
    {
        Debug.LogFormat(string.Format("Maio : OnFailed('{0}', {1}", _zoneId, _reason));

        CompleteVideoAd(false);
    }
    #endregion
    #endregion

    #region Tapjoy
    /// <summary>
    /// 動画広告視聴出来るか判定(Tapjoy)
    /// </summary>
    public bool IsCanPlayTapjoyVideoAd()
    {
        if (!IsAdActive())
            return false;

        return false;
    }

    /// <summary>
    /// 動画広告視聴(Tapjoy)
    /// </summary>
    public void PlayTapjoyVideoAd()
    {
    }

    /// <summary>
    /// Tapjoyオファウォール表示
    /// </summary>
    public void ShowTapjoyOfferWall()
    {
        if (tapjoyOfferWall.IsContentReady())
        {
            Debug.Log("offerwall_redy");
            tapjoyOfferWall.ShowContent();
        }
        else
        {
            Debug.Log("offerwall_not_redy");
        }
    }

    private bool taojoyRewardPointRequestWait = false;
    public void GetRewardPoint(TapjoyCallMethod _method)
    {
        //未接続なら戻る
        if (!tapjoyConnected)
            return;
        //リクエストが待機中ならチェックしない
        if (!taojoyRewardPointRequestWait)
        {
            tapjoyCallMethod = _method;
            Tapjoy.GetCurrencyBalance();
        }
    }

    #region アドネットワーク Tapjoy
    public void HandleConnectSuccess()
    {
        Debug.Log("C#: Handle Connect Success");

        tapjoyConnected = true;

        if (tapjoyOfferWall == null)
        {
            tapjoyOfferWall = TJPlacement.CreatePlacement(TAPJOY_OFFERWALL_PLACEMENT_NAME);

            if (tapjoyOfferWall != null)
            {
                tapjoyOfferWall.RequestContent();
            }
        }
    }

    public void HandleConnectFailure()
    {
        Debug.Log("C#: Handle Connect Failure");

        Tapjoy.Connect();
    }

    public void HandleViewWillOpen(int viewType)
    {
        Debug.Log("C#: HandleViewWillOpen, viewType: " + viewType);
    }

    public void HandleViewDidOpen(int viewType)
    {
        Debug.Log("C#: HandleViewDidOpen, viewType: " + viewType);
    }

    public void HandleViewWillClose(int viewType)
    {
    }

    public void HandleViewDidClose(int viewType)
    {
        Debug.Log("C#: HandleViewDidClose, viewType: " + viewType);
    }

    public void HandlePlacementRequestSuccess(TJPlacement placement)
    {
    }

    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
        if (placement.IsContentAvailable() && placement.GetName() == TAPJOY_OFFERWALL_PLACEMENT_NAME)
        {
            tapjoyOfferWall.RequestContent();
        }
    }

    public void HandlePlacementContentReady(TJPlacement placement)
    {
    }

    public void HandlePlacementContentShow(TJPlacement placement)
    {
        Debug.Log("C#: HandlePlacementContentShow");
    }

    public void HandlePlacementContentDismiss(TJPlacement placement)
    {
        if (placement.GetName() == TAPJOY_OFFERWALL_PLACEMENT_NAME)
        {
            tapjoyOfferWall.RequestContent(); // cache another view
        }
    }

    private void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
    {
        Debug.Log("C#: HandleOnPurchaseRequest");
        request.Completed();
    }

    private void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
    {
        Debug.Log("C#: HandleOnRewardRequest");
        request.Completed();
    }


    public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {
        Debug.Log("C#: HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);

        //未接続ならば戻る
        if (!tapjoyConnected)
            return;

        //残高が0で動画が見れていなければ戻る
        if (!(balance > 0 && tapjoyCallMethod != null))
        {
            //残高が0以下だったら戻る
            //サーバからポイント情報もって来れず
            return;
        }
        taojoyRewardPointRequestWait = true;
        //オファーウオールでは初回起動ボーナスは貰えない
        if (PlayerPrefs.GetInt("PREF_TAPJOY_POINT_IGNORE", 0) == 1)
        {
            tapjoyCallMethod(balance);
            Debug.Log("balance = " + balance + ", HavePoint = " + GameSaveData.GetHavePoint());
            SingletonCustom<PointGetProduction>.Instance.Play(balance);
        }
        else
        {
            //初回起動ボーナス表示実装前にここを通っていいと次から通す為にIntに合わせておく。
            PlayerPrefs.SetInt("PREF_TAPJOY_POINT_IGNORE", 1);
        }


        tapjoyCallMethod = null;

        //動画見てポイント貰えるシーンでも、起動したらポイント貰えるシーンでもポイントを０にしておく。
        Tapjoy.SpendCurrency(balance);
    }

    public void HandleGetCurrencyBalanceResponseFailure(string error)
    {
        Debug.Log("C#: HandleGetCurrencyBalanceResponseFailure: " + error);
    }

    public void HandleSpendCurrencyResponse(string currencyName, int balance)
    {
        Debug.Log("C#: HandleSpendCurrencyResponse: currencyName: " + currencyName + ", balance: " + balance);
        taojoyRewardPointRequestWait = false;
    }

    public void HandleSpendCurrencyResponseFailure(string error)
    {
        Debug.Log("C#: HandleSpendCurrencyResponseFailure: " + error);
    }

    public void HandleAwardCurrencyResponse(string currencyName, int balance)
    {
    }

    public void HandleAwardCurrencyResponseFailure(string error)
    {
    }

    public void HandleEarnedCurrency(string currencyName, int amount)
    {
    }

    public void HandleVideoStart()
    {
        Debug.Log("C#: HandleVideoStarted");
    }

    public void HandleVideoError(string status)
    {
        Debug.Log("C#: HandleVideoError, status: " + status);
    }

    public void HandleVideoComplete()
    {
    }
    #endregion
    #endregion

    #region UnityAds
    /// <summary>
    /// 動画広告視聴出来るか判定(UnityAds)
    /// </summary>
    public bool IsCanPlayUnityAdsVideoAd()
    {
        if (!IsAdActive())
            return false;

        return Advertisement.IsReady("rewardedVideo");
    }

    /// <summary>
    /// 動画広告視聴(UnityAds)
    /// </summary>
    public void PlayUnityAdsVideoAd()
    {
        if (!IsAdActive())
            return;

        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                CompleteVideoAd(true);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                CompleteVideoAd(false);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                CompleteVideoAd(false);
                break;
        }
    }
    #endregion

    #region AppLovin
    /// <summary>
    /// 動画広告視聴出来るか判定(AppLovin)
    /// </summary>
    public bool IsCanPlayAppLovinVideoAd()
    {
        if (!IsAdActive())
            return false;

        if (AppLovin.IsIncentInterstitialReady() || AppLovin.IsPreloadedInterstitialVideo())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 動画広告視聴(AppLovin)
    /// </summary>
    public void PlayAppLovinVideoAd()
    {
        if (!IsAdActive())
            return;

        if (AppLovin.IsIncentInterstitialReady() || AppLovin.IsPreloadedInterstitialVideo())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    private void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            Debug.Log("AppLovin REWARDAPPROVEDINFO");
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            Debug.Log("AppLovin LOADEDREWARDED");
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            Debug.Log("AppLovin LOADREWARDEDFAILED");
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            Debug.Log("AppLovin HIDDENREWARDED");
            AppLovin.LoadRewardedInterstitial();
            CompleteVideoAd(true);
        }
    }
    #endregion

    #region AppQuitDialog
    /// <summary>
    /// アプリ終了ダイアログ表示
    /// </summary>
    public bool ShowAppQuitDialog()
    {
        appQuitDialog.Show(true);
        return true;
    }
    #endregion

    #region AdMob
    /// <summary>
    /// 広告リクエスト
    /// </summary>
    private void AdMobRequestBanner()
    {
        // 640×100 ピクセル
        if (adMobBannerView == null)
        {
            string id;
#if UNITY_ANDROID
            id = DFP_UNIT_BANNER_ID_ANDROID;
#else
            id = DFP_UNIT_BANNER_ID_IOS;
#endif
            adMobBannerView = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
        }
        adMobBannerView.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// 広告画像を表示する
    /// </summary>
    public void ShowAdMobBanner()
    {
        if (adMobBannerView != null)
            adMobBannerView.Show();
    }

    /// <summary>
    /// 広告画像を表示しない
    /// </summary>
    public void HideAdMobBanner()
    {
        if (adMobBannerView != null)
            adMobBannerView.Hide();
    }

    /// <summary>
    /// 広告リクエスト
    /// </summary>
    private void AdMobRequestInterstitial()
    {
        string id;
#if UNITY_ANDROID
        id = DFP_UNIT_INST_ID_ANDROID;
#else
        id = DFP_UNIT_INST_ID_IOS;
#endif
        adMobInterstitialAd = new InterstitialAd(id);

        adMobInterstitialAd.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// 広告画像を表示する
    /// </summary>
    public void ShowAdMobInterstitial()
    {
        if (adMobInterstitialAd != null)
        {
            if (!adMobInterstitialAd.IsLoaded())
            {
                string id;
#if UNITY_ANDROID
                id = DFP_UNIT_INST_ID_ANDROID;
#else
                id = DFP_UNIT_INST_ID_IOS;
#endif
                adMobInterstitialAd = new InterstitialAd(id);

                adMobInterstitialAd.LoadAd(new AdRequest.Builder().Build());
            }
        }

        int limitCount = 5;

        string defineSkipAd = "DEFINE_SKIP_AD";

        int skipCount = PlayerPrefs.GetInt(defineSkipAd, 0);
        if (skipCount >= limitCount)
        {
            if (adMobInterstitialAd != null)
            {
                if (adMobInterstitialAd.IsLoaded())
                {
                    adMobInterstitialAd.Show();
                    skipCount = 0;
                    PlayerPrefs.SetInt(defineSkipAd, skipCount);
                }
            }
        }
        else
        {
            skipCount++;
            PlayerPrefs.SetInt(defineSkipAd, skipCount);
        }
    }
    #endregion

    #region AdMob Reactangle
    /// <summary>
    /// 広告リクエスト
    /// </summary>
    /// <param name="_pos">広告の表示位置</param>
    private void AdMobRequestRectangle(AdPosition _pos)
    {
        switch (_pos)
        {
            case AdPosition.Top:
                if (adMobRectangleViewTop == null)
                {
                    string adId;
#if UNITY_ANDROID
                    adId = DFP_UNIT_REC_TOP_ID_ANDROID;
#else
                    adId = DFP_UNIT_REC_TOP_ID_IOS;
#endif
                    adMobRectangleViewTop = new BannerView(adId, AdSize.MediumRectangle, AdPosition.Top);

                    isLoadedAdMobRectangleViewTop = false;
                    isShowAdMobRectangleViewTop = false;

                    //広告が見つかったら通知
                    adMobRectangleViewTop.OnAdLoaded += (object sender, System.EventArgs args) =>
                    {
                        if (!isShowAdMobRectangleViewTop)
                        {
                            adMobRectangleViewTop.Hide();
                        }
                        isLoadedAdMobRectangleViewTop = true;
                        Debug.Log("isLoadedAdMobRectangleViewTop = " + isLoadedAdMobRectangleViewTop);
                    };

                    //広告が見つからなかったら通知
                    adMobRectangleViewTop.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
                    {
                        Debug.Log("adMobRectangleViewTop.OnAdFailedToLoad");
                    };
                }

                adMobRectangleViewTop.LoadAd(new AdRequest.Builder().Build());
                break;

            case AdPosition.Bottom:
                if (adMobRectangleViewBottom == null)
                {
                    string adId;
#if UNITY_ANDROID
                    adId = DFP_UNIT_REC_BOTTOM_ID_ANDROID;
#else
                    adId = DFP_UNIT_REC_BOTTOM_ID_IOS;
#endif
                    adMobRectangleViewBottom = new BannerView(adId, AdSize.MediumRectangle, AdPosition.Bottom);

                    isLoadedAdMobRectangleViewBottom = false;
                    isShowAdMobRectangleViewBottom = false;

                    //広告が見つかったら通知
                    adMobRectangleViewBottom.OnAdLoaded += (object sender, System.EventArgs args) =>
                    {
                        if (!isShowAdMobRectangleViewBottom)
                        {
                            adMobRectangleViewBottom.Hide();
                        }
                        isLoadedAdMobRectangleViewBottom = true;
                        Debug.Log("isLoadedAdMobRectangleViewBottom = " + isLoadedAdMobRectangleViewBottom);
                    };

                    //広告が見つからなかったら通知
                    adMobRectangleViewBottom.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
                    {
                        Debug.Log("adMobRectangleViewBottom.OnAdFailedToLoad");
                    };
                }

                adMobRectangleViewBottom.LoadAd(new AdRequest.Builder().Build());
                break;
        }
    }

    /// <summary>
    /// レクタングル広告を表示する
    /// </summary>
    public void ShowAdMobRectangle(AdPosition _pos)
    {
        if (!IsAdActive())
            return;

        //ロードされていなければ戻る。
        if (!IsLoadedAdMobRectangle(_pos))
            return;

        //既に表示していたら戻る
        if (IsShowAdMobRectangle(_pos))
            return;

        switch (_pos)
        {
            case AdPosition.Top:
                if (adMobRectangleViewTop != null)
                {
                    isShowAdMobRectangleViewTop = true;
                    adMobRectangleViewTop.Show();
                    Instance.ShowBanner(BANNER_POS.BOTTOM, false);
                }
                break;

            case AdPosition.Bottom:
                if (adMobRectangleViewBottom != null)
                {
                    isShowAdMobRectangleViewBottom = true;
                    adMobRectangleViewBottom.Show();
                    Instance.ShowBanner(BANNER_POS.BOTTOM, false);
                }
                break;
        }
        AdMobRequestBanner();
    }

    /// <summary>
    /// レクタングル広告を非表示にする
    /// </summary>
    public void HideAdMobRectangle(AdPosition _pos)
    {
        if (!IsAdActive())
            return;

        //ロードされていなければ戻る。
        if (!IsLoadedAdMobRectangle(_pos))
            return;

        //既に非表示にしていたら戻る
        if (!IsShowAdMobRectangle(_pos))
            return;

        switch (_pos)
        {
            case AdPosition.Top:
                if (adMobRectangleViewTop != null)
                {
                    isShowAdMobRectangleViewTop = false;
                    adMobRectangleViewTop.Hide();
                    Instance.ShowBanner(BANNER_POS.BOTTOM, true);
                }
                break;

            case AdPosition.Bottom:
                if (adMobRectangleViewBottom != null)
                {
                    isShowAdMobRectangleViewBottom = false;
                    adMobRectangleViewBottom.Hide();
                    Instance.ShowBanner(BANNER_POS.BOTTOM, true);
                }
                break;
        }
        AdMobRequestRectangle(AdPosition.Top);
        AdMobRequestRectangle(AdPosition.Bottom);
    }

    /// <summary>
    /// レクタングル広告ロード済み判定
    /// </summary>
    /// <param name="_pos"></param>
    public bool IsLoadedAdMobRectangle(AdPosition _pos)
    {
        switch (_pos)
        {
            case AdPosition.Top:
                return isLoadedAdMobRectangleViewTop;
            case AdPosition.Bottom:
                return isLoadedAdMobRectangleViewBottom;
        }

        return false;
    }

    /// <summary>
    /// レクタングル広告表示済み判定
    /// </summary>
    /// <param name="_pos"></param>
    public bool IsShowAdMobRectangle(AdPosition _pos)
    {
        switch (_pos)
        {
            case AdPosition.Top:
                return isShowAdMobRectangleViewTop;
            case AdPosition.Bottom:
                return isShowAdMobRectangleViewBottom;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// 引数の値がレクタングル画像の比率が縦長かどうかを判定
    /// 画面の横80%を基準にして比率を設定
    /// </summary>
    /// <param name="width">横比率</param>
    /// <param name="height">縦比率</param>
    private bool IsVerticallyLongAspectRatio(float width = 4f, float height = 3f)
    {
        // x方向の解像度
        float x;
        // y方向の解像度
        float y;
        x = getDensitySize(Screen.width);
        y = getDensitySize(Screen.height);

        // レクタングルの横縦比
        float rectangleValue = width / height;
        // 画面の横縦比
        float displayValue = x * 1f / y;

        // 画面の縦比率が小さければ、レクタングル画像の比率が縦長
        float TestValue = displayValue / rectangleValue;
        if (TestValue <= 1)
        {
            return true;
        }
        return false;
    }

    // 160dpi or 240dpi or 320dpi
    private static int getDensitySize(int size)
    {
        AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject objWindowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager");
        AndroidJavaObject disp = objWindowManager.Call<AndroidJavaObject>("getDefaultDisplay");
        disp.Call("getMetrics", metrics);

        float density = metrics.Get<float>("density");

        return (int)(size / density + 0.5f);
    }

    /// <summary>
    /// 広告が使える状態かどうか
    /// </summary>
    public bool IsAdActive()
    {
        return isAdInit && IsCanNetwork;
    }

    /// <summary>
    /// 端末の言語が英語かどうか
    /// </summary>
    public bool IsEnglishLanguage()
    {
        return false;
    }

    /// <summary>
    /// iPhoneXかどうか
    /// </summary>
    private bool IsiPhoneX()
    {
        return false;
    }
}
