using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The main game: single play against the CPU, offline multi play.
public class MainGameTests : GameTest
{
	// Title → game select → ball select → stage select → the lane's loading screen → the game.
	private static void StartSingleGame( int frameSetting )
	{
		GameSaveData.SetPlayFrameNum( frameSetting );
		Find<Scene_Title>().ClickSingle();
		Settle();
		Scene_GameSelect select = Find<Scene_GameSelect>();
		select.ClickModeNo( 1 );
		select.ClickStartButton();
		Settle();
		AssertScene( SceneManager.SceneType.BALL_SELECT );
		Find<Scene_BallSelect>().ClickDecision();
		Settle();
		AssertScene( SceneManager.SceneType.STAGE_SELECT );
		Find<Scene_StageSelect>().ClickStageSelect( 0 );
		Find<Scene_StageSelect>().ClickDecision();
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
		StartSingleGame( 0 );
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
		NoErrors();
	}
}
