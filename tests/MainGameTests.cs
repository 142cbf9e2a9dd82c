using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The main game: single play against the CPU, offline multi play.
public class MainGameTests : GameTest
{
	// Title → game select (the CPU's strength chosen in its dialog) → ball select → stage select →
	// the lane's loading screen → the game.
	private static void StartSingleGame( int frameSetting, int strength )
	{
		GameSaveData.SetPlayFrameNum( frameSetting );
		Find<Scene_Title>().ClickSingle();
		Settle();
		Scene_GameSelect select = Find<Scene_GameSelect>();
		TextMesh strengthText = (TextMesh)Wiring.Get( select, "enemyStrengthText" );
		Assert.Contains( Scene_GameSelect.EnemyStrengthTextList[GameSaveData.GetAiStrength()], strengthText.text );
		select.ClickModeNo( 1 );
		select.ClickEnemyStrength();
		select.ClickEnemyStrength( strength );
		select.ClickEnemyStrengthClose( 1 );
		Assert.Contains( Scene_GameSelect.EnemyStrengthTextList[strength], strengthText.text );
		select.ClickStartButton();
		Settle();
		AssertScene( SceneManager.SceneType.BALL_SELECT );
		Find<Scene_BallSelect>().ClickDecision();
		Settle();
		AssertScene( SceneManager.SceneType.STAGE_SELECT );
		Find<Scene_StageSelect>().ClickStageSelect( 0 );
		Find<Scene_StageSelect>().ClickDecision();
		Assert.False( DM.Instance.IsOpen() );
		LoadingScreenStart();
		Settle();
		AssertScene( SceneManager.SceneType.MAIN_GAME );
	}

	// The native-ad loading screen shows its start button after its load time; the player taps it.
	private static void LoadingScreenStart()
	{
		NativeAdManager loading = AdManager.Instance.imNativeAdParam_0.adObj;
		UnityEngine.UI.Image start = (UnityEngine.UI.Image)Wiring.Get( loading, "startButton" );
		Assert.True( Host.StepUntil( () => start.gameObject.activeSelf, 600 ) );
		loading.ClickStart();
	}

	[Fact]
	public void SingleGameAgainstTheCpuRunsEveryFrameToItsResult()
	{
		StartSingleGame( 0, (int)GameDataParams.AiStrength.VERY_STRONG );
		Assert.Equal( (int)GameDataParams.AiStrength.VERY_STRONG, GameSaveData.GetAiStrength() );
		Assert.Equal( 0, GameSaveData.GetSelectStageNo() );
		Assert.Equal( 3, SingletonCustom<MainGameManager>.Instance.FrameNum );
		Assert.Equal( 2, Bowling.Players.MemberNum );

		// Each frame: the player rolls 7 then 2; the CPU throws on its own and gets 10 on its first ball.
		int cpuThrows = 0;
		for( int frame = 0; frame < 3; ++frame )
		{
			Assert.True( Bowling.WaitForThrowWait() );
			Assert.Equal( 0, Bowling.Players.NowMemberNo );
			Bowling.Throw();
			Bowling.KnockCount( 7 );
			Assert.True( Bowling.WaitForThrowWait() );
			Assert.Equal( 0, Bowling.Players.NowMemberNo );
			Assert.Equal( 1, Bowling.Players.NowThrowNo );
			Bowling.Throw();
			Bowling.KnockCount( 2 );
			if( frame == 0 )
			{
				// The frame ends with a pin standing: the pin setter comes down and lifts it.
				Transform setter = (Transform)Wiring.Get( Wiring.Get( Bowling.Stage, "bowlingRake" ), "pinSetter" );
				Assert.True( Host.StepUntil( () => System.Array.Exists( Bowling.Stage.PinList, p => p.transform.parent == setter ), 600 ) );
			}

			// The CPU's turn: no one throws for it.
			Assert.True( Bowling.WaitForThrowWait() );
			Assert.Equal( 1, Bowling.Players.NowMemberNo );
			Assert.True( Bowling.WaitForRoll() );
			cpuThrows++;
			Bowling.KnockCount( 10 );
			if( frame == 2 )
			{
				// The last frame's strike gives the CPU two more balls.
				for( int bonus = 0; bonus < 2; ++bonus )
				{
					Assert.True( Bowling.WaitForRoll() );
					cpuThrows++;
					Bowling.KnockCount( 10 );
				}
			}
		}
		Assert.Equal( 5, cpuThrows );

		bool shown = Host.StepUntil( () => SingletonCustom<GameUiManager>.Instance.IsShowResult, 3000 );
		Assert.True( shown, "no result" );
		Assert.Equal( 27, Bowling.Score.GetTotalScore( 0 ) );
		Assert.Equal( 10 + 10 + 10 + 10 + 10 + 10 + 10 + 10 + 10, Bowling.Score.GetTotalScore( 1 ) );
		// The boards mark the CPU's strikes, and no spare was thrown.
		ScoreFrame[] frames = Object.FindObjectsOfType<ScoreFrame>();
		Assert.Contains( frames, f => System.Array.Exists( (GameObject[])Wiring.Get( f, "strikeObj" ), m => m.activeSelf ) );
		Assert.DoesNotContain( frames, f => System.Array.Exists( (GameObject[])Wiring.Get( f, "spareObj" ), m => m.activeSelf ) );

		// The result shares out.
		SingletonCustom<GameUiManager>.Instance.ClickTwitter();
		Assert.Contains( Host.OpenedUrls, u => u.StartsWith( "https://twitter.com/intent/tweet?text=" ) && u.Contains( System.Uri.EscapeDataString( Define.SHARE_TEXT ) ) );
		SingletonCustom<GameUiManager>.Instance.ClickLINE();
		Assert.Contains( Host.OpenedUrls, u => u.StartsWith( "https://line.me/R/msg/text/?" ) );
		NoErrors();
	}

	[Fact]
	public void ASoloGameKeepsItsRecordPaysPointsAndAsksOnceForAReview()
	{
		EnterGame( GameSaveData.MainGameMode.SINGLE, 1, 0 );
		for( int ball = 0; ball < 6; ++ball )
		{
			Assert.True( Bowling.WaitForThrowWait() );
			Bowling.Throw();
			Bowling.KnockCount( ball % 2 == 0 ? 5 : 3 );
		}
		Assert.True( Host.StepUntil( () => SingletonCustom<GameUiManager>.Instance.IsShowResult, 3000 ), "no result" );
		Assert.Equal( 24, GameSaveData.GetRecordScore( 3 ) );
		Assert.Equal( 12, GameSaveData.GetHavePoint() );

		// The result asks for a review; yes opens the store, and it is not asked again.
		Assert.True( Host.StepUntil( () => DM.Instance.IsOpen(), 300 ) );
		DM.Instance.ClickButton( 0 );
		Assert.Contains( Define.URL_ANDROID_STORE, Host.OpenedUrls );
		ReviewDialog.Show();
		Assert.False( DM.Instance.IsOpen() );
		NoErrors();
	}

	[Fact]
	public void HelpOpensFromThePauseAndTheBackKeyClosesItFirst()
	{
		EnterGame( GameSaveData.MainGameMode.SINGLE, 2, 0 );
		Find<Scene_MainGame>().ClickPauseButton();
		Find<PauseManager>().ClickHelpButton();
		Scene_Help help = SingletonCustom<Scene_Help>.Instance;
		Assert.True( help.IsShowHelp() );
		Host.PressKey( KeyCode.Escape );
		Host.Step();
		Assert.False( help.IsShowHelp() );
		Assert.True( SingletonCustom<GameUiManager>.Instance.IsShowPause );
		NoErrors();
	}

	[Fact]
	public void APullFromAThrowPanelRollsTheBallWhereItAimsAndAShortPullCancels()
	{
		EnterGame( GameSaveData.MainGameMode.SINGLE, 1, 0 );
		Assert.True( Bowling.WaitForThrowWait() );
		Assert.False( Bowling.Pull( 0f, 30f ) );
		Assert.True( Bowling.Ball.CheckBallState( MainBallManager.BallState.THROW_WAIT ) );

		// Pulled back to the left, the ball rolls up the lane to the right; then the other way.
		Bowling.Throw( 60f );
		Vector3 right = Bowling.Ball.GetNowTurnBall().Rigid.velocity;
		Bowling.KnockCount( 3 );
		Assert.True( Bowling.WaitForThrowWait() );
		Bowling.Throw( -60f );
		Vector3 left = Bowling.Ball.GetNowTurnBall().Rigid.velocity;
		Assert.True( right.z > 0f && right.x > 0f, right.ToString() );
		Assert.True( left.z > 0f && left.x < 0f, left.ToString() );
		NoErrors();
	}

	// A fresh game scene in the mode, with the members, as the selection scenes leave it.
	private static void EnterGame( GameSaveData.MainGameMode mode, int members, int frameSetting )
	{
		GameSaveData.SetSelectGameMode( mode );
		GameSaveData.SetMemberNum( members );
		GameSaveData.SetPlayerNum( mode == GameSaveData.MainGameMode.SINGLE ? 1 : members );
		GameSaveData.SetPlayFrameNum( frameSetting );
		GoTo( SceneManager.SceneType.MAIN_GAME );
		NoErrors();
	}

	[Fact]
	public void MultiGameTurnsPassInOrderAndEveryMemberIsAPlayer()
	{
		EnterGame( GameSaveData.MainGameMode.MULTI, 3, 0 );
		Assert.Equal( 3, Bowling.Players.MemberNum );
		// Member 0 strikes (one ball), member 1 rolls two balls, member 2 spares; then member 0 again.
		int[] expectMember = { 0, 1, 1, 2, 2, 0 };
		int[] knock = { 10, 3, 4, 6, 4, 5 };
		for( int i = 0; i < expectMember.Length; ++i )
		{
			Assert.True( Bowling.WaitForThrowWait() );
			Assert.Equal( expectMember[i], Bowling.Players.NowMemberNo );
			Assert.True( Bowling.Players.IsPlayer( Bowling.Players.NowMemberNo ) );
			Bowling.Throw();
			Bowling.KnockCount( knock[i] );
		}
		Assert.True( Bowling.WaitForThrowWait() );
		Assert.Equal( 0, Bowling.Players.NowMemberNo );
		Assert.Equal( 7, Bowling.Score.GetScoreData( 1 ).frameList[0].GetTotalScore() );
		Assert.True( Bowling.Score.GetScoreData( 2 ).frameList[0].IsSpare( 1 ) );
		NoErrors();
	}

	// Rolls a whole game for one member through the score manager of a running game.
	private static ScoreManager.ScoreData Roll( int frames, params int[] throws )
	{
		ScoreManager score = Bowling.Score;
		score.Init( 1, frames, false );
		int frame = 0, ball = 0;
		bool[] stand = Rack();
		foreach( int down in throws )
		{
			int left = down;
			for( int p = 0; p < 10 && left > 0; ++p ) if( stand[p] ) { stand[p] = false; left--; }
			score.SetScore( 0, frame, ball, (bool[])stand.Clone(), false );
			bool cleared = System.Array.TrueForAll( stand, s => !s );
			bool last = frame == frames - 1;
			if( last ? ( cleared || ( ball == 1 && score.IsCanThreeThrow( 0 ) ) ) : false ) stand = Rack();
			if( !last && ( cleared || ball == 1 ) ) { frame++; ball = 0; stand = Rack(); }
			else ball++;
		}
		return score.GetScoreData( 0 );
	}

	// Whether the first ball's leave (the standing pins, numbered 1 to 10) is a split.
	private static bool Split( params int[] standing )
	{
		bool[] stand = new bool[10];
		foreach( int p in standing ) stand[p - 1] = true;
		Bowling.Score.Init( 1, 3, false );
		Bowling.Score.SetScore( 0, 0, 0, stand, false );
		return Bowling.Score.GetScoreData( 0 ).frameList[0].IsSplit( 0 );
	}

	private static bool[] Rack()
	{
		bool[] stand = new bool[10];
		for( int i = 0; i < 10; ++i ) stand[i] = true;
		return stand;
	}

	[Fact]
	public void ScoringRules()
	{
		EnterGame( GameSaveData.MainGameMode.SINGLE, 1, 2 );
		ScoreManager score = Bowling.Score;

		// Twelve strikes make a perfect game.
		ScoreManager.ScoreData perfect = Roll( 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 );
		Assert.Equal( 300, score.GetTotalScore( 0 ) );
		Assert.Equal( 12, perfect.GetContinuousStrikeNum() );
		Assert.True( score.IsPlayFinish( 0 ) );

		// Spares count the next ball; open frames their pins.
		Roll( 10, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 );
		Assert.Equal( 150, score.GetTotalScore( 0 ) );
		Roll( 10, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0 );
		Assert.Equal( 90, score.GetTotalScore( 0 ) );
		Assert.True( score.IsPlayFinish( 0 ) );

		// The last frame's third ball comes only after a strike or a spare.
		Assert.False( score.IsCanThreeThrow( 0 ) );
		Roll( 3, 3, 4, 3, 4, 10, 10, 10 );
		Assert.Equal( 44, score.GetTotalScore( 0 ) );
		Roll( 3, 3, 4, 3, 4, 6, 4 );
		Assert.True( score.IsCanThreeThrow( 0 ) );
		Assert.False( score.IsPlayFinish( 0 ) );

		// A strike waits for its two balls before its frame counts.
		Roll( 3, 10, 3 );
		Assert.Equal( -1, score.GetTotalScore( 0 ) );

		// A split: the head pin down and a pin down between, or immediately ahead of and between,
		// two standing pins.
		Assert.True( Split( 7, 10 ) );
		Assert.True( Split( 4, 6 ) );
		Assert.True( Split( 5, 6 ) );
		Assert.True( Split( 3, 10 ) );
		Assert.False( Split( 2, 8 ) );
		Assert.False( Split( 1, 2, 4 ) );
		Assert.False( Split( 2, 4, 5, 8 ) );

		// Three fouls disqualify, and the member's game is over.
		score.Init( 1, 3, false );
		score.AddFoulCnt( 0 );
		score.AddFoulCnt( 0 );
		Assert.False( score.IsDisqualification( 0 ) );
		Assert.False( score.IsPlayFinish( 0 ) );
		score.AddFoulCnt( 0 );
		Assert.True( score.IsDisqualification( 0 ) );
		Assert.True( score.IsPlayFinish( 0 ) );
	}

	[Fact]
	public void PauseRetryRebuildsTheGame()
	{
		EnterGame( GameSaveData.MainGameMode.SINGLE, 2, 0 );
		Assert.True( Bowling.WaitForThrowWait() );
		Bowling.Throw();
		Bowling.KnockCount( 4 );
		Assert.True( Bowling.WaitForThrowWait() );
		MainGameManager before = SingletonCustom<MainGameManager>.Instance;

		Find<Scene_MainGame>().ClickPauseButton();
		Assert.True( SingletonCustom<GameUiManager>.Instance.IsShowPause );
		PauseManager pause = Find<PauseManager>();
		pause.ClickRetryButton();
		DM.Instance.ClickButton( 0 );
		Settle();
		AssertScene( SceneManager.SceneType.MAIN_GAME );
		Assert.True( before == null );
		Assert.True( Bowling.WaitForThrowWait() );
		Assert.Equal( 0, Bowling.Players.NowThrowNo );
		Assert.Equal( 0, Bowling.Score.GetScoreData( 0 ).frameList[0].ThrowNum );
		Assert.False( SingletonCustom<GameUiManager>.Instance.IsShowPause );
	}

	[Fact]
	public void SoundSettingsFromThePauseAreKept()
	{
		EnterGame( GameSaveData.MainGameMode.SINGLE, 2, 0 );
		AudioManager audio = SingletonCustom<AudioManager>.Instance;
		Assert.True( audio.IsSound() );
		Find<Scene_MainGame>().ClickPauseButton();
		Find<PauseManager>().ClickSoundButton();
		Assert.False( audio.IsSound() );
		Assert.False( audio.IsSeFlg() );
		Assert.Equal( 0, PlayerPrefs.GetInt( "PREF_BGM_FLG", 1 ) );
		Find<PauseManager>().ClickSoundButton();
		Assert.True( audio.IsSound() && audio.IsSeFlg() && audio.IsVoiceFlg() );
	}

	// Title → single → game select → ball select.
	private static void ToBallSelect( int members )
	{
		Find<Scene_Title>().ClickSingle();
		Settle();
		Find<Scene_GameSelect>().ClickModeNo( members - 1 );
		Find<Scene_GameSelect>().ClickStartButton();
		Settle();
		AssertScene( SceneManager.SceneType.BALL_SELECT );
	}

	// The ball select's button of the ball.
	private static BallSelectButton BallButton( int ballNo )
	{
		return System.Array.Find( (BallSelectButton[])Wiring.Get( Find<Scene_BallSelect>(), "ballButton" ), b => (int)Wiring.Get( b, "ballNo" ) == ballNo );
	}

	private static void ClickBallButton( int ballNo )
	{
		Host.SendMessage( BallButton( ballNo ).Button().gameObject, "OnClick" );
	}

	[Fact]
	public void BallSelectTakesAnUnlockedBallAndRefusesALockedOne()
	{
		ToBallSelect( 1 );
		Assert.False( GameSaveData.IsUnlockBall( 10 ) );
		ClickBallButton( 10 );
		Assert.Equal( 0, GameSaveData.GetSelectBallNo() );
		ClickBallButton( 3 );
		Assert.Equal( 3, GameSaveData.GetSelectBallNo() );

		// A ball the gacha gave: shown unlocked when the screen is visited again, its button set
		// up once.
		GameSaveData.SetUnlockBall( 10, true );
		Find<Scene_BallSelect>().ClickDecision();
		Settle();
		Host.PressKey( KeyCode.Escape );
		Settle();
		AssertScene( SceneManager.SceneType.BALL_SELECT );
		Assert.True( BallButton( 10 ).IsUnlock() );
		Assert.Single( ( (System.Delegate)Wiring.Get( BallButton( 10 ).Button(), "clickEvent" ) ).GetInvocationList() );
		ClickBallButton( 10 );
		Find<Scene_BallSelect>().ClickDecision();
		Settle();
		AssertScene( SceneManager.SceneType.STAGE_SELECT );
		Assert.Equal( 10, GameSaveData.GetSelectBallNo( 0 ) );

		// The lanes' page arrows turn to the second page and back.
		Scene_StageSelect stage = Find<Scene_StageSelect>();
		ScrollManager scroll = (ScrollManager)Wiring.Get( stage, "scrollManager" );
		GameObject[] arrows = (GameObject[])Wiring.Get( stage, "pageArrow" );
		Host.StepSeconds( 0.1f );
		Assert.True( !arrows[0].activeSelf && arrows[1].activeSelf );
		stage.ClickPageArrow( 1 );
		Assert.True( Host.StepUntil( () => arrows[0].activeSelf, 300 ) );
		Assert.Equal( 1, scroll.GetNowAnchorNo() );
		Assert.False( arrows[1].activeSelf );
		stage.ClickPageArrow( 0 );
		Assert.True( Host.StepUntil( () => arrows[1].activeSelf, 300 ) );
		Assert.Equal( 0, scroll.GetNowAnchorNo() );

		// The game rolls the chosen ball.
		stage.ClickDecision();
		LoadingScreenStart();
		Settle();
		AssertScene( SceneManager.SceneType.MAIN_GAME );
		Assert.True( Bowling.WaitForThrowWait() );
		Assert.Equal( 10, Bowling.Ball.GetNowTurnBall().BallNo );
	}

	[Fact]
	public void ALockedLaneOffersItsUnlockBattleAgainstTheCpu()
	{
		ToBallSelect( 1 );
		Find<Scene_BallSelect>().ClickDecision();
		Settle();
		Scene_StageSelect stage = Find<Scene_StageSelect>();
		Assert.False( GameSaveData.IsStageUnlock( 3 ) );

		stage.ClickStageSelect( 3 );
		stage.ClickDecision();
		Assert.True( DM.Instance.IsOpen() );
		DM.Instance.ClickButton( 0 );
		LoadingScreenStart();
		Settle();
		AssertScene( SceneManager.SceneType.MAIN_GAME );
		Assert.Equal( 3, GameSaveData.GetSelectStageNo() );
		Assert.Equal( 10, SingletonCustom<MainGameManager>.Instance.FrameNum );
		Assert.Equal( 2, Bowling.Players.MemberNum );
		Assert.False( Bowling.Players.IsPlayer( 1 ) );
		Assert.Equal( (int)GameDataParams.stageOpneBattleAiStrength[3], GameSaveData.GetAiStrength() );
		Assert.Equal( SingletonCustom<StageListManager>.Instance.GetStageData( 3 ).GetLaneOpenBallCpuBallNo(), GameSaveData.GetSelectBallNo( 1 ) );
	}

}
