// The modes' part of the scene: the challenge areas and their stage prefabs, the gacha's capsules.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class World
{
	// The stages every challenge area holds, in order: one of each clear type, then a time-limited
	// stage. The rest of an area's ten names have no prefab.
	public const int STAGE_DROP = 0, STAGE_FALL = 1, STAGE_CONTACT = 2, STAGE_SPLIT = 3, STAGE_TIME = 4;
	public const int CHALLENGE_STOCK = 2;
	public const float CHALLENGE_TIME_LIMIT = 5f;

	// Split stages leave the 7 and 10 pins standing.
	public static readonly int[] SplitPins = { 6, 9 };

	static partial void ModesRoot( GameObject main )
	{
		Wiring.Lengths["ChallengeStageManager.pinAnchorList"] = 10;
		Wiring.Lengths["Scene_Gacha.capsulePrefab"] = 0;
		Wiring.Lengths["StartEffect.text"] = 5;
		// The character's fog effect (the mini game's best result shows it) holds its particles.
		GameObject fog = Host.NewChild( (GameObject)Wiring.Get( main.GetComponentInChildren<CharacterManager>( true ), "foggyEffect" ), "Foggy" );
		fog.AddComponent<ParticleSystem>();
		fog.AddComponent<ParticleScaler>();

		ChallengeStageData data = main.GetComponentInChildren<ChallengeStageData>( true );
		data.stageList = new ChallengeStageData.AreaList[CHALLENGE_AREA_NUM];
		for( int a = 0; a < CHALLENGE_AREA_NUM; ++a )
		{
			data.stageList[a].stagePrefabName = new string[ChallengeData.STAGE_ONESET_NUM];
			for( int s = 0; s < ChallengeData.STAGE_ONESET_NUM; ++s ) data.stageList[a].stagePrefabName[s] = "Stage" + s;
		}
	}

	static partial void ModesPrefabs()
	{
		// The split stages' pins stand where the main lane's do.
		GameObject challenge = (GameObject)Resources.Load( "Scene_Challenge" );
		Transform[] lane = (Transform[])Wiring.Get( challenge.GetComponentInChildren<MainStageManager>( true ), "pinAnchorList" );
		Transform[] split = (Transform[])Wiring.Get( challenge.GetComponentInChildren<ChallengeStageManager>( true ), "pinAnchorList" );
		for( int i = 0; i < split.Length; ++i ) split[i].localPosition = lane[i].localPosition;
		// The stage's description dialog starts closed.
		( (SimpleDialogBase)Wiring.Get( challenge.GetComponent<Scene_Challenge>(), "descDialog" ) ).GetDialog().SetActive( false );

		// The table-tennis ball the challenge's player manager still holds is a rendered sphere.
		GameObject ball = challenge.GetComponentInChildren<ChallengePlayerManager>( true ).GetBall().gameObject;
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<SphereCollider>();

		for( int s = STAGE_DROP; s <= STAGE_TIME; ++s )
		{
			ChallengeStage stage = ChallengeStagePrefab( s );
			for( int a = 0; a < CHALLENGE_AREA_NUM; ++a ) Host.RegisterResource( "Stage/Area" + a + "/Stage" + s, stage );
		}

		Scene_Gacha gacha = ( (GameObject)Resources.Load( "Scene_Gacha" ) ).GetComponent<Scene_Gacha>();
		// The draw that gives NORMAL balls as well as rare ones.
		gacha.rareBall = GachaBall.ColorType.SILVER;
		for( int i = 0; i < ( (GameObject[])Wiring.Get( gacha.capsuleList, "capsulePos" ) ).Length; ++i )
		{
			GameObject capsule = Host.NewPrefab( "Capsule" + i );
			capsule.AddComponent<Rigidbody>();
			gacha.capsulePrefab.Add( Wiring.Add<GachaCapsule>( capsule ) );
			Wiring.Set( gacha.capsulePrefab[i], "Rigid", capsule.GetComponent<Rigidbody>() );
		}
		// The lamps take the colour of the capsule kind hit.
		Wiring.Set( gacha.GetComponentInChildren<GachaLampAnimation>( true ), "colorList", new Color[gacha.capsulePrefab.Count] );
	}

	// A stage: its target (an object on the desk), a contact check, and the floor below the desk.
	private static ChallengeStage ChallengeStagePrefab( int s )
	{
		GameObject go = Host.NewPrefab( "Stage" + s );
		ChallengeStage stage = go.AddComponent<ChallengeStage>();
		stage.clearType = s == STAGE_TIME ? ChallengeData.ClearType.TARGET_DROP : (ChallengeData.ClearType)s;
		stage.stockNum = CHALLENGE_STOCK;
		stage.clearNeedNum = 1;
		stage.clearConditions = stage.clearType.ToString();
		GameObject target = Host.NewChild( go, "Target" );
		target.tag = "Target";
		target.AddComponent<Rigidbody>().isKinematic = true;
		stage.objList.Add( target.AddComponent<ChallengeObj>() );
		GameObject hit = Host.NewChild( go, "ContactCheck" );
		hit.tag = "Target";
		hit.AddComponent<BoxCollider>();
		stage.hitCheckList.Add( hit.AddComponent<ChallengeHitCheck>() );
		GameObject floor = Host.NewChild( go, "Floor" );
		floor.tag = "Floor";
		floor.AddComponent<BoxCollider>().isTrigger = true;
		if( stage.clearType == ChallengeData.ClearType.SPLIT ) foreach( int p in SplitPins ) stage.isPin[p] = true;
		if( s == STAGE_TIME )
		{
			stage.playType = ChallengeData.PlayType.LIMIT_TIME;
			go.AddComponent<TimeLimitGameOver>()._fTerminateTime = CHALLENGE_TIME_LIMIT;
		}
		return stage;
	}
}
