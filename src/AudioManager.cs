/*
 * Plays background music, two sets of voice clips and sound effects, each addressed by an enum
 * value that is also the index into a clip array and into a lazily created AudioSource array.
 * Awake reads the three on/off flags from PlayerPrefs and loads every clip named in the serialized
 * lists synchronously. It then starts a coroutine that retries any clip that came back null
 * asynchronously and finally raises IsLoadResource. Each public play call starts a coroutine that
 * waits, checks the matching flag, creates the source on first use and starts it. Fades run
 * through iTween, whose callbacks act on whichever source selectBgmNo, selectVoiceGirlNo or
 * selectVoiceBoyNo names when they fire, while Update drains a fixed pool of timed play or stop
 * requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake keeps this object across scene loads, and every AudioSource it creates is parented to its
/// transform, so the sources live as long as the manager.
/// </summary>
public class AudioManager : SingletonCustom<AudioManager> {

    /// <summary>
    /// False from Awake until the _Load coroutine has walked every clip array; callers can poll it
    /// before relying on clips being present.
    /// </summary>
    public bool IsLoadResource { get; set; }
	/// <summary>
	/// PlayerPrefs keys for the three on/off flags; each stores 1 for on or 0 for off, and a
	/// missing key reads as 1.
	/// </summary>
	public const string PREF_BGM_FLG 	= "PREF_BGM_FLG";
	public const string PREF_VOICE_FLG 	= "PREF_VOICE_FLG";
	public const string PREF_SE_FLG 	= "PREF_SE_FLG";
	
	/// <summary>
	/// Current on/off states as 0 or 1; play coroutines return without playing when the matching
	/// one is 0, but changing a flag never stops a source that is already playing.
	/// </summary>
	private int	mBgmFlg;
	private int mVoiceFlg;
	private int	mSeFlg;

	/// <summary>
	/// One AudioSource per enum value, null until that value is first played; each array's length
	/// is its enum's MAX_NUM.
	/// </summary>
	private AudioSource[] mBgmObjs;
	private AudioSource[] mVoiceGirlObjs;
    private AudioSource[] mVoiceBoyObjs;
    private AudioSource[] mSeObjs;

	/// <summary>
	/// Resource paths in enum order: entry n is the clip for the enum value whose integer is n,
	/// because the play coroutines index the clip arrays by casting the enum.
	/// </summary>
	[SerializeField] [Header("BGMファイル")] 					private List<string> arrayBgmName;
	/// <summary>
	/// Voice names are relative to the Girl/ and Boy/ folders under Resources; Awake and _Load add
	/// that prefix, so the list holds only the name inside the folder.
	/// </summary>
	[SerializeField] [Header("VOICEファイル(女)")] 				private List<string> arrayVoiceGirlName;
    [SerializeField] [Header("VOICEファイル(男)")] 				private List<string> arrayVoiceBoyName;
    [SerializeField] [Header("SEファイル")] 					    private List<string> arraySeName;

	/// <summary>
	/// Loaded clips, parallel to the name lists; an entry is set to null once its clip has been
	/// given to a newly created AudioSource, so each slot hands out its clip at most once.
	/// </summary>
	private AudioClip[] mBgmResources;
	private AudioClip[] mVoiceGirlResources;
    private AudioClip[] mVoiceBoyResources;
    private AudioClip[] mSeResources;

	/// <summary>
	/// Tells a queued request or VoiceVolumeChange which set of arrays to use; NONE marks a free
	/// slot in mTagPlayLists.
	/// </summary>
	public enum AUDIO_TYPE
	{
		SE,			// SE
		BGM,		// BGM
        VOICE_GIRL,	// VOICE(女)
        VOICE_BOY,	// VOICE(男)
		NONE,		// NONE
		MAX
	}
	
	// SEのインデックス
	public enum SE_INDEX
	{
		/// <summary>
		/// Each value's integer is its index into mSeObjs and mSeResources, so inserting or
		/// reordering values must be mirrored in arraySeName; MAX_NUM sizes mSeObjs and means every
		/// SE to SeStop.
		/// </summary>
		BUTTON_COMMON,              // 共通ボタンSE
		CANCEL,                     // キャンセル音
		CHEER,                      // 歓声
		DISCOURAGEMENT,				// 溜息

        SE_BALL_SHOT_NORMAL,		// ボールが投げられるまでのKZY
        SE_BALL_SHOT_LIGHT,         // ボールが投げられるまでのKZY
        SE_BALL_SHOT_HEAVY,         // ボールが投げられるまでのKZY
        SE_BALL_SHOT_WOOD,          // ボールが投げられるまでのKZY
        SE_BALL_SHOT_METAL,         // ボールが投げられるまでのKZY
        SE_BALL_BOUND,              // ボールが跳ねるKZY

        CHALLENGE_CLEAR,			// ステージクリアSE
		CHALLENGE_FAILED,			// ステージ失敗SE
		
		SE_MAIN_GAME_RESULT,        // ゲーム終了時のジングル
		SE_MAIN_BOSS_ALERT,         // ボス警告音
		
		SE_TRANSITION,				//トランジションの音

        SE_TURN_OVER,				//ターンオーバーの音

        ONLINE_WIN,					//オンライン勝利SE
		ONLINE_LOSE,				//オンライン敗北SE
        GACHA_CAPSULE,				//ガチャカプセルSE
		GACHA_RESULT,				//ガチャ結果の音
		LOCK_RELEASE,				//ステージロック解除の音
		
		SCORE_IN,                   // スコアの数字が増えていく所の音
		POINT_GET,                  // Cute! Cool! Funny! 獲得時の音

		ONLINE_VS,					//バトルの対戦相手かオンライン中のユーザーか判定する演出中の音
		ONLINE_EFFECT1,				//上記演出中に流れるKZY1
		ONLINE_EFFECT2,				//上記演出中に流れるKZY2
		ONLINE_TARGET1,				//上記演出中に攻撃が当たる標的（対人参謀インターネットテレビ等）が拡大する音
		ONLINE_TARGET2,				//上記演出中に攻撃が当たる標的の音その２
		ONLINE_ACCESSS,				//上記演出中にインターネットの回線に参謀が侵入する音
		DECISION,                   // 参謀決定
		SMASH,						//攻撃の際に必ず鳴らす効果音
		SHOT_BAD,					//野球でよくないインパクト音
		
		// 接触別インパクト音(ShotPoint用)---->
        SE_OBJ_CONTACT_PENCIL,		// 鉛筆
        SE_OBJ_CONTACT_ERASER,		// 消しゴム
        SE_OBJ_CONTACT_PLASTIC,		// プラ
        SE_OBJ_CONTACT_LIGHT,		// 軽い物
        SE_OBJ_CONTACT_NORMAL,      // 通常
        SE_OBJ_CONTACT_HEAVY,		// 重いもの
        SE_OBJ_CONTACT_GLASS,		// ガラス

        CHALLENGE_START,			// ステージスタート
		SWITCH,						// スイッチ
		SHUTTER,					// シャッター
		WATER,						// 水
		
		SE_PIANO_DO,				// ピアノ：ド
		SE_PIANO_RE,				// ピアノ：レ
		SE_PIANO_MI,				// ピアノ：ミ
		SE_PIANO_FA,				// ピアノ：ファ
		SE_PIANO_SO,				// ピアノ：ソ
		SE_PIANO_RA,				// ピアノ：ラ
		SE_PIANO_SHI,				// ピアノ：シ
		SE_PIANO_DO_UP,				// ピアノ：ド(1オクターブ高め)
		
		SE_EXPLOSION,				//ステージで爆発する音
		SE_PIN_SHOT,				//ボウリングのピンが倒れる音その１
		SE_PIN_MEDIUM_0,			//ボウリングのピンが倒れる音その２
		SE_PIN_MEDIUM_1,			//ボウリングのピンが倒れる音その３
		SE_PIN_MEDIUM_2,			//ボウリングのピンが倒れる音その４
		SE_BALL_ROLLING,			//ボウリングのボールが転がる音
		SE_BALL_GUTTER_FALL,		//ボウリングのボールが溝に落ちる音
		SE_BALL_FALL,				//ボール落下時の音
		TRAIN,						//電車の音
		SEA_WAVE,                   // 波の音
		CRACKER,					//クラッカーが弾ける音
		APPLAUSE_0,					//拍手１
		APPLAUSE_1,					//拍手２

		WIN,                        // MedalGame勝利した時の音(KZY)
		LOSE,                       // MedalGame敗北した時の音(KZY)
		DRAW,                       // MedalGame引き分け

		BATTLE_RESULT,              // 対戦結果表示
		SPLIT,                      // はいてく
		FLIGHT,                     // ひこうき
		BARK,                       //犬の鳴き声
		CAR_RUNNING,                //車の走る音
		MAX_NUM
	}
	
	// BGMのインデックス
	public enum BGM_INDEX
	{
		/// <summary>
		/// Starts at 0 so each value maps straight to an index in mBgmObjs and arrayBgmName;
		/// MAX_NUM is the array size, the stop-everything value of BgmStop and the all-sources mode
		/// of the fade callbacks.
		/// </summary>
		MENU = 0,                   // メニュー画面
		CHALLENGE,                  // キャラクター月城画面
		GACHA,                      // ガチャ画面
		ONLINE,                     //オンライン画面
        STAGE_AIRPORT,  			// 空港
        STAGE_CITY,					// 東京
        STAGE_DESERT,               // 砂漠
		STAGE_DINOSAUR,             // 恐竜
		STAGE_ICEBERG,              // 氷上
		STAGE_OCEAN,                // 海
		STAGE_SOCCER,               // サッカー
		STAGE_STATIONERY,           // 文房具
		STAGE_VOLCANO,              // 火山
		STAGE_GYMNASIUM,            // 体育館
		STAGE_RIVERBED,             // 川底
		MAX_NUM
	}
	
	//VOICE(女性)のインデックス
	public enum VOICE_GIRL_INDEX
	{
        /// <summary>
        /// Starts at 0 so values line up with arrayVoiceGirlName and mVoiceGirlObjs; MAX_NUM
        /// doubles as the all-voices value for VoiceStop and the girl fade callbacks.
        /// </summary>
        TITLE_CALL = 0,             // TitleVoice
        STRIKE_0, 					//ストライクを取った際の月城のボイスその１
		STRIKE_1,
		STRIKE_2,
		STRIKE_3,
		STRIKE_4,
		STRIKE_5,
		STRIKE_6,
		STRIKE_7,
		STRIKE_8,
		STRIKE_9,
		STRIKE_10,
		PERFECT,					//グッドチャレンジを成功した際に月城が言うセリフ
		SPARE,						//スぺアを取った際の月城のボイス
		GUTTER,						//ガーター
		MISS,						//10回投げてどのピンも倒せなかった際に月城が言うセリフ
		SPLIT,						//スプリット
		GAME_SET,                   // GameSet
		START,						//ゲーム開始時のボイス
		CHALLENGE_CLEAR,			//ステージクリア成功時の月城ボイス
		CHALLENGE_FAILED,			//ステージクリア失敗時の月城ボイス

		MAX_NUM
	}
	
	//VOICE(男性)のインデックス
	public enum VOICE_BOY_INDEX
	{
        /// <summary>
        /// Starts at 0 so values line up with arrayVoiceBoyName and mVoiceBoyObjs; MAX_NUM doubles
        /// as the all-voices value for VoiceStop and the boy fade callbacks.
        /// </summary>
        TITLE_CALL = 0,             // TitleVoice
        TITLE_CALL_MINIGAME,		// Title
        GOOD_0,						// STRIKE
        GOOD_1,                     // NORMAL
        GOOD_2,						// Excellent
		GOOD_3,						//素晴らしい
		GOOD_4,						//素晴らしい
		BAD_0,						//あ〜あ
		BAD_1,						//おしかった
		BAD_2,						//もどかしかった
		NORMAL_0,					//いいねぇ
		MAX_NUM
	}

	// PlayList
	private struct tagPlayList
	{
		/// <summary>
		/// One timed request slot: Update counts mWaitTime down and, when it reaches zero, plays or
		/// stops the index stored for mType, passing mLoopFlg, mSetTime and mVolume as the play
		/// arguments.
		/// </summary>
		public AUDIO_TYPE 			mType;				//再生するオーディオのタイプ
		public SE_INDEX 			mSeIndex;			//SEのインデックス
		public BGM_INDEX			mBgmIndex;			//BGMのインデックス
		public VOICE_GIRL_INDEX		mVoiceGirlIndex;	//VOICE(女)のインデックス
		public VOICE_BOY_INDEX		mVoiceBoyIndex;		//VOICE(男)のインデックス
		/// <summary>
		/// True plays the stored index when the wait ends; false stops it instead.
		/// </summary>
		public bool					mActive;			//アクティブかどうか
		public float  				mWaitTime;			//再生までの時間
		public bool  				mLoopFlg;			//ループするかどうか
		public float				mSetTime;			//初期値設定
		public float				mVolume;			//音量設定

		/// <summary>
		/// Puts the slot in its idle state: type NONE, every index at its MAX_NUM, active, no wait,
		/// no loop, start time 0 and volume 0.
		/// </summary>
		public tagPlayList( AUDIO_TYPE _type )
		{
			mType 		= AUDIO_TYPE.NONE;
			mSeIndex 	= SE_INDEX.MAX_NUM;
			mBgmIndex 	= BGM_INDEX.MAX_NUM;
			mVoiceGirlIndex = VOICE_GIRL_INDEX.MAX_NUM;
			mVoiceBoyIndex 	= VOICE_BOY_INDEX.MAX_NUM;
			mActive 	= true;
			mWaitTime 	= 0.0f;
			mLoopFlg 	= false;
			mSetTime 	= 0.0f;
			mVolume 	= 0.0f;
		}
		
		/// <summary>
		/// Marks the slot as an SE request so Update reads only mSeIndex; the other index fields
		/// keep whatever the slot held before.
		/// </summary>
		public void tagSePlayList( SE_INDEX _index, bool _active=true, float _waitTime=0.0f, bool _loop = false, float _setTime=0.0f, float _volume=1.0f )
		{
			mType 		= AUDIO_TYPE.SE;
			mSeIndex 	= _index;
			mActive 	= _active;
			mWaitTime 	= _waitTime;
			mSetTime 	= _setTime;
			mVolume 	= _volume;
		}
		/// <summary>
		/// Same as the SE form, but sets type BGM so Update reads only mBgmIndex.
		/// </summary>
		public void tagBgmPlayList( BGM_INDEX _index, bool _active=true, float _waitTime=0.0f, bool _loop = false, float _setTime=0.0f, float _volume=1.0f  )
		{
			mType 		= AUDIO_TYPE.BGM;
			mBgmIndex 	= _index;
			mActive 	= _active;
			mWaitTime 	= _waitTime;
			mSetTime 	= _setTime;
			mVolume 	= _volume;
		}
		/// <summary>
		/// Girl voice form; type VOICE_GIRL makes Update read mVoiceGirlIndex.
		/// </summary>
		public void tagVoicePlayList( VOICE_GIRL_INDEX _index,  bool _active=true, float _waitTime=0.0f, bool _loop = false, float _setTime=0.0f, float _volume=1.0f  )
		{
			mType 		= AUDIO_TYPE.VOICE_GIRL;
			mVoiceGirlIndex 	= _index;
			mActive 	= _active;
			mWaitTime 	= _waitTime;
			mSetTime 	= _setTime;
			mVolume 	= _volume;
		}
		/// <summary>
		/// Boy voice overload, chosen by the enum type of _index; type VOICE_BOY makes Update read
		/// mVoiceBoyIndex.
		/// </summary>
		public void tagVoicePlayList( VOICE_BOY_INDEX _index,  bool _active=true, float _waitTime=0.0f, bool _loop = false, float _setTime=0.0f, float _volume=1.0f  )
		{
			mType 		= AUDIO_TYPE.VOICE_BOY;
			mVoiceBoyIndex 	= _index;
			mActive 	= _active;
			mWaitTime 	= _waitTime;
			mSetTime 	= _setTime;
			mVolume 	= _volume;
		}
	}
	/// <summary>
	/// Fixed pool of AUDIO_LIST_NUM request slots, all created idle in Awake; a slot whose type is
	/// NONE is free.
	/// </summary>
	private tagPlayList[] mTagPlayLists;	//上のCreatePlayListを格納する配列

	/// <summary>
	/// Index of the BGM most recently started; BgmVolumeChange and RestartPlay act on it, and
	/// before any BGM plays it is 0, the MENU value.
	/// </summary>
	private int lastBgmNo;
	/// <summary>
	/// Index the BGM fade callbacks act on, or BGM_INDEX.MAX_NUM for every source; it is read each
	/// time a callback runs, so a later play or stop that rewrites it changes which source a
	/// running tween drives.
	/// </summary>
	private int selectBgmNo;
	/// <summary>
	/// Most recently started girl voice, used by VoiceVolumeChange and RestartPlayVoice;
	/// selectVoiceGirlNo below is the girl fade callbacks' target, with MAX_NUM meaning all.
	/// </summary>
	private int lastVoiceGirlNo;
	private int selectVoiceGirlNo;
	/// <summary>
	/// True after VoiceStop starts a girl fade-out; EndVoiceGirlFade uses it to stop such voices at
	/// once, and _VoicePlay clears it after starting a girl voice.
	/// </summary>
	private bool isVoiceGirlFadeOut;
	private int lastVoiceBoyNo;
	private int selectVoiceBoyNo;
	
	// リストの中の音をスライド再生中に次の音を再生出来る数
	private int  AUDIO_LIST_NUM = 100;

	/// <summary>
	/// Order matters: the request pool and source arrays must exist before Update and the play
	/// calls use them, and the clip arrays must be filled before _Load, which retries only null
	/// entries.
	/// </summary>
	public void Awake()
	{
		DontDestroyOnLoad( this.gameObject );
		
		// Flags default to 1 when nothing was saved, so sound starts enabled on first launch.
		this.mSeFlg 	= PlayerPrefs.GetInt( PREF_SE_FLG, 1 );
		this.mBgmFlg 	= PlayerPrefs.GetInt( PREF_BGM_FLG, 1 );
		this.mVoiceFlg 	= PlayerPrefs.GetInt( PREF_VOICE_FLG, 1 );
		this.IsLoadResource = false;
		// PlayListを作成&初期化
		mTagPlayLists = new tagPlayList[ this.AUDIO_LIST_NUM ];
		for( int i = 0; i < this.AUDIO_LIST_NUM; i++ )
		{
			mTagPlayLists[i] = new tagPlayList( AUDIO_TYPE.NONE );
		}

		// オーディオリスト作成＆初期化
		this.mBgmObjs 			= new AudioSource[(int)BGM_INDEX.MAX_NUM];
		this.mVoiceGirlObjs 		= new AudioSource[(int)VOICE_GIRL_INDEX.MAX_NUM];
		this.mVoiceBoyObjs 		= new AudioSource[(int)VOICE_BOY_INDEX.MAX_NUM];
		this.mSeObjs 			= new AudioSource[(int)SE_INDEX.MAX_NUM];

		// リソースをロード
		this.mBgmResources 		= new AudioClip[arrayBgmName.Count];
		for(int i=0; i<mBgmResources.Length; i++){
			// Synchronous load; a path that finds nothing, or an asset that is not an AudioClip,
			// leaves null here for _Load to retry.
			this.mBgmResources[i] = Resources.Load(arrayBgmName[i]) as AudioClip;
		}

		this.mVoiceGirlResources 	= new AudioClip[arrayVoiceGirlName.Count];
		for(int i=0; i<mVoiceGirlResources.Length; i++){
			// Girl voices are looked up under the Girl/ folder of Resources, boy voices under
			// Boy/.
			this.mVoiceGirlResources[i] = Resources.Load("Girl/" + arrayVoiceGirlName[i]) as AudioClip;
		}
		this.mVoiceBoyResources 	= new AudioClip[arrayVoiceBoyName.Count];
		for(int i=0; i<mVoiceBoyResources.Length; i++){
			this.mVoiceBoyResources[i] = Resources.Load("Boy/" + arrayVoiceBoyName[i]) as AudioClip;
		}
		this.mSeResources 			= new AudioClip[arraySeName.Count];
		for(int i=0; i<mSeResources.Length; i++){
			this.mSeResources[i] = Resources.Load(arraySeName[i]) as AudioClip;
		}

		// SE・BGM・VOICEのファイルはResouceから
		StartCoroutine(_Load());
	}

	// リソースの読み込み
	private IEnumerator _Load()
	{
		#region
		// BGMの読み込み
		for(int i=0; i<mBgmResources.Length; i++)
		{
			// Only entries the synchronous pass left null are requested again; each request is
			// awaited one frame at a time before the next starts, so retries run one after
			// another.
			if( mBgmResources[i] == null ) {
				ResourceRequest resReq = Resources.LoadAsync<AudioClip>(arrayBgmName[i]);
				while(!resReq.isDone){
					yield return null;
				}
				// If the asynchronous load also finds nothing the entry stays null, and a later
				// play of that index gets a source with no clip.
				mBgmResources[i] = resReq.asset as AudioClip;
			}
		}
		#endregion

		#region
		// VOICEの読み込み(Girl)
		for(int i=0; i<mVoiceGirlResources.Length; i++)
		{
			if( mVoiceGirlResources[i] == null ) {
				ResourceRequest resReq = Resources.LoadAsync<AudioClip>("Girl/" + arrayVoiceGirlName[i]);
				while(!resReq.isDone){
					yield return null;
				}
				mVoiceGirlResources[i] = resReq.asset as AudioClip;
			}
		}
		#endregion

		#region
		// VOICEの読み込み(Boy)
		for(int i=0; i<mVoiceBoyResources.Length; i++)
		{
			if( mVoiceBoyResources[i] == null ) {
				ResourceRequest resReq = Resources.LoadAsync<AudioClip>("Boy/" + arrayVoiceBoyName[i]);
				while(!resReq.isDone){
					yield return null;
				}
				mVoiceBoyResources[i] = resReq.asset as AudioClip;
			}
		}
		#endregion

		#region
		// SEの読み込み
		for(int i=0; i<mSeResources.Length; i++)
		{
			if( mSeResources[i] == null ) {
				ResourceRequest resReq = Resources.LoadAsync<AudioClip>(arraySeName[i]);
				while(!resReq.isDone){
					yield return null;
				}
				mSeResources[i] = resReq.asset as AudioClip;
			}
		}
		#endregion

		// Set once all four arrays have been walked, whether or not every retry found its clip.
		this.IsLoadResource = true;
	}

	/// <summary>
	/// Scans every request slot each frame; waits are counted with Time.deltaTime, so a slot with
	/// mWaitTime 0.5 fires after about 30 frames at 60 fps, and a time scale of 0 holds queued
	/// requests.
	/// </summary>
	public void Update(){
		//PlayListに登録されているものがあったら再生待機
		for( int i = 0; i <  AUDIO_LIST_NUM; i++ )
		{
			if( mTagPlayLists[i].mType != AUDIO_TYPE.NONE )	//リストにタイプがセットされていたら
			{
				mTagPlayLists[i].mWaitTime -= Time.deltaTime;	//前回Updateで進んだ時間を減算
				// 時間が来たら
				if( mTagPlayLists[i].mWaitTime <= 0.0f )
				{
					//TagPlayListに登録されているタイプ別に切り替え
					switch( mTagPlayLists[i].mType )
					{
					case AUDIO_TYPE.SE:		// SEの場合
						// The play calls here pass no pitch or delay, so pitch 1 and no delay
						// apply.
						if( mTagPlayLists[i].mActive )
							SePlay(  mTagPlayLists[i].mSeIndex, mTagPlayLists[i].mLoopFlg, mTagPlayLists[i].mSetTime, mTagPlayLists[i].mVolume );
						else
							SeStop( mTagPlayLists[i].mSeIndex );
						break;
					case AUDIO_TYPE.BGM:	// BGMの場合
						if( mTagPlayLists[i].mActive )
							BgmPlay(  mTagPlayLists[i].mBgmIndex, mTagPlayLists[i].mLoopFlg ,mTagPlayLists[i].mSetTime, mTagPlayLists[i].mVolume );
						else
							BgmStop( mTagPlayLists[i].mBgmIndex );
						break;
					case AUDIO_TYPE.VOICE_GIRL:	// VOICEの場合
						if( mTagPlayLists[i].mActive )
							VoicePlay(  mTagPlayLists[i].mVoiceGirlIndex, mTagPlayLists[i].mLoopFlg, mTagPlayLists[i].mSetTime, mTagPlayLists[i].mVolume );
						else
							VoiceStop( mTagPlayLists[i].mVoiceGirlIndex );
						break;
					case AUDIO_TYPE.VOICE_BOY:	// VOICEの場合
						if( mTagPlayLists[i].mActive )
							VoicePlay(  mTagPlayLists[i].mVoiceBoyIndex, mTagPlayLists[i].mLoopFlg, mTagPlayLists[i].mSetTime, mTagPlayLists[i].mVolume );
						else
							VoiceStop( mTagPlayLists[i].mVoiceBoyIndex );
						break;
					}

					//PlayListの要素を初期化する
					mTagPlayLists[i].mWaitTime 		= 0.0f;
					mTagPlayLists[i].mType 			= AUDIO_TYPE.NONE;
				}
			}
		}
	}

	// BGM再生
	// _bgmIndex : BGM_INDEXで指定してください。
	// _loop     : bool値。ループするかどうか。
	// _setTime  : 指定した秒数の場所から再生を開始。省略した場合は0秒。
	// _volume	 : 音量を操作できます。省略した場合は最大値。
	// _pitch	 : ピッチの操作。1基準、2倍速なら2、半分速なら0.5
	// _delay    : 指定した秒数待機。
	public void BgmPlay( BGM_INDEX 	_bgmIndex	, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay=0.0f )
	{
		// Returns at once; the coroutine does the waiting, the flag check and the playback, so the
		// BGM may start frames later or not at all.
		StartCoroutine( _BgmPlay( _bgmIndex	, _loop, _setTime, _volume, _pitch, _delay ) );
	}
	
	/// <summary>
	/// Acts only on lastBgmNo, the BGM most recently started, and does nothing if that source was
	/// never created.
	/// </summary>
	public void BgmVolumeChange( float _volume=1.0f ){
		if(this.mBgmObjs[lastBgmNo] != null){
			this.mBgmObjs[lastBgmNo].volume = _volume;
		}
	}
	
	// BGM再生の処理(コルーチンでの記入)
	private IEnumerator _BgmPlay( BGM_INDEX _bgmIndex, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay = 0.0f )
	{
		// WaitForSeconds follows the time scale, so a delay of 1 lasts longer in slowed time.
		yield return new WaitForSeconds( _delay );

		// Polls once per frame until no BGM source is playing, so a new BGM never overlaps an old
		// one: it starts after the current one ends or a BgmStop fade completes about 0.5 s later,
		// and waits indefinitely behind a looping BGM nobody stops.
		bool is_play_check = false;
		while( !is_play_check ){
			is_play_check = true;
			for( int i = 0; i < mBgmObjs.Length; i++)
			{
				if( mBgmObjs[i] && mBgmObjs[i].isPlaying){
					is_play_check = false;
					break;
				}
			}
			if( !is_play_check ){
				yield return null;
			}
		}

		// The flag is read after the wait, so turning BGM off during the wait cancels this
		// request.
		if(mBgmFlg == 0) {
			yield break;
		}
		
		// 空だったらロードして格納
		if( !mBgmObjs[(int)_bgmIndex] )
		{
			// First use of this index creates a child GameObject named after the enum value, gives
			// it the loaded clip and drops the clip reference from mBgmResources.
			mBgmObjs[(int)_bgmIndex] = new GameObject(_bgmIndex.ToString()).AddComponent<AudioSource>();
			mBgmObjs[(int)_bgmIndex].transform.parent = transform;
			mBgmObjs[(int)_bgmIndex].clip = mBgmResources[(int)_bgmIndex];
			// リソースを解放
			mBgmResources[(int)_bgmIndex] = null;
		}
		
		// 指定のインデックスのリストがある時。
		if((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM)
		{
			// 指定したオーディオソースの初期化
			iTween.Stop( mBgmObjs[(int)_bgmIndex].gameObject );
			// The iTween.Stop just above cancels any fade still running on this source, so a
			// pending fade-out cannot stop the new playback; this tween raises the volume from 0
			// to _volume over 0.25 s through SetBgmFade.
			iTween.ValueTo (mBgmObjs[(int)_bgmIndex].gameObject, iTween.Hash(
				"from"				, 0.0f,
				"to"				, _volume,
				"time"				, 0.25f,
				"easetype"			, iTween.EaseType.linear,
				"onupdate"			, "SetBgmFade",
				iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
				iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
			));
			// Start position in seconds, so 12.5 starts 12.5 s into the clip; volume is then
			// forced to 0 so the fade-in starts from silence.
			mBgmObjs[(int)_bgmIndex].time 			= _setTime;
			mBgmObjs[(int)_bgmIndex].volume 		= 0;
			
			// 再生
			mBgmObjs[(int)_bgmIndex].Play();
			mBgmObjs[(int)_bgmIndex].loop = _loop;
			mBgmObjs[(int)_bgmIndex].pitch = _pitch;
			// Recording the index lets SetBgmFade drive this source during the fade-in and lets
			// RestartPlay and BgmVolumeChange find it.
			lastBgmNo = (int)_bgmIndex;
			selectBgmNo = (int)_bgmIndex;
		}else
		{
			Debug.Log( "Over Index" );
		}
	}
	
	// 再開
	public void RestartPlay()
	{
		// Restarts the last BGM looped, from the start, at full volume, even if it was first
		// played without looping; it still queues behind any playing BGM like every BgmPlay call.
		BgmPlay( (BGM_INDEX)lastBgmNo, true);
	}

	// BGMを止める
	public void BgmStop( BGM_INDEX _bgmIndex = BGM_INDEX.MAX_NUM , bool _fade = true )
	{
		//何も指定しない場合はいまなってるオーディオリストを全部止める
		if( _bgmIndex == BGM_INDEX.MAX_NUM )
		{
			// Called without an index: without fade, every created BGM source stops at once,
			// whether playing or not.
			if(!_fade){
				for( int i = 0; i < mBgmObjs.Length; i++)
				{
					// nullでなければ停止。
					if(mBgmObjs[i]){
						mBgmObjs[i].Stop();
					}
				}
			}else{
				// MAX_NUM switches SetBgmFade and CompleteFadeBgm into all-sources mode.
				selectBgmNo = (int)_bgmIndex;
				// nullでなければ停止。
				for( int i = 0; i < mBgmObjs.Length; i++)
				{
					if( mBgmObjs[i] && mBgmObjs[i].isPlaying){
						iTween.Stop(mBgmObjs[i].gameObject);
						// Each playing source gets its own 0.5 s tween from 1 to 0; every tween
						// calls back into this manager, so each lowers all sources, and the first
						// to complete stops every created one.
						iTween.ValueTo (mBgmObjs[i].gameObject, iTween.Hash(
							"from"				, 1.0f,
							"to"				, 0.0f,
							"time"				, 0.5f,
							"easetype"			, iTween.EaseType.linear,
							"onupdate"			, "SetBgmFade",
							"oncomplete"		, "CompleteFadeBgm",
							iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
							iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
							iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
						));
					}
				}
			}
		}
		//指定してる場合は指定したオーディオリストを止める
		else{
			// 指定のインデックスのリストがある時。
			if((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM)
			{
				// nullでなければ停止。
				if(mBgmObjs[(int)_bgmIndex])
				{
					// Without fade the source stops even if it was silent; with fade, only a
					// playing source is faded.
					if(!_fade){
						mBgmObjs[(int)_bgmIndex].Stop();
					}else{
						selectBgmNo = (int)_bgmIndex;
						if(mBgmObjs[selectBgmNo] && mBgmObjs[selectBgmNo].isPlaying){
							iTween.Stop(mBgmObjs[selectBgmNo].gameObject);
							// This fade starts from the source's current volume, unlike the
							// all-sources fade which starts from 1, so a BGM at 0.4 goes from 0.4
							// to 0 over 0.5 s.
							iTween.ValueTo (mBgmObjs[selectBgmNo].gameObject, iTween.Hash(
								"from"				, mBgmObjs[selectBgmNo].volume,
								"to"				, 0.0f,
								"time"				, 0.5f,
								"easetype"			, iTween.EaseType.linear,
								"onupdate"			, "SetBgmFade",
								"oncomplete"		, "CompleteFadeBgm",
								iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
								iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
								iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
							));
						}
					}
				}
			}else
			{
				Debug.Log( "Over Index" );
			}
		}
	}

	// BGM停止処理
	private void SetBgmFade(float _value){
		// In all-sources mode a value is applied only where it lowers a source's volume, so a
		// source at 0.3 is left alone while the tween passes 0.7 instead of jumping up.
		if(this.selectBgmNo == (int)BGM_INDEX.MAX_NUM){
			for( int i = 0; i < mBgmObjs.Length; i++)
			{
				// nullでなければ停止。
				if(mBgmObjs[i] && _value < mBgmObjs[i].volume ){
					mBgmObjs[i].volume = _value;
				}
			}
		}else{
			// In single mode the value is written directly, which serves both the fade-in of
			// _BgmPlay and a single-source fade-out.
			mBgmObjs[selectBgmNo].volume = _value;
		}
	}
	
	// BGM停止終了時
	private void CompleteFadeBgm(){
		// Only the fade-outs in BgmStop name this as oncomplete; the fade-in in _BgmPlay sets
		// none, so it never stops a source.
		if(this.selectBgmNo == (int)BGM_INDEX.MAX_NUM){
			for( int i = 0; i < mBgmObjs.Length; i++)
			{
				// nullでなければ停止。
				if(mBgmObjs[i]){
					mBgmObjs[i].Stop();
				}
			}
		}else{
			mBgmObjs[selectBgmNo].Stop();
		}
	}

	// BGMを再生中かをチェック
	public bool IsBgmPlaying( BGM_INDEX _bgmIndex )
	{
		// 指定のインデックスのリストがある時。
		if((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM)
		{
			if( !mBgmObjs[(int)_bgmIndex] )	//リストの中がnullだったら
			{
				return false;	//false;を入れる
			}
			return mBgmObjs[(int)_bgmIndex].isPlaying;	//再生していたらtrue
		}else
		{
			Debug.Log( "Over Index" );
		}
		// Out-of-range indices, including MAX_NUM, log and report false, as do sources never
		// created.
		return false;
	}

	// BGM再生状態のフラグを設定
	public void SetBgmFlg( bool _flg )
	{
		// Saves immediately so the choice survives a restart; a BGM already playing keeps playing
		// when the flag is turned off.
		mBgmFlg = _flg ? 1 : 0;
		PlayerPrefs.SetInt( PREF_BGM_FLG, mBgmFlg );
		PlayerPrefs.Save();
	}


	// BGM再生状態のフラグが再生中かどうか
	public bool IsBgmFlg()
	{
		return mBgmFlg == 1 ? true : false;
	}

	// BGM再生状態のフラグを反転させる
	// 現在がONならOFFに、OFFならONに切り替える
	public void ReverseBgmFlg()
	{
		// Any stored value other than 0 counts as on here, so toggling always yields 0 or 1;
		// IsBgmFlg, by contrast, is true only for exactly 1.
		mBgmFlg = (mBgmFlg == 0) ? 1 : 0;
		PlayerPrefs.SetInt( PREF_BGM_FLG, mBgmFlg );
		PlayerPrefs.Save();
	}

	// BGMの再生速度切り替え
	// 指定した BGM の再生速度を変更
	// 指定したインデックスの BGM の pitch を指定した速度に変更します。
	// 引数 parm...ピッチの操作。1基準、2倍速なら2、半分速なら0.5
	public void ChangeBgmPitch( BGM_INDEX _bgmIndex, float _pitch )
	{
		// Changes pitch on an existing source only; an index never played is ignored, and the next
		// BgmPlay overwrites pitch with its own argument.
		if((int)_bgmIndex < (int)BGM_INDEX.MAX_NUM)
		{
			if( mBgmObjs[(int)_bgmIndex] )
			{
				mBgmObjs[(int)_bgmIndex].pitch = _pitch;
			}
		}else
		{
			Debug.Log( "Over Index" );
		}
	}

	// VOICEの再生:ElementVoice用
	// _voiceIndex : VOICE_INDEXで指定してください。
	// _loop     : bool値。ループするかどうか。
	// _setTime  : 指定した秒数の場所から再生を開始。省略した場合は0秒。
	// _volume	 : 音量を操作できます。省略した場合は最大値。
	// _pitch	 : ピッチの操作。1基準、2倍速なら2、半分速なら0.5
	// _delay    : 指定した秒数待機。
	public void VoicePlay( VOICE_GIRL_INDEX 	_voiceIndex, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay=0.0f, bool _fade=false )
	{
		// Girl voices start without waiting for other girl voices, so several can overlap.
		StartCoroutine( _VoicePlay( _voiceIndex, _loop, _setTime, _volume, _pitch, _delay, _fade ) );
	}
	public void VoicePlay( VOICE_BOY_INDEX 	_voiceIndex, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay=0.0f, bool _fade=false )
	{
		// The boy coroutine waits until no boy voice is playing before starting this one.
		StartCoroutine( _VoicePlay( _voiceIndex, _loop, _setTime, _volume, _pitch, _delay, _fade ) );
	}
	
	/// <summary>
	/// Adjusts only the most recently started voice of the given set; any other type does nothing.
	/// </summary>
	public void VoiceVolumeChange( AUDIO_TYPE _type, float _volume=1.0f ){
		if(_type == AUDIO_TYPE.VOICE_GIRL){
			if(this.mVoiceGirlObjs[lastVoiceGirlNo] != null){
				this.mVoiceGirlObjs[lastVoiceGirlNo].volume = _volume;
			}
		}else if(_type == AUDIO_TYPE.VOICE_BOY){
			if(this.mVoiceBoyObjs[lastVoiceBoyNo] != null){
				this.mVoiceBoyObjs[lastVoiceBoyNo].volume = _volume;
			}
		}
	}
	
	// VOICE再生の処理(コルーチンでの記入)
	private IEnumerator _VoicePlay( VOICE_GIRL_INDEX _voiceIndex, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay = 0.0f, bool _fade=false )
	{
		yield return new WaitForSeconds( _delay );
		
		// The flag is read after the delay, so muting voices during the delay cancels this one;
		// one flag covers both voice sets.
		if(mVoiceFlg == 0) {
			yield break;
		}
		
		// 空だったらロードして格納
		if( !mVoiceGirlObjs[(int)_voiceIndex] )
		{
			// Creates the source for this index on first use, as _BgmPlay does.
			mVoiceGirlObjs[(int)_voiceIndex] = new GameObject(_voiceIndex.ToString()).AddComponent<AudioSource>();	//VOICE_INDEXの要素のオブジェクトを作る。
			mVoiceGirlObjs[(int)_voiceIndex].transform.parent = transform;											//親を設定
			mVoiceGirlObjs[(int)_voiceIndex].clip = mVoiceGirlResources[(int)_voiceIndex];							//VOICEIndexのクリップを設定
			// リソースを解放
			mVoiceGirlResources[(int)_voiceIndex] = null;
		}

		// 指定のインデックスのリストがある時。
		if((int)_voiceIndex < (int)VOICE_GIRL_INDEX.MAX_NUM)
		{
			// 指定したオーディオソースの初期化
			iTween.Stop( mVoiceGirlObjs[(int)_voiceIndex].gameObject );
			// With _fade the voice rises from 0 to _volume over 0.25 s through SetVoiceGirlFade;
			// without it the volume is set at once.
			if(_fade){
				mVoiceGirlObjs[(int)_voiceIndex].volume = 0;
				iTween.ValueTo (mVoiceGirlObjs[(int)_voiceIndex].gameObject, iTween.Hash(
					"from"				, 0.0f,
					"to"				, _volume,
					"time"				, 0.25f,
					"easetype"			, iTween.EaseType.linear,
					"onupdate"			, "SetVoiceGirlFade",
					iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
					iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
				));
			}else{
				mVoiceGirlObjs[(int)_voiceIndex].volume = _volume;
			}
			mVoiceGirlObjs[(int)_voiceIndex].time 		= _setTime;
			
			// 再生
			mVoiceGirlObjs[(int)_voiceIndex].Play();
			mVoiceGirlObjs[(int)_voiceIndex].loop = _loop;
			mVoiceGirlObjs[(int)_voiceIndex].pitch = _pitch;
			// Must run while selectVoiceGirlNo and isVoiceGirlFadeOut still describe the previous
			// fade, since EndVoiceGirlFade reads them to decide which voices to stop.
			EndVoiceGirlFade( (int)_voiceIndex );
			isVoiceGirlFadeOut = false;
			// Sets the targets of VoiceVolumeChange, RestartPlayVoice and the girl fade callbacks.
			lastVoiceGirlNo = (int)_voiceIndex;
			selectVoiceGirlNo = (int)_voiceIndex;
		}else
		{
			Debug.Log( "Over Index" );
		}
	}
	
	// VOICE再生の処理(コルーチンでの記入)
	private IEnumerator _VoicePlay( VOICE_BOY_INDEX _voiceIndex, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay = 0.0f, bool _fade=false )
	{
		yield return new WaitForSeconds( _delay );

		// Same wait-for-silence loop as _BgmPlay, over boy voices: a looping boy voice left
		// playing holds back every later boy voice.
		bool is_play_check = false;
		while( !is_play_check ){
			is_play_check = true;
			for( int i = 0; i < mVoiceBoyObjs.Length; i++)
			{
				if( mVoiceBoyObjs[i] && mVoiceBoyObjs[i].isPlaying){
					is_play_check = false;
					break;
				}
			}
			if( !is_play_check ){
				yield return null;
			}
		}

		if(mVoiceFlg == 0) {
			yield break;
		}
		
		// 空だったらロードして格納
		if( !mVoiceBoyObjs[(int)_voiceIndex] )
		{
			mVoiceBoyObjs[(int)_voiceIndex] = new GameObject(_voiceIndex.ToString()).AddComponent<AudioSource>();
			mVoiceBoyObjs[(int)_voiceIndex].transform.parent = transform;
			mVoiceBoyObjs[(int)_voiceIndex].clip = mVoiceBoyResources[(int)_voiceIndex];
			// リソースを解放
			mVoiceBoyResources[(int)_voiceIndex] = null;
		}
		
		// 指定のインデックスのリストがある時。
		if((int)_voiceIndex < (int)VOICE_BOY_INDEX.MAX_NUM)
		{
			// 指定したオーディオソースの初期化
			iTween.Stop( mVoiceBoyObjs[(int)_voiceIndex].gameObject );
			// Same fade-in choice as the girl coroutine, through SetVoiceBoyFade; the boy set has
			// no EndVoiceGirlFade step.
			if(_fade){
				mVoiceBoyObjs[(int)_voiceIndex].volume = 0;
				iTween.ValueTo (mVoiceBoyObjs[(int)_voiceIndex].gameObject, iTween.Hash(
					"from"				, 0.0f,
					"to"				, _volume,
					"time"				, 0.25f,
					"easetype"			, iTween.EaseType.linear,
					"onupdate"			, "SetVoiceBoyFade",
					iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
					iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
				));
			}else{
				mVoiceBoyObjs[(int)_voiceIndex].volume = _volume;
			}
			mVoiceBoyObjs[(int)_voiceIndex].time 		= _setTime;
			
			// 再生
			mVoiceBoyObjs[(int)_voiceIndex].Play();
			mVoiceBoyObjs[(int)_voiceIndex].loop = _loop;
			mVoiceBoyObjs[(int)_voiceIndex].pitch = _pitch;
			lastVoiceBoyNo = (int)_voiceIndex;
			selectVoiceBoyNo = (int)_voiceIndex;
		}else
		{
			Debug.Log( "Over Index" );
		}
	}

	
	// 再開
	public void RestartPlayVoice( AUDIO_TYPE _type )
	{
		// Replays the last voice of the chosen set looped from the start; for the boy set it waits
		// behind any playing boy voice.
		if(_type == AUDIO_TYPE.VOICE_GIRL){
			VoicePlay( (VOICE_GIRL_INDEX)lastVoiceGirlNo, true);			
		}else if(_type == AUDIO_TYPE.VOICE_BOY){
			VoicePlay( (VOICE_BOY_INDEX)lastVoiceBoyNo, true);
		}
	}

	// VOICEを止める
	public void VoiceStop( VOICE_GIRL_INDEX _voiceIndex = VOICE_GIRL_INDEX.MAX_NUM, bool _fade=false )
	{
		//何も指定しない場合はいまなってるオーディオリストを全部止める
		if( _voiceIndex == VOICE_GIRL_INDEX.MAX_NUM )
		{
			// Without fade, every created girl voice is stopped immediately.
			if(!_fade){	// Stop直接
				for( int i = 0; i < mVoiceGirlObjs.Length; i++)
				{
					// nullでなければ停止。
					if(mVoiceGirlObjs[i]){
						mVoiceGirlObjs[i].Stop();
					}
				}
			}else{
				// MAX_NUM puts the girl fade callbacks into all-voices mode, and the flag lets a
				// later girl VoicePlay cut these fades short.
				selectVoiceGirlNo = (int)_voiceIndex;
				isVoiceGirlFadeOut = true;
				for( int i = 0; i < mVoiceGirlObjs.Length; i++)
				{
					// nullでなければ停止。
					if(mVoiceGirlObjs[i] && mVoiceGirlObjs[i].isPlaying){
						iTween.Stop(mVoiceGirlObjs[i].gameObject);
						iTween.ValueTo (mVoiceGirlObjs[i].gameObject, iTween.Hash(
							"from"				, 1.0f,
							"to"				, 0.0f,
							"time"				, 0.5f,
							"easetype"			, iTween.EaseType.linear,
							"onupdate"			, "SetVoiceGirlFade",
							"oncomplete"		, "CompleteFadeVoiceGirl",
							iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
							iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
							iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
						));
					}
				}
			}
		}
		//指定してる場合は指定したオーディオリストを止める
		else{
			// 指定のインデックスのリストがある時。
			if((int)_voiceIndex < (int)VOICE_GIRL_INDEX.MAX_NUM)
			{
				// nullでなければ停止。
				if(mVoiceGirlObjs[(int)_voiceIndex])
				{
					// Without fade the source stops even if it was silent.
					if(!_fade){
						mVoiceGirlObjs[(int)_voiceIndex].Stop();
					}else{
						// Ends earlier tweens on the other girl voices before selectVoiceGirlNo is
						// repointed; unlike the boy version, this fades the voice even when it is
						// not playing, and CompleteFadeVoiceGirl then stops it.
						EndVoiceGirlFade( (int)_voiceIndex );
						selectVoiceGirlNo = (int)_voiceIndex;
						isVoiceGirlFadeOut = true;
						if(mVoiceGirlObjs[selectVoiceGirlNo]){
							iTween.Stop(mVoiceGirlObjs[selectVoiceGirlNo].gameObject);
							iTween.ValueTo (mVoiceGirlObjs[selectVoiceGirlNo].gameObject, iTween.Hash(
								"from"				, mVoiceGirlObjs[selectVoiceGirlNo].volume,
								"to"				, 0.0f,
								"time"				, 0.5f,
								"easetype"			, iTween.EaseType.linear,
								"onupdate"			, "SetVoiceGirlFade",
								"oncomplete"		, "CompleteFadeVoiceGirl",
								iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
								iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
								iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
							));
						}
					}
				}
			}else
			{
				Debug.Log( "Over Index" );
			}
		}
	}
	
	// VOICEを止める
	public void VoiceStop( VOICE_BOY_INDEX _voiceIndex = VOICE_BOY_INDEX.MAX_NUM, bool _fade=false )
	{
		//何も指定しない場合はいまなってるオーディオリストを全部止める
		if( _voiceIndex == VOICE_BOY_INDEX.MAX_NUM )
		{
			if(!_fade){
				for( int i = 0; i < mVoiceBoyObjs.Length; i++)
				{
					// nullでなければ停止。
					if(mVoiceBoyObjs[i]){
						mVoiceBoyObjs[i].Stop();
					}
				}
			}else{
				// MAX_NUM puts SetVoiceBoyFade and CompleteFadeVoiceBoy into all-voices mode; the
				// boy set keeps no fade-out flag.
				selectVoiceBoyNo = (int)_voiceIndex;
				for( int i = 0; i < mVoiceBoyObjs.Length; i++)
				{
					// nullでなければ停止。
					if(mVoiceBoyObjs[i] && mVoiceBoyObjs[i].isPlaying){
						iTween.Stop(mVoiceBoyObjs[i].gameObject);
						iTween.ValueTo (mVoiceBoyObjs[i].gameObject, iTween.Hash(
							"from"				, 1.0f,
							"to"				, 0.0f,
							"time"				, 0.5f,
							"easetype"			, iTween.EaseType.linear,
							"onupdate"			, "SetVoiceBoyFade",
							"oncomplete"		, "CompleteFadeVoiceBoy",
							iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
							iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
							iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
						));
					}
				}
			}
		}
		//指定してる場合は指定したオーディオリストを止める
		else{
			// 指定のインデックスのリストがある時。
			if((int)_voiceIndex < (int)VOICE_BOY_INDEX.MAX_NUM)
			{
				// nullでなければ停止。
				if(mVoiceBoyObjs[(int)_voiceIndex])
				{
					if(!_fade){
						mVoiceBoyObjs[(int)_voiceIndex].Stop();
					}else{
						selectVoiceBoyNo = (int)_voiceIndex;
						// Only a playing boy voice is faded, starting from its current volume.
						if(mVoiceBoyObjs[selectVoiceBoyNo] && mVoiceBoyObjs[selectVoiceBoyNo].isPlaying){
							iTween.Stop(mVoiceBoyObjs[selectVoiceBoyNo].gameObject);
							iTween.ValueTo (mVoiceBoyObjs[selectVoiceBoyNo].gameObject, iTween.Hash(
								"from"				, mVoiceBoyObjs[selectVoiceBoyNo].volume,
								"to"				, 0.0f,
								"time"				, 0.5f,
								"easetype"			, iTween.EaseType.linear,
								"onupdate"			, "SetVoiceBoyFade",
								"oncomplete"		, "CompleteFadeVoiceBoy",
								iTween.PARAM_LIST.TARGET_UPDATE_METHOD	, this.gameObject,
								iTween.PARAM_LIST.CALL_END_METHOD_TARGET, this.gameObject,
								iTween.PARAM_LIST.IGNORE_TIME_SCLAE		, true
							));
						}
					}
				}
			}else
			{
				Debug.Log( "Over Index" );
			}
		}
	}

	// Ends tweens on the other girl voices before the selected index changes, and stops the
	// voices whose fade-out was still running.
	private void EndVoiceGirlFade( int _nextNo ){
		for( int i = 0; i < mVoiceGirlObjs.Length; i++ )
		{
			if( i != _nextNo && mVoiceGirlObjs[i] ){
				iTween.Stop( mVoiceGirlObjs[i].gameObject );
				// After VoiceStop(STRIKE_0, true) sets the selection to STRIKE_0 and the flag,
				// playing PERFECT reaches here with i at STRIKE_0 and stops it at once instead of
				// letting its fade finish.
				if( isVoiceGirlFadeOut && ( selectVoiceGirlNo == i || selectVoiceGirlNo == (int)VOICE_GIRL_INDEX.MAX_NUM ) ){
					mVoiceGirlObjs[i].Stop();
				}
			}
		}
	}

	// VOICE停止処理
	private void SetVoiceGirlFade(float _value){
		// As in SetBgmFade, all-voices mode only ever lowers a voice's volume; otherwise the value
		// goes to the selected voice, which serves both fade-in and fade-out.
		if(selectVoiceGirlNo == (int)VOICE_GIRL_INDEX.MAX_NUM){
			for( int i = 0; i < mVoiceGirlObjs.Length; i++)
			{
				// nullでなければ停止。
				if(mVoiceGirlObjs[i] && _value < mVoiceGirlObjs[i].volume){
					mVoiceGirlObjs[i].volume = _value;
				}
			}
		}else{
			mVoiceGirlObjs[selectVoiceGirlNo].volume = _value;
		}
	}

	// VOICE停止処理
	private void SetVoiceBoyFade(float _value){
		// Boy counterpart, read through selectVoiceBoyNo.
		if(selectVoiceBoyNo == (int)VOICE_BOY_INDEX.MAX_NUM){
			for( int i = 0; i < mVoiceBoyObjs.Length; i++)
			{
				// nullでなければ停止。
				if(mVoiceBoyObjs[i] && _value < mVoiceBoyObjs[i].volume){
					mVoiceBoyObjs[i].volume = _value;
				}
			}
		}else{
			mVoiceBoyObjs[selectVoiceBoyNo].volume = _value;
		}
	}

	// VOICE停止終了時
	private void CompleteFadeVoiceGirl(){
		// Only fade-outs name this as oncomplete; in all mode the first tween to finish stops
		// every created girl voice.
		if(selectVoiceGirlNo == (int)VOICE_GIRL_INDEX.MAX_NUM){
			for( int i = 0; i < mVoiceGirlObjs.Length; i++)
			{
				// nullでなければ停止。
				if(mVoiceGirlObjs[i] ){
					mVoiceGirlObjs[i].Stop();
				}
			}
		}else{
			mVoiceGirlObjs[selectVoiceGirlNo].Stop();
		}
	}

	// VOICE停止終了時
	private void CompleteFadeVoiceBoy(){
		// Boy counterpart; in all mode the first finishing tween stops every created boy voice.
		if(selectVoiceBoyNo == (int)VOICE_BOY_INDEX.MAX_NUM){
			for( int i = 0; i < mVoiceBoyObjs.Length; i++)
			{
				// nullでなければ停止。
				if(mVoiceBoyObjs[i] ){
					mVoiceBoyObjs[i].Stop();
				}
			}
		}else{
			mVoiceBoyObjs[selectVoiceBoyNo].Stop();
		}
	}

	// VOICEを再生中かをチェック
	public bool IsVoicePlaying( VOICE_GIRL_INDEX	_voiceIndex )
	{
		// 指定のインデックスのリストがある時。
		if((int)_voiceIndex < (int)VOICE_GIRL_INDEX.MAX_NUM)
		{
			if( !mVoiceGirlObjs[(int)_voiceIndex] )	//リストの中がnullだったら
			{
				return false;	//false;を入れる
			}
			return mVoiceGirlObjs[(int)_voiceIndex].isPlaying;	//再生していたらtrue
		}else
		{
			Debug.Log( "Over Index" );
		}
		// Out-of-range indices log and report false, as for BGM.
		return false;
	}
	
	public bool IsVoicePlaying( VOICE_BOY_INDEX	_voiceIndex )
	{
		// 指定のインデックスのリストがある時。
		if((int)_voiceIndex < (int)VOICE_BOY_INDEX.MAX_NUM)
		{
			if( !mVoiceBoyObjs[(int)_voiceIndex] )	//リストの中がnullだったら
			{
				return false;	//false;を入れる
			}
			return mVoiceBoyObjs[(int)_voiceIndex].isPlaying;	//再生していたらtrue
		}else
		{
			Debug.Log( "Over Index" );
		}
		return false;
	}

	// VOICE再生状態のフラグを設定
	public void SetVoiceFlg( bool _flg )
	{
		mVoiceFlg = _flg ? 1 : 0;					//_flgがtrueだったら1、違うなら0
		PlayerPrefs.SetInt( PREF_VOICE_FLG, mVoiceFlg );	//mVoiceFlgをPlayerPrefに保存
		PlayerPrefs.Save();									//PlayerPrefのセーブ
	}
	
	// VOICE再生状態のフラグが再生中かどうか
	public bool IsVoiceFlg()
	{
		return mVoiceFlg == 1 ? true : false;	//mVoiceFlgが1だったらtrue、違うならfalse
	}
	
	// VOICE再生状態のフラグを反転させる
	// 現在がONならOFFに、OFFならONに切り替える
	public void ReverseVoiceFlg()
	{
		mVoiceFlg = (mVoiceFlg == 0) ? 1 : 0;	//mVoiceFlgが0だったら1に、違うなら0に
		PlayerPrefs.SetInt( PREF_VOICE_FLG, mVoiceFlg );	//上の条件式によってPlayerPrefに保存
		PlayerPrefs.Save();								////PlayerPrefのセーブ
	}

	// VOICEの再生速度切り替え
	// 指定した VOICE の再生速度を変更
	// 指定したインデックスの VOICE の pitch を指定した速度に変更します。
	// 引数 parm...ピッチの操作。1基準、2倍速なら2、半分速なら0.5
	public void ChangeVoicePitch( VOICE_GIRL_INDEX _voiceIndex, float _pitch )
	{
		// Like ChangeBgmPitch, ignores voices never created, and the next play resets pitch.
		if((int)_voiceIndex < (int)VOICE_GIRL_INDEX.MAX_NUM)
		{
			if( mVoiceGirlObjs[(int)_voiceIndex] )
			{
				mVoiceGirlObjs[(int)_voiceIndex].pitch = _pitch;
			}
		}else
		{
			Debug.Log( "Over Index" );
		}
	}
	public void ChangeVoicePitch( VOICE_BOY_INDEX _voiceIndex, float _pitch )
	{
		if((int)_voiceIndex < (int)VOICE_BOY_INDEX.MAX_NUM)
		{
			if( mVoiceBoyObjs[(int)_voiceIndex] )
			{
				mVoiceBoyObjs[(int)_voiceIndex].pitch = _pitch;
			}
		}else
		{
			Debug.Log( "Over Index" );
		}
	}

	// SE再生
	// _seIndex : SE_INDEXで指定してください。
	// _loop     : bool値。ループするかどうか。
	// _setTime  : 指定した秒数の場所から再生を開始。省略した場合は0秒。
	// _volume	 : 音量を操作できます。省略した場合は最大値。
	// _pitch	 : ピッチの操作。1基準、2倍速なら2、半分速なら0.5
	// _delay    : 指定した秒数待機。
	public void SePlay( SE_INDEX 	_seIndex	, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay=0.0f )
	{
		// SEs have no wait-for-silence step, so different SEs overlap freely; each SE index owns
		// one source, so replaying the same one restarts it.
		StartCoroutine( _SePlay( _seIndex	, _loop, _setTime, _volume, _pitch, _delay ) );
	}
	
	// SE再生の処理(コルーチンでの記入)
	public IEnumerator _SePlay( SE_INDEX _seIndex, bool _loop=false, float _setTime=0.0f, float _volume=1.0f, float _pitch=1.0f, float _delay = 0.0f )
	{
		yield return new WaitForSeconds( _delay );
		
		// The flag is read after the delay, so muting SEs during the delay cancels this one.
		if(mSeFlg == 0) {
			yield break;
		}
		
		// 空だったらロードして格納
		if( !mSeObjs[(int)_seIndex] )
		{
			// Creates the source for this index on first use, as _BgmPlay does.
			mSeObjs[(int)_seIndex] = new GameObject(_seIndex.ToString()).AddComponent<AudioSource>();
			mSeObjs[(int)_seIndex].transform.parent = transform;
			mSeObjs[(int)_seIndex].clip = mSeResources[(int)_seIndex];
			// リソースを解放
			mSeResources[(int)_seIndex] = null;
		}
		
		// 指定のインデックスのリストがある時。
		if((int)_seIndex < (int)SE_INDEX.MAX_NUM)
		{
			// 指定したオーディオソースの初期化
			mSeObjs[(int)_seIndex].clip 	= mSeObjs[(int)_seIndex].clip;
			// Volume, pitch and loop are reset on every play, so a pitch set by ChangeSePitch
			// lasts only until the next SePlay of that index.
			mSeObjs[(int)_seIndex].volume 	= _volume;
			mSeObjs[(int)_seIndex].pitch 	= _pitch;
			mSeObjs[(int)_seIndex].loop 	= _loop;
			
			// 再生
			mSeObjs[(int)_seIndex].Play();
			// The start position is applied after Play, so 0.3 skips the first 0.3 s of the
			// effect.
			mSeObjs[(int)_seIndex].time 	= _setTime;
		}else
		{
			Debug.Log( "Over Index" );
		}
	}
	
	// SEを止める
	public void SeStop( SE_INDEX _seIndex = SE_INDEX.MAX_NUM )
	{
		//何も指定しない場合はいまなってるオーディオリストを全部止める
		if( _seIndex == SE_INDEX.MAX_NUM )
		{
			// No index stops every created SE immediately; SEs have no fade.
			for( int i = 0; i < mSeObjs.Length; i++)
			{
				// nullでなければ停止。
				if(mSeObjs[i]){
					mSeObjs[i].Stop();
				}
			}
		}
		//指定してる場合は指定したオーディオリストを止める
		else{
			// 指定のインデックスのリストがある時。
			if((int)_seIndex < (int)SE_INDEX.MAX_NUM)
			{
				// nullでなければ停止。
				if(mSeObjs[(int)_seIndex] && mSeObjs[(int)_seIndex].isPlaying)
				{
					// A given SE is stopped only if it is playing.
					mSeObjs[(int)_seIndex].Stop();
				}
			}else
			{
				Debug.Log( "Over Index" );
			}
		}
	}
	
	// SEを再生中かをチェック
	public bool IsSePlaying( SE_INDEX _seIndex )
	{
		// 指定のインデックスのリストがある時。
		if((int)_seIndex < (int)SE_INDEX.MAX_NUM)
		{
			if( !mSeObjs[(int)_seIndex] )	//リストの中がnullだったら
			{
				return false;	//false;を入れる
			}
			return mSeObjs[(int)_seIndex].isPlaying;	//再生していたらtrue
		}else
		{
			Debug.Log( "Over Index" );
		}
		// Out-of-range indices and SEs never created report false.
		return false;
	}

	// SE再生状態のフラグを反転させる
	// 現在がONならOFFに、OFFならONに切り替える
	public void ReverseSeFlg()
	{
		mSeFlg = ( mSeFlg == 0 )  ? 1 : 0;	//mSeFlgが0だったら1に、違うなら0に
		PlayerPrefs.SetInt( PREF_SE_FLG, mSeFlg );	//上の条件式によってPlayerPrefに保存
		PlayerPrefs.Save();							////PlayerPrefのセーブ
	}

	// SEの再生速度切り替え
	// 指定した SE の再生速度を変更
	// 指定したインデックスの SE の pitch を指定した速度に変更します。
	// 引数 parm...ピッチの操作。1基準、2倍速なら2、半分速なら0.5
	public void ChangeSePitch( SE_INDEX _seIndex, float _pitch )
	{
		if((int)_seIndex < (int)SE_INDEX.MAX_NUM)
		{
			if( mSeObjs[(int)_seIndex] )
			{
				// Only an existing source is changed; the next SePlay overwrites this pitch.
				mSeObjs[(int)_seIndex].pitch = _pitch;
			}
		}else
		{
			Debug.Log( "Over Index" );
		}
	}

	// SE再生状態のフラグを設定
	public void SetSeFlg( bool _flg )
	{
		mSeFlg = _flg ? 1 : 0;	//_flgがtrueだったら1、違うなら0
		PlayerPrefs.SetInt( PREF_SE_FLG, mSeFlg );	//mSeFlgをPlayerPrefに保存
		PlayerPrefs.Save();							//PlayerPrefのセーブ
	}

	// SE再生状態のフラグが再生中かどうか
	public bool IsSeFlg()
	{
		return mSeFlg == 1 ? true : false;	//mSeFlgが1だったらtrue、違うならfalse
	}

	public void SetSoundFlg(bool _flg){
		// Writes and saves each of the three flags in turn, so PlayerPrefs.Save runs three times.
		SetBgmFlg( _flg );
		SetSeFlg( _flg );
		SetVoiceFlg( _flg );
	}

	public bool IsSound(){
		// Reports only the BGM flag, so after SetBgmFlg(false) alone it returns false even with SE
		// and voices on.
		return IsBgmFlg();
	}
}
