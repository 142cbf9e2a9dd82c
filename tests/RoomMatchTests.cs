using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Room match and the real-time game over Photon: this client and other players the host adds.
public class RoomMatchTests : GameTest
{
	private static Scene_RoomMatch ToRoomMatch()
	{
		PlayerPrefs.SetInt( "DEFINE_SIGN_UP", 1 );
		Find<Scene_Title>().ClickMulti();
		Settle();
		Find<Scene_MultiModeSelect>().ClickOnLine();
		Settle();
		AssertScene( SceneManager.SceneType.ROOM_MATCH );
		Assert.True( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.REAL_TIME ) );
		return Find<Scene_RoomMatch>();
	}

	// Creates a room for two with 3 frames; returns its six-digit ID.
	private static string CreateRoom( Scene_RoomMatch room )
	{
		room.ClickSelectCreateBtn();
		room.ClickPlayerNum( 2 );
		room.ClickFrameNum( 0 );
		room.ClickModeSet();
		Host.Step( 3 );
		Assert.True( PhotonNetwork.room != null );
		Assert.True( PhotonNetwork.isMasterClient );
		return PhotonNetwork.room.Name;
	}

	[Fact]
	public void ACreatedRoomFillsAndTheMasterStartsTheRealTimeGame()
	{
		Scene_RoomMatch room = ToRoomMatch();
		string id = CreateRoom( room );
		Assert.Matches( "^[0-9]{6}$", id );
		Assert.Equal( 1, Scene_RoomMatch.playerDataList.Count );
		Assert.Equal( 0, Scene_RoomMatch.GetPlayerIndex() );

		// Another player joins by the ID: the room is full, the master starts the game.
		Host.PhotonAddPlayer( "Rival區初心者區3", id );
		Host.Step( 2 );
		Assert.Equal( 2, Scene_RoomMatch.playerDataList.Count );
		Assert.Equal( "Rival", Scene_RoomMatch.playerDataList[1].name );
		Assert.Equal( 3, Scene_RoomMatch.playerDataList[1].ball );
		Assert.False( PhotonNetwork.room.IsOpen );
		Assert.Contains( Host.PhotonSentRpcs, r => r.method == "Ready" && r.target == PhotonTargets.All );
		Host.StepSeconds( 5 );
		Settle();
		AssertScene( SceneManager.SceneType.REAL_TIME_GAME );
		Assert.Equal( 2, GameSaveData.GetMemberNum() );
	}

	[Fact]
	public void JoiningAMissingOrFullRoomIsRefusedWithTheGamesMessage()
	{
		Scene_RoomMatch room = ToRoomMatch();
		TextMesh text = (TextMesh)Wiring.Get( DM.Instance, "dialogText" );

		room.ClickSelectJoinBtn();
		( (InputFieldCustom)Wiring.Get( room, "idInput" ) ).Text = "123456";
		room.ClickJoinBtn();
		Host.Step( 3 );
		Assert.True( DM.Instance.IsOpen() );
		Assert.Equal( "IDが間違っています！", text.text );
		Assert.Null( PhotonNetwork.room );
		DM.Instance.ClickButton( 0 );

		Host.PhotonCreateRemoteRoom( "555555", 2, "Owner" );
		Host.PhotonAddPlayer( "Second", "555555" );
		( (InputFieldCustom)Wiring.Get( room, "idInput" ) ).Text = "555555";
		room.ClickJoinBtn();
		Host.Step( 3 );
		Assert.Equal( "満室で入れません！", text.text );
		Assert.Null( PhotonNetwork.room );
	}

	// Two players in a room, the real-time game loaded; the other player's ball and pins arrive
	// over the network and its client reports loaded, so the game starts.
	private static PhotonPlayer StartRealTimeGame()
	{
		Scene_RoomMatch room = ToRoomMatch();
		string id = CreateRoom( room );
		PhotonPlayer rival = Host.PhotonAddPlayer( "Rival", id );
		Host.Step( 2 );
		Host.StepSeconds( 5 );
		Settle();
		AssertScene( SceneManager.SceneType.REAL_TIME_GAME );

		Host.PhotonInstantiateFor( rival, "BowlingBall_RT", Vector3.zero, Quaternion.identity );
		for( int i = 0; i < 10; ++i )
		{
			GameObject pin = Host.PhotonInstantiateFor( rival, "BowlingPin_RT", Vector3.zero, Quaternion.identity );
			Host.PhotonDeserialize( pin.GetComponent<BowlingPinScript>(), false, i );
		}
		Host.Step( 3 );
		Host.PhotonReceiveRpc( RealTimeGameManager.Instance.photonView, "ConfirmLoad" );
		Assert.True( Bowling.WaitForThrowWait(), "the game did not start" );
		NoErrors();
		return rival;
	}

	private static RealTimeGameManager.GameStateType State { get { return RealTimeGameManager.Instance.GameState; } }

	[Fact]
	public void AThrowsResultGoesToEveryPlayerAndTheTurnPasses()
	{
		StartRealTimeGame();
		// The master counts down once, however many frames the countdown takes.
		Host.StepSeconds( 1f );
		Assert.Single( Host.PhotonSentRpcs, r => r.method == "StartCountdown" );
		Assert.Equal( 0, Bowling.Players.NowMemberNo );
		Assert.True( Bowling.Players.IsPlayer( 0 ) );
		Assert.False( Bowling.Players.IsPlayer( 1 ) );

		// This client's strike: the state changes go through the server to every player.
		Bowling.Throw();
		Bowling.KnockCount( 10 );
		Assert.True( Host.StepUntil( () => Bowling.Players.NowMemberNo == 1, 1200 ) );
		Assert.Contains( Host.PhotonSentRpcs, r => r.method == "ChangeState_RPC" && r.target == PhotonTargets.AllViaServer
			&& (int)r.args[0] == (int)RealTimeGameManager.GameStateType.THROW_RESULT );
		Assert.True( Bowling.Score.GetScoreData( 0 ).frameList[0].IsStrike( 0 ) );
		Assert.Equal( 0, Bowling.Players.NowThrowNo );
		NoErrors();
	}

	// The other player's throw, as its client reports it to everyone: the roll, the result, then
	// the next throw or, after the last, the end.
	private static void RivalThrow()
	{
		PhotonView view = RealTimeGameManager.Instance.photonView;
		Host.PhotonReceiveRpc( view, "ChangeState_RPC", (int)RealTimeGameManager.GameStateType.OBJ_STOP_WAIT, null, false, false );
		Host.Step( 2 );
		Host.PhotonReceiveRpc( view, "ChangeState_RPC", (int)RealTimeGameManager.GameStateType.THROW_RESULT, null, false, false );
		Host.Step( 2 );
		if( RealTimeGameManager.Instance.CheckGameEnd() ) Host.PhotonReceiveRpc( view, "End" );
		else Host.PhotonReceiveRpc( view, "ChangeState_RPC", (int)RealTimeGameManager.GameStateType.LANE_RESET, null, false, false );
		Host.Step( 2 );
	}

	// Steps until it is someone's turn to throw.
	private static void WaitTurn()
	{
		Assert.True( Host.StepUntil( () => State == RealTimeGameManager.GameStateType.THROW_WAIT, 2400 ), "no turn" );
	}

	[Fact]
	public void ATimeOutIsAFoulAndThreeFoulsDisqualify()
	{
		StartRealTimeGame();
		// This client never throws: each of its balls times out, and the other player throws.
		for( int turn = 0; turn < 8 && !ScoreManager.Instance.IsDisqualification( 0 ); ++turn )
		{
			WaitTurn();
			if( Bowling.Players.NowMemberNo == 1 )
			{
				RivalThrow();
				continue;
			}
			int fouls = ScoreManager.Instance.GetFoulCnt( 0 );
			Assert.True( Host.StepUntil( () => ScoreManager.Instance.GetFoulCnt( 0 ) == fouls + 1, 1200 ), "no foul" );
			Assert.Equal( 0, Bowling.Score.GetScoreData( 0 ).frameList[0].GetFallNum( 0 ) );
			Assert.Contains( Host.PhotonSentRpcs, r => r.method == "AddFoulCnt" && r.target == PhotonTargets.Others );
			Host.StepUntil( () => State != RealTimeGameManager.GameStateType.THROW_WAIT, 600 );
		}
		Assert.True( ScoreManager.Instance.IsDisqualification( 0 ) );
		Assert.True( ScoreManager.Instance.IsPlayFinish( 0 ) );
		NoErrors();
	}

	[Fact]
	public void APlayerWhoLeavesIsPassedAndTheMatchEndsWithAResult()
	{
		PhotonPlayer rival = StartRealTimeGame();
		Host.PhotonRemovePlayer( rival );
		Host.Step( 2 );
		Assert.False( Scene_RoomMatch.playerDataList[1].connect );
		Assert.True( ScoreManager.Instance.IsPlayFinish( 1 ) );

		// This client bowls its three frames; the one who left is passed.
		int throws = 0;
		while( !SingletonCustom<GameUiManager>.Instance.IsShowResult && throws < 12 )
		{
			Assert.True( Host.StepUntil( () => SingletonCustom<GameUiManager>.Instance.IsShowResult
				|| ( Bowling.Players.NowMemberNo == 0 && State == RealTimeGameManager.GameStateType.THROW_WAIT ), 3600 ), "stuck" );
			if( SingletonCustom<GameUiManager>.Instance.IsShowResult ) break;
			Bowling.Throw();
			Bowling.KnockCount( 10 );
			throws++;
			Host.StepUntil( () => State != RealTimeGameManager.GameStateType.THROW_WAIT, 600 );
		}
		Assert.True( Host.StepUntil( () => SingletonCustom<GameUiManager>.Instance.IsShowResult, 3600 ) );
		Assert.Equal( 90, ScoreManager.Instance.GetTotalScore( 0 ) );
		Assert.NotNull( Object.FindObjectOfType<RealTimeResultManager>() );
		NoErrors();
	}

	// The game played out: both players' throws, as in a real match; with `foul`, this client's
	// first ball times out.
	private static RealTimeResultManager PlayToResult( bool foul = false )
	{
		StartRealTimeGame();
		while( !SingletonCustom<GameUiManager>.Instance.IsShowResult )
		{
			Assert.True( Host.StepUntil( () => SingletonCustom<GameUiManager>.Instance.IsShowResult || State == RealTimeGameManager.GameStateType.THROW_WAIT, 3600 ), "stuck" );
			if( SingletonCustom<GameUiManager>.Instance.IsShowResult ) break;
			if( Bowling.Players.NowMemberNo == 1 )
			{
				RivalThrow();
				continue;
			}
			if( foul )
			{
				foul = false;
				Assert.True( Host.StepUntil( () => ScoreManager.Instance.GetFoulCnt( 0 ) == 1, 1200 ), "no foul" );
			}
			else
			{
				Bowling.Throw();
				Bowling.KnockCount( 10 );
			}
			Host.StepUntil( () => State != RealTimeGameManager.GameStateType.THROW_WAIT, 600 );
		}
		RealTimeResultManager result = Find<RealTimeResultManager>();
		Host.StepSeconds( 1 );
		return result;
	}

	[Fact]
	public void BothAskingForARematchPlaysAgain()
	{
		RealTimeResultManager result = PlayToResult();
		result.ClickRetryButton();
		Host.PhotonReceiveRpc( result.photonView, "Rematch", 1 );
		Host.StepSeconds( 35 );
		Settle();
		AssertScene( SceneManager.SceneType.REAL_TIME_GAME );
		Assert.Equal( 2, Scene_RoomMatch.playerDataList.Count );
		Assert.Null( Object.FindObjectOfType<RealTimeResultManager>() );
	}

	[Fact]
	public void LeavingTheResultGoesBackToTheRoomMatch()
	{
		RealTimeResultManager result = PlayToResult( true );
		// The score view moves the board's foul marks onto its total: one foul, one mark.
		result.ClickChangeShowData();
		GameObject[] marks = (GameObject[])Wiring.Get( ScoreManager.Instance.GetBoard( 0 ).TotalScoreFrame, "foulTexList" );
		Assert.Single( marks, m => m.activeSelf );
		result.ClickLobbyButton();
		Settle();
		AssertScene( SceneManager.SceneType.ROOM_MATCH );
		Assert.Equal( ConnectionState.Disconnected, PhotonNetwork.connectionState );
	}
}
