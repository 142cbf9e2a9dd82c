// The game's main scene as the host builds it: the persistent root objects with their components
// and the references the scene would set, and the prefabs that the game loads from Resources
// (scenes, UI parts, effects, ball and pins, sounds), each a blank object carrying its script, with
// the places and colliders that touch needs (the throw panels, the lane's ThrowVecCheck plane under
// the stage camera). Art and engine scenes are not here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

public static partial class World
{
	public const int STAGE_NUM = 11;
	public const int CHALLENGE_AREA_NUM = 5;
	public const int MINI_GAME_PIN_NUM = 100;
	// The project's layer that a throw's aim is read on.
	public const int THROW_VEC_CHECK_LAYER = 8;

	// The running scene's root (what the main scene holds).
	public static GameObject Root { get; private set; }

	public static Type Find( string typeName )
	{
		return Type.GetType( typeName + ", Assembly-CSharp" ) ?? Type.GetType( typeName + ", Stubs" ) ?? Type.GetType( "UnityEngine." + typeName + ", Stubs" );
	}

	// A prefab registered at the path, carrying the named scripts (wired), or null if one is missing.
	public static GameObject Prefab( string path, params string[] types )
	{
		GameObject go = Host.NewPrefab( path.Substring( path.LastIndexOf( '/' ) + 1 ) );
		foreach( string t in types ) AddPart( go, t );
		Host.RegisterResource( path, go );
		return go;
	}

	// Adds a script (as its own child object when asked with a leading '+') and wires it.
	public static Component AddPart( GameObject go, string typeName )
	{
		bool child = typeName.StartsWith( "+" );
		Type type = Find( typeName.TrimStart( '+' ) );
		if( type == null ) return null;
		GameObject target = child ? Host.NewChild( go, type.Name ) : go;
		return Wiring.Add( target, type );
	}

	//------------------------------------------------------------------
	// Build: root objects, then every prefab, then the scene starts on the next frame.
	//------------------------------------------------------------------
	public static void Build()
	{
		Lengths();
		Host.NameLayer( "ThrowVecCheck", THROW_VEC_CHECK_LAYER );
		RegisterSounds();
		GameObject main = Host.NewPrefab( "Main" );
		foreach( string t in new[] { "SceneManager", "AudioManager", "AdManager", "DM", "Scene_Help", "PointGetProduction", "CharacterManager",
			"StageListManager", "BallListManager", "TouchManager", "GlobalCameraManager", "ScreenShotManager", "PointGetManager", "NiftyNetwork",
			"ChallengeStageData", "HouseAdManager", "DebugManager" } )
		{
			AddPart( main, "+" + t );
		}
		// LoadingManager starts inactive: SceneManager.Start turns it on.
		Component loading = AddPart( main, "+LoadingManager" );
		loading.gameObject.SetActive( false );
		( (Component)Wiring.Get( loading, "loadingObject" ) ).gameObject.SetActive( false );
		Wiring.Set( Component( main, "SceneManager" ), "mLoadingManager", loading );
		WireAudio( Component( main, "AudioManager" ) );
		WireStages( Component( main, "StageListManager" ) );
		ModesRoot( main );
		OnlineRoot( main );
		// The native-ad screens' pictures and buttons are uGUI buttons.
		foreach( NativeAdManager n in main.GetComponentsInChildren<NativeAdManager>( true ) )
		{
			foreach( Component part in new Component[] { n.adTex, n.adButton } ) if( part != null ) part.gameObject.AddComponent<UnityEngine.UI.Button>();
		}
		Root = (GameObject)Object.Instantiate( main );
		Root.name = "Main";
		Prefabs();
		ModesPrefabs();
		OnlinePrefabs();
		RealTimePrefabs();
	}

	public static Component Component( GameObject go, string typeName )
	{
		Type t = Find( typeName );
		return t == null ? null : Wiring.FindInTree( go.transform, t );
	}

	// Lengths of the arrays the code indexes by a fixed count.
	private static void Lengths()
	{
		Dictionary<string, int> l = Wiring.Lengths;
		l.Clear();
		l["MainStageManager.pinAnchorList"] = 10;
		l["BallThrowUI.throwUiObj"] = 5;
		l["BallSelectManager.paramGauge"] = 5;
		l["ParamGauge.param"] = 5;
		l["BallSelectManager.rarity"] = 3;
		l["BallListManager.materialList"] = 57;
		l["BallListManager.meshList"] = 1;
		l["TimeOverProduction.text"] = 2;
		l["TurnProduction.text"] = 2;
		l["Scene_StageSelect.btnList"] = STAGE_NUM + 1;
		l["Scene_GameSelect.enemyStrengttButtonList"] = Scene_GameSelect.EnemyStrengthTextList.Length;
		l["Scene_BallSelect.ballButton"] = GameDataParams.GetBallNum();
		l["Scene_ChallengeSelect.stageClearObj"] = ChallengeData.STAGE_ONESET_NUM;
		l["DM.button"] = 2;
		l["DM.buttonText"] = 2;
		l["AppQuitDialog.btnTex"] = 2;
		l["AppQuitDialog.btnText"] = 2;

		// What the game only ever shows: the app-quit dialog (on the back key), a score frame's
		// marks (when its throws earn them).
		HashSet<string> h = Wiring.Hidden;
		h.Clear();
		foreach( string f in new[] { "AppQuitDialog.dialogAnchor", "ScoreFrame.strikeObj", "ScoreFrame.spareObj", "ScoreFrame.splitObj", "ScoreFrame.disConnectTex" } ) h.Add( f );
	}

	//------------------------------------------------------------------
	// Sounds: AudioManager's inspector lists name one clip each.
	//------------------------------------------------------------------
	private static readonly List<string> Bgm = new List<string>(), Se = new List<string>(), Girl = new List<string>(), Boy = new List<string>();

	private static void RegisterSounds()
	{
		Bgm.Clear(); Se.Clear(); Girl.Clear(); Boy.Clear();
		Type audio = Find( "AudioManager" );
		foreach( string n in Enum.GetNames( audio.GetNestedType( "BGM_INDEX" ) ) ) if( n != "MAX_NUM" ) Bgm.Add( "bgm_" + n.ToLower() );
		foreach( string n in Enum.GetNames( audio.GetNestedType( "SE_INDEX" ) ) ) if( n != "MAX_NUM" ) Se.Add( "se_" + n.ToLower() );
		foreach( string n in Enum.GetNames( audio.GetNestedType( "VOICE_GIRL_INDEX" ) ) ) if( n != "MAX_NUM" ) Girl.Add( "voice_" + n.ToLower() );
		foreach( string n in Enum.GetNames( audio.GetNestedType( "VOICE_BOY_INDEX" ) ) ) if( n != "MAX_NUM" ) Boy.Add( "voice_" + n.ToLower() );
		foreach( string n in Bgm ) Host.RegisterResource( n, new AudioClip { name = n } );
		foreach( string n in Se ) Host.RegisterResource( n, new AudioClip { name = n } );
		foreach( string n in Girl ) Host.RegisterResource( "Girl/" + n, new AudioClip { name = n } );
		foreach( string n in Boy ) Host.RegisterResource( "Boy/" + n, new AudioClip { name = n } );
	}

	private static void WireAudio( Component audio )
	{
		Wiring.Set( audio, "arrayBgmName", new List<string>( Bgm ) );
		Wiring.Set( audio, "arraySeName", new List<string>( Se ) );
		Wiring.Set( audio, "arrayVoiceGirlName", new List<string>( Girl ) );
		Wiring.Set( audio, "arrayVoiceBoyName", new List<string>( Boy ) );
	}

	//------------------------------------------------------------------
	// Stages (lanes): one prefab each, with its BGM.
	//------------------------------------------------------------------
	private static void WireStages( Component list )
	{
		Type stageData = Find( "StageData" );
		Array stages = Array.CreateInstance( stageData, STAGE_NUM );
		Type bgm = Find( "AudioManager" ).GetNestedType( "BGM_INDEX" );
		for( int i = 0; i < STAGE_NUM; ++i )
		{
			GameObject p = Host.NewPrefab( "Stage" + i );
			Component data = Wiring.Add( p, stageData );
			Wiring.Set( data, "bgm", Enum.ToObject( bgm, (int)Enum.Parse( bgm, "STAGE_AIRPORT" ) + i ) );
			Wiring.Set( data, "nameText", "レーン" + ( i + 1 ) );
			Wiring.Set( data, "laneOpenBallCpuBallNo", i % 4 );
			stages.SetValue( data, i );
		}
		Wiring.Set( list, "stageList", stages );
	}

	// Each mode's part of the scene lives in its own file (World<Mode>.cs): what it adds to the
	// root objects before they start, and the prefabs it registers.
	static partial void ModesRoot( GameObject main );
	static partial void ModesPrefabs();
	static partial void OnlineRoot( GameObject main );
	static partial void OnlinePrefabs();
	static partial void RealTimePrefabs();

	//------------------------------------------------------------------
	// Prefabs the game loads by name.
	//------------------------------------------------------------------
	private static void Prefabs()
	{
		// Scenes: the scene's script and the managers it brings.
		Prefab( "Scene_Title", "Scene_Title" );
		// The strength dialog's page shows only when it is opened.
		( (GameObject[])Wiring.Get( Prefab( "Scene_GameSelect", "Scene_GameSelect" ).GetComponent<Scene_GameSelect>(), "pageAnchor" ) )[1].SetActive( false );
		// The lanes' two pages sit at 0 and -1000, as Scene_StageSelect._Init places them.
		( (ScrollManager)Wiring.Get( Prefab( "Scene_StageSelect", "Scene_StageSelect" ).GetComponent<Scene_StageSelect>(), "scrollManager" ) ).autoScrollAnchor = new[] { Vector3.zero, new Vector3( -1000f, 0f, 0f ) };
		Prefab( "Scene_BallSelect", "Scene_BallSelect", "+BallSelectManager" );
		Prefab( "Scene_MultiModeSelect", "Scene_MultiModeSelect" );
		Prefab( "Scene_SchoolSeries", "Scene_SchoolSeries" );
		Prefab( "Scene_ChallengeSelect", "Scene_ChallengeSelect" );
		string[] game = { "+MainStageManager", "+MainBallManager", "+MainPlayerManager", "+GameUiManager" };
		Prefab( "Scene_MainGame", Join( new[] { "Scene_MainGame", "+MainGameManager", "+ScoreManager" }, game ) );
		Prefab( "Scene_Challenge", Join( new[] { "Scene_Challenge", "+ChallengeGameManager", "+ChallengeStageManager", "+ChallengePlayerManager" }, game ) );
		Prefab( "Scene_Gacha", Join( new[] { "Scene_Gacha", "+GachaGameManager" }, game ) );
		// The mini game's lane holds its hundred pins, and is wide enough for them.
		int lanePins = Wiring.Lengths["MainStageManager.pinAnchorList"];
		Wiring.Lengths["MainStageManager.pinAnchorList"] = MINI_GAME_PIN_NUM;
		GameObject miniGame = Prefab( "Scene_MiniGame", Join( new[] { "Scene_MiniGame", "+MiniGameManager" }, game ) );
		Wiring.Lengths["MainStageManager.pinAnchorList"] = lanePins;
		( (MainStageManager.LaneCollider)Wiring.Get( miniGame.GetComponentInChildren<MainStageManager>( true ), "laneCollider" ) ).center.size = new Vector3( 5f, 1f, 1f );
		Prefab( "Scene_OnlineBattle", "Scene_Online" );
		Prefab( "Scene_RoomMatch", "Scene_RoomMatch", "PhotonView" );
		Prefab( "Scene_RealTimeGame", Join( new[] { "Scene_RealTimeGame", "+RealTimeGameManager", "+TimeManager", "+IconMessageManager", "+ScoreManager" }, game ) );
		foreach( string photon in new[] { "MainBallManager", "RealTimeGameManager" } )
		{
			Type t = Find( photon );
			foreach( string scene in new[] { "Scene_MainGame", "Scene_Challenge", "Scene_Gacha", "Scene_MiniGame", "Scene_RealTimeGame" } )
			{
				GameObject p = (GameObject)Resources.Load( scene );
				Component c = t == null || p == null ? null : Wiring.FindInTree( p.transform, t );
				if( c != null && c.GetComponent<PhotonView>() == null ) c.gameObject.AddComponent<PhotonView>();
			}
		}

		// The lanes' pins stand in the usual triangle, above the lane. The stage camera looks down the
		// lane from behind and above the ball, under its root; a throw's aim is read on the lane's
		// ThrowVecCheck plane.
		foreach( string scene in new[] { "Scene_MainGame", "Scene_Challenge", "Scene_Gacha", "Scene_MiniGame", "Scene_RealTimeGame" } )
		{
			GameObject p = (GameObject)Resources.Load( scene );
			Component stage = p == null ? null : Wiring.FindInTree( p.transform, Find( "MainStageManager" ) );
			if( stage == null ) continue;
			Transform[] pins = (Transform[])Wiring.Get( stage, "pinAnchorList" );
			for( int i = 0, row = 0, col = 0; i < pins.Length; ++i )
			{
				pins[i].localPosition = new Vector3( ( col - row * 0.5f ) * 0.3f, 1f, -5f + row * 0.26f );
				if( ++col > row ) { row++; col = 0; }
			}
			Transform camera = ( (Camera)Wiring.Get( stage, "stageCamera" ) ).transform;
			camera.SetParent( (Transform)Wiring.Get( stage, "stageCameraRoot" ), false );
			camera.localPosition = new Vector3( 0f, 2f, -3f );
			camera.localEulerAngles = new Vector3( 30f, 0f, 0f );
			GameObject aim = Host.NewChild( ( (MainStageManager.LaneCollider)Wiring.Get( stage, "laneCollider" ) ).center.gameObject, "ThrowVecCheck" );
			aim.layer = THROW_VEC_CHECK_LAYER;
			aim.AddComponent<BoxCollider>().size = new Vector3( 20f, 0f, 100f );
		}

		// UI parts
		// The throw UI: the throw-type panels in a row along the bottom of the UI camera's view, the
		// ball-move touch area above them, each with its collider.
		BallThrowUI throwUi = Prefab( "UI/BallThrowUI", "BallThrowUI" ).GetComponent<BallThrowUI>();
		BallThrowUI.ThrowUiObj[] panels = (BallThrowUI.ThrowUiObj[])Wiring.Get( throwUi, "throwUiObj" );
		for( int i = 0; i < panels.Length; ++i )
		{
			panels[i].typeObj.transform.localPosition = new Vector3( ( i - panels.Length / 2 ) * 1.1f, -3.5f, 3f );
			panels[i].typeObj.AddComponent<BoxCollider>();
		}
		GameObject area = (GameObject)Wiring.Get( throwUi, "ballMoveTouchArea" );
		area.transform.localPosition = new Vector3( 0f, -2f, 0f );
		area.AddComponent<BoxCollider>().size = new Vector3( 5.6f, 1.6f, 1f );
		Prefab( "UI/ScoreBoard/ScoreBoard", "ScoreBoard" );
		Prefab( "UI/ScoreBoard/ScoreBoardFull", "ScoreBoard" );
		Prefab( "UI/ScoreBoard/ScoreFrame", "ScoreFrame" );
		Prefab( "UI/ScoreBoard/ScoreFrameLast", "ScoreFrame" );
		Prefab( "UI/ScoreBoard/UserDataFrame", "UserDataFrame" );
		Prefab( "UI/PauseManager", "PauseManager" );
		Prefab( "UI/ChallengePause", "ChallengePause" );
		Prefab( "UI/ChallengeResult", "ChallengeResult" );
		Prefab( "UI/Result/ResultManager", "ResultManager" );
		Prefab( "UI/Result/ResultScoreBoardFull", "ResultScoreBoardFull" );
		Prefab( "UI/Result/ResultPlayerRank", "ResultPlayerRank" );
		Prefab( "UI/Result/ResultUserDataFrame", "UserDataFrame" );
		Prefab( "RealTimeResultManager", "RealTimeResultManager", "PhotonView" );
		Prefab( "RealTimeResultPlayerRank", "RealTimeResultPlayerRank" );
		Prefab( "PointEffect" );

		// Effects
		Prefab( "Effect/GameSetEffect", "GameSetEffect" );
		Prefab( "Effect/StartEffect", "StartEffect" );
		Prefab( "Effect/BallEffect/BallHitEffect", "ParticleSystem" );
		foreach( string e in new[] { "WinEffect", "LoseEffect", "DrawEffect" } ) Prefab( "Effect/Result/" + e );
		Prefab( "GutterEffect", "GutterEffect" );
		foreach( string e in new[] { "StrikeEffect", "PerfectEffect", "SpareEffect", "SplitEffect", "MissEffect" } ) Prefab( e, "ThrowResultEffect" );

		// Ball and pins, offline and networked
		foreach( string path in new[] { "Object/BowlingBall", "BowlingBall_RT" } )
		{
			GameObject ball = Prefab( path, "Rigidbody", "SphereCollider", "BallScript" );
			ball.tag = "Ball";
			if( path.EndsWith( "_RT" ) ) { ball.AddComponent<PhotonView>(); ball.AddComponent<PhotonTransformView>(); }
		}
		foreach( string path in new[] { "Object/BowlingPin", "BowlingPin_RT" } )
		{
			GameObject pin = Prefab( path, "MeshRenderer", "Rigidbody", "BoxCollider", "BowlingPinScript" );
			pin.tag = "BowlingPin";
			if( path.EndsWith( "_RT" ) ) pin.AddComponent<PhotonView>();
		}
	}

	private static string[] Join( string[] a, string[] b )
	{
		string[] r = new string[a.Length + b.Length];
		a.CopyTo( r, 0 );
		b.CopyTo( r, a.Length );
		return r;
	}
}
