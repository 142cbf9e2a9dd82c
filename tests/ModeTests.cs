using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The modes reached from the title: challenge stages, gacha, mini game, school series page.
public class ModeTests : GameTest
{
	private static ChallengeStage Stage { get { return SingletonCustom<ChallengeStageManager>.Instance.GetStage(); } }
	private static bool ResultShown() { return Host.StepUntil( () => SingletonCustom<GameUiManager>.Instance.IsShowResult, 1200 ); }

	// From challenge select: the stage, its description closed by the player, the game waiting for a throw.
	private static void PlayStage( int stage )
	{
		Find<Scene_ChallengeSelect>().ClickStageSelect( stage );
		Settle();
		AssertScene( SceneManager.SceneType.CHALLENGE );
		SimpleDialogBase desc = (SimpleDialogBase)Wiring.Get( Find<Scene_Challenge>(), "descDialog" );
		Assert.True( Host.StepUntil( () => desc.IsBtnActive(), 300 ) );
		Assert.False( Scene_Challenge.isGameStart );
		desc.ClickReturnButton();
		Assert.True( Host.StepUntil( () => Scene_Challenge.isGameStart, 600 ) );
		Assert.True( Bowling.WaitForThrowWait() );
	}

	// Whether challenge select shows the selected area's stage cleared.
	private static bool ClearShown( int stage )
	{
		return ( (GameObject[])Wiring.Get( Find<Scene_ChallengeSelect>(), "stageClearObj" ) )[stage].activeSelf;
	}

	// Throws that each knock down one of the split's two pins, the game still going before each.
	private static void ThrowsLeavingASplitPin( int throws )
	{
		for( int i = 0; i < throws; ++i )
		{
			Assert.True( Bowling.WaitForThrowWait() );
			Assert.False( Scene_Challenge.isGameEnd );
			Bowling.Throw();
			Bowling.Knock( World.SplitPins[0] );
		}
	}

	private static void ToChallengeSelect()
	{
		Find<Scene_Title>().ClickChallenge();
		Settle();
		AssertScene( SceneManager.SceneType.CHALLENGE_SELECT );
	}

	[Fact]
	public void EachClearTypeClearsItsStageAndEnoughClearsOpenTheNextArea()
	{
		// Three other stages of area 0 are cleared already: the four below make the seven needed.
		foreach( int s in new[] { 7, 8, 9 } ) GameSaveData.SetChallengeClearData( 0, s );
		ToChallengeSelect();
		Assert.True( ClearShown( 7 ) );
		foreach( int s in new[] { World.STAGE_DROP, World.STAGE_FALL, World.STAGE_CONTACT, World.STAGE_SPLIT } )
		{
			Assert.False( ClearShown( s ) );
			// Area 1 stays locked until the last of them: the select screen refuses it.
			Scene_ChallengeSelect select = Find<Scene_ChallengeSelect>();
			select.ClickAreaSelect( 1 );
			Assert.True( DM.Instance.IsOpen() );
			DM.Instance.ClickButton( 0 );
			Host.Step( 30 );

			PlayStage( s );
			Assert.Equal( 0, GameSaveData.GetSelectChallengeAreaNo() );
			Bowling.Throw();
			ChallengeObj target = Stage.objList[0];
			switch( Stage.clearType )
			{
				case ChallengeData.ClearType.TARGET_DROP:
					Host.SendMessage( target.gameObject, "OnTriggerEnter", Stage.transform.Find( "Floor" ).GetComponent<Collider>() );
					break;
				case ChallengeData.ClearType.TARGET_FALL:
					target.transform.SetLocalEulerAngles( 90f, 0f, 0f );
					break;
				case ChallengeData.ClearType.CONTACT_CHECK:
					Host.SendMessage( Stage.hitCheckList[0].gameObject, "OnCollisionEnter", new Collision { gameObject = Bowling.Ball.GetNowTurnBall().gameObject } );
					break;
				case ChallengeData.ClearType.SPLIT:
					Bowling.Knock( World.SplitPins );
					break;
			}
			Bowling.Knock();
			Assert.True( ResultShown() );
			Assert.True( Scene_Challenge.isStageClear, Stage.clearType.ToString() );
			Assert.True( GameSaveData.IsChallengeClear( 0, s ) );
			ChallengeResult result = Find<ChallengeResult>();
			Assert.Equal( s == World.STAGE_SPLIT, ( (GameObject)Wiring.Get( result, "areaUnlockObj" ) ).activeSelf );
			result.ClickChallengeBtn();
			Settle();
			AssertScene( SceneManager.SceneType.CHALLENGE_SELECT );
			Assert.True( ClearShown( s ) );
		}

		// Area 1 is open now.
		Find<Scene_ChallengeSelect>().ClickAreaSelect( 1 );
		Assert.False( DM.Instance.IsOpen() );
		PlayStage( World.STAGE_DROP );
		Assert.Equal( 1, GameSaveData.GetSelectChallengeAreaNo() );
		NoErrors();
	}

	[Fact]
	public void AChallengeFailsWhenItsStockOrItsTimeRunsOut()
	{
		// A split with one of its two pins left on each throw: the stock runs out, nothing is saved.
		ToChallengeSelect();
		PlayStage( World.STAGE_SPLIT );
		ThrowsLeavingASplitPin( World.CHALLENGE_STOCK );
		Assert.True( ResultShown() );
		Assert.True( Scene_Challenge.isGameEnd );
		Assert.False( Scene_Challenge.isStageClear );
		Assert.False( GameSaveData.IsChallengeClear( 0, World.STAGE_SPLIT ) );
		Find<ChallengeResult>().ClickTitleBtn();
		Settle();
		AssertScene( SceneManager.SceneType.TITLE );

		// A stage with a negative stock has no throw limit: more throws than the usual stock do not end it.
		SingletonCustom<ChallengeStageData>.Instance.GetStagePrefab( 0, World.STAGE_SPLIT ).stockNum = -1;
		ToChallengeSelect();
		PlayStage( World.STAGE_SPLIT );
		ThrowsLeavingASplitPin( World.CHALLENGE_STOCK + 1 );
		Assert.True( Bowling.WaitForThrowWait() );
		Assert.False( Scene_Challenge.isGameEnd );
		Find<Scene_Challenge>().ClickPauseBtn();
		Find<ChallengePause>().ClickTitleBtn();
		Settle();
		AssertScene( SceneManager.SceneType.TITLE );

		// A time-limited stage fails when its time is up, with no throw, and not while it is paused;
		// retry starts it again at once.
		ToChallengeSelect();
		PlayStage( World.STAGE_TIME );
		Find<Scene_Challenge>().ClickPauseBtn();
		Host.StepSeconds( World.CHALLENGE_TIME_LIMIT + 1f );
		Assert.False( Scene_Challenge.isStageFailed );
		Find<ChallengePause>().ClickReturnBtn();
		Host.StepSeconds( World.CHALLENGE_TIME_LIMIT - 1f );
		Assert.False( Scene_Challenge.isStageFailed );
		Assert.True( ResultShown() );
		Assert.True( Scene_Challenge.isStageFailed );
		Find<ChallengeResult>().ClickRetryBtn();
		Settle();
		AssertScene( SceneManager.SceneType.CHALLENGE );
		Assert.True( Host.StepUntil( () => Scene_Challenge.isGameStart && !Scene_Challenge.isStageFailed, 120 ) );
		Assert.False( ( (SimpleDialogBase)Wiring.Get( Find<Scene_Challenge>(), "descDialog" ) ).IsOpen() );
		Assert.False( SingletonCustom<GameUiManager>.Instance.IsShowResult );
		NoErrors();
	}

	[Fact]
	public void AGachaPlayCostsItsPointsAndUnlocksTheBallItGives()
	{
		Find<Scene_Title>().ClickGacha();
		Settle();
		AssertScene( SceneManager.SceneType.GACHA );
		Scene_Gacha gacha = Find<Scene_Gacha>();
		Host.StepSeconds( 1f );

		// Short of points: refused, nothing charged, no game.
		GameSaveData.SetHavePoint( gacha.PLAY_POINT - 1 );
		Find<GachaTitle>().ClickStart();
		Assert.True( DM.Instance.IsOpen() );
		Assert.Equal( gacha.PLAY_POINT - 1, GameSaveData.GetHavePoint() );
		Assert.False( SingletonCustom<GachaGameManager>.Instance.CheckGameState( GachaGameManager.GameStateType.THROW_WAIT ) );
		DM.Instance.ClickButton( 0 );
		Host.Step( 30 );

		GameSaveData.SetHavePoint( gacha.PLAY_POINT + 100 );
		Find<GachaTitle>().ClickStart();
		Assert.Equal( 100, GameSaveData.GetHavePoint() );
		int won = gacha.GetDataNo;
		Assert.True( GameSaveData.IsUnlockBall( won ) );

		// The ball hits a capsule: the result shows the ball won.
		Host.StepSeconds( 1f );
		Bowling.Throw();
		Host.SendMessage( gacha.capsuleList.GetCapsule()[0].gameObject, "OnCollisionEnter", new Collision { gameObject = Bowling.Ball.GetNowTurnBall().gameObject, contacts = new[] { new ContactPoint() } } );
		Host.StepSeconds( 2f );
		Assert.Equal( GachaSetting.EraserTable[won].name, Find<GachaDialog>().name.text );

		// Another play needs the points again: refused with 100, charged when they are there.
		GachaResult result = Find<GachaResult>();
		result.ClickRetry();
		Assert.True( DM.Instance.IsOpen() );
		DM.Instance.ClickButton( 0 );
		Host.Step( 30 );
		GameSaveData.AddHavePoint( gacha.PLAY_POINT );
		result.ClickRetry();
		Settle();
		AssertScene( SceneManager.SceneType.GACHA );
		Assert.Equal( 100, GameSaveData.GetHavePoint() );
		Assert.True( GameSaveData.IsUnlockBall( Find<Scene_Gacha>().GetDataNo ) );

		// Draws give NORMAL balls as well as rare ones.
		bool normal = false;
		for( int i = 0; i < 10 && !normal; ++i )
		{
			Find<Scene_Gacha>().SelectGetData();
			normal = GameDataParams.GetBallData( Find<Scene_Gacha>().GetDataNo ).rarity == GameDataParams.Rarity.NORMAL;
		}
		Assert.True( normal );
	}

	[Fact]
	public void AMiniGamePaysTenPointsAFallenPinAndTheCharacterRatesTheCount()
	{
		Find<Scene_Title>().ClickMiniGame();
		Settle();
		AssertScene( SceneManager.SceneType.MINI_GAME );
		Find<Scene_MiniGame>().CliclStart();
		Assert.True( Host.StepUntil( () => SingletonCustom<MiniGameManager>.Instance.CheckGameState( MiniGameManager.GameStateType.THROW_WAIT ), 60 ) );
		Bowling.Throw();
		Bowling.KnockCount( 45 );
		Assert.True( Host.StepUntil( () => GameSaveData.GetHavePoint() > 0, 600 ) );
		Assert.Equal( 450, GameSaveData.GetHavePoint() );
		Assert.Equal( "まぁまぁだな", ( (TextMesh)Wiring.Get( SingletonCustom<CharacterManager>.Instance, "wordText" ) ).text );
		NoErrors();
	}

	[Fact]
	public void TheSchoolSeriesPageOpensAStoreLink()
	{
		Find<Scene_Title>().ClickSchoolSeries();
		Settle();
		AssertScene( SceneManager.SceneType.SCHOOL_SERIES );
		Host.SendMessage( Find<Scene_SchoolSeries>().gameObject, "ClickRulerBattleBtn" );
		Host.StepSeconds( 1f );
		Assert.Contains( Host.OpenedUrls, u => u.StartsWith( "market://details?id=" ) && u.Contains( "rulerbattle" ) );
		Host.PressKey( KeyCode.Escape );
		Settle();
		AssertScene( SceneManager.SceneType.TITLE );
	}
}
