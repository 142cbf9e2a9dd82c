using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The online rival battle over the NCMB stand-in: sign-up and login, finding a rival, the NETWORK
// game and its result on the backend, the daily limit, the ranking.
public class OnlineTests : GameTest
{
	private static NiftyNetwork Net { get { return SingletonCustom<NiftyNetwork>.Instance; } }

	private static OnlineMain MainScreen( Scene_Online online ) { return (OnlineMain)Wiring.Get( online, "onlineMain" ); }

	private static bool Shown( object dialog ) { return ( (GameObject)Wiring.Get( dialog, "Frame" ) ).activeSelf; }

	// Title → multi mode select → the online battle (through the sign-up question when not signed up).
	private static Scene_Online EnterOnline()
	{
		Find<Scene_Title>().ClickMulti();
		Settle();
		Find<Scene_MultiModeSelect>().ClickOnLine();
		if( DM.Instance.IsOpen() ) DM.Instance.ClickButton( 0 );
		Settle();
		AssertScene( SceneManager.SceneType.ONLINE_BATTLE );
		return Find<Scene_Online>();
	}

	// Signs the player up through the profile screen; the main screen then waits for a search.
	private static Scene_Online SignUp()
	{
		Scene_Online online = EnterOnline();
		Assert.Equal( Scene_Online.STATE_TYPE.PROFILE, online.StateType );
		( (InputFieldCustom)Wiring.Get( online, "nameInput" ) ).Text = "Me";
		online.ClickProfileDecide();
		Host.StepSeconds( 1f );
		Assert.Equal( OnlineMain.STATE_TYPE.NONE, MainScreen( online ).StateType );
		return online;
	}

	private static string DayKey()
	{
		return "DEFINE_BATTLE_NUM_" + Net.GetClock().ToString( "yyyy/MM/dd" );
	}

	[Fact]
	public void SignUpWritesTheProfileAndALaterLoginReadsItBack()
	{
		Scene_Online online = EnterOnline();
		Assert.Equal( Scene_Online.STATE_TYPE.PROFILE, online.StateType );
		// No name: a dialog asks for one and nothing is written.
		online.ClickProfileDecide();
		Assert.True( DM.Instance.IsOpen() );
		DM.Instance.ClickButton( 0 );
		Host.Step();

		( (InputFieldCustom)Wiring.Get( online, "nameInput" ) ).Text = "Me";
		online.ClickProfileNext( (int)Scene_Online.PROFILE_ITEM.AGE );
		online.ClickProfilePrev( (int)Scene_Online.PROFILE_ITEM.CLUB );
		online.ClickProfileAchieve1();
		( (OnlineAchieveList)Wiring.Get( online, "achieveList" ) ).ClickList( 2 );
		online.ClickProfileDecide();
		Host.Step( 3 );
		List<Dictionary<string, object>> rows = Host.NcmbRows( "user" );
		Assert.Single( rows );
		Dictionary<string, object> row = rows[0];
		Assert.Equal( "Me", row["userName"] );
		Assert.Equal( 1L, row["age"] );
		Assert.Equal( (long)OnlineUserData.ClubList.Length - 1, row["club"] );
		Assert.Equal( 2L, row["achieve1"] );
		Assert.Equal( 0L, row["battleWin"] );
		Assert.Equal( 1, PlayerPrefs.GetInt( "DEFINE_SIGN_UP" ) );
		Assert.Equal( row["objectId"], Net.GetUserId() );
		Assert.Equal( Scene_Online.STATE_TYPE.MAIN, online.StateType );
		NoErrors();

		// Another start of the app, coming back to the scene (once signed up, the multi mode
		// select leads to the room match; a game's result leads here): the backend is off line,
		// the login fails and leads to the title.
		Host.NcmbLogOut();
		Host.PressKey( KeyCode.Escape );
		Settle();
		AssertScene( SceneManager.SceneType.TITLE );

		// The room match, where the multi mode select now leads, shows the signed-up name.
		Find<Scene_Title>().ClickMulti();
		Settle();
		Find<Scene_MultiModeSelect>().ClickOnLine();
		Settle();
		AssertScene( SceneManager.SceneType.ROOM_MATCH );
		Scene_RoomMatch room = Find<Scene_RoomMatch>();
		room.ClickSelectCreateBtn();
		room.ClickPlayerNum( 2 );
		room.ClickModeSet();
		Host.Step( 3 );
		Assert.Equal( "Me", Scene_RoomMatch.playerDataList[0].name );
		GoTo( SceneManager.SceneType.TITLE );

		Host.NcmbOnline = false;
		GoTo( SceneManager.SceneType.ONLINE_BATTLE );
		online = Find<Scene_Online>();
		Host.Step( 5 );
		Assert.True( Shown( online.accessFailedDialog ) );
		Assert.Equal( OnlineAccessFailedDialog.FAILED_TYPE.TITLE, online.accessFailedDialog.failedType );
		online.accessFailedDialog.ClickHide();
		Settle();
		AssertScene( SceneManager.SceneType.TITLE );

		// On line again: the account kept on the device logs in and fills the player's data.
		Host.NcmbOnline = true;
		GoTo( SceneManager.SceneType.ONLINE_BATTLE );
		online = Find<Scene_Online>();
		Host.Step( 5 );
		Assert.Equal( "Me", online.myData.name );
		Assert.Equal( 1, online.myData.age );
		Assert.Equal( 2, online.myData.achieve1 );
		Assert.Equal( row["objectId"], Net.myData.userId );
		Assert.Equal( row["objectId"], Net.GetUserId() );
		Assert.Single( Host.NcmbRows( "user" ) );
		NoErrors();
	}

	[Fact]
	public void ARivalIsFoundAmongOtherUsersAndTheGameAgainstItsAiIsCountedOnTheBackend()
	{
		GameSaveData.SetPlayFrameNum( 0 );
		Scene_Online online = SignUp();
		OnlineMain main = MainScreen( online );

		// No other user: the search fails and the main screen waits again.
		main.ClickFind();
		Host.Step( 5 );
		Assert.Equal( OnlineMain.STATE_TYPE.NONE, main.StateType );
		Assert.True( Shown( online.accessFailedDialog ) );
		online.accessFailedDialog.ClickHide();

		string rivalId = Host.NcmbSignUp( "Rival", "pw", new Dictionary<string, object> { { "address", 12 }, { "battleWin", 3 }, { "tactics", 1 } } );
		main.ClickFind();
		Host.Step( 5 );
		Assert.Equal( OnlineMain.STATE_TYPE.APPEAR_RIVAL, main.StateType );
		Assert.Equal( "Rival", online.rivalData.name );
		Assert.Equal( 12, online.rivalData.address );
		Assert.Equal( rivalId, Net.rivalData.userId );

		// The map and the VS show, then the game: the player and the rival's AI.
		Assert.True( Host.StepUntil( () => Scene.GetFadeFlg(), 60 * 15 ) );
		Settle();
		AssertScene( SceneManager.SceneType.MAIN_GAME );
		Assert.True( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.NETWORK ) );
		Assert.Equal( 2, Bowling.Players.MemberNum );
		Assert.False( Bowling.Players.IsPlayer( 1 ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( DayKey() ) );

		// Each frame the player rolls 1 and 1; the AI throws by itself and strikes: a loss.
		for( int frame = 0; frame < 3; ++frame )
		{
			for( int ball = 0; ball < 2; ++ball )
			{
				Assert.True( Bowling.WaitForThrowWait() );
				Assert.Equal( 0, Bowling.Players.NowMemberNo );
				Bowling.Throw();
				Bowling.KnockCount( 1 );
			}
			for( int ball = 0; ball < ( frame == 2 ? 3 : 1 ); ++ball )
			{
				Assert.True( Bowling.WaitForRoll() );
				Assert.Equal( 1, Bowling.Players.NowMemberNo );
				Bowling.KnockCount( 10 );
			}
		}
		Assert.True( Host.StepUntil( () => SingletonCustom<GameUiManager>.Instance.IsShowResult, 3000 ), "no result" );
		Assert.Equal( (int)NiftyNetwork.BATTLE_RESULT.LOSE, PlayerPrefs.GetInt( OnlineMain.DEFINE_BATTLE_RESULT ) );
		NoErrors();

		// Back to the online battle: the loss is counted on the player's row, not the rival's.
		Host.StepSeconds( 1f );
		Find<ResultManager>().ClickReturnButton();
		Settle();
		AssertScene( SceneManager.SceneType.ONLINE_BATTLE );
		Host.Step( 10 );
		Dictionary<string, object> me = Host.NcmbRows( "user" ).Find( r => (string)r["userName"] == "Me" );
		Assert.Equal( new object[] { 0L, 1L, 0L }, new[] { me["battleWin"], me["battleLose"], me["battleDraw"] } );
		Assert.Equal( 3L, Host.NcmbRows( "user" ).Find( r => (string)r["objectId"] == rivalId )["battleWin"] );
		online = Find<Scene_Online>();
		Assert.Equal( 1, online.myData.lose );
		Assert.Equal( OnlineMain.STATE_TYPE.NONE, MainScreen( online ).StateType );
		Assert.True( Shown( online.battleDialog ) );
		Assert.Equal( OnlineBattleDialog.DIALOG_TYPE.BATTLE_LOSE, online.battleDialog.dialogType );
		Assert.Equal( 0, PlayerPrefs.GetInt( OnlineMain.DEFINE_BATTLE ) );
		NoErrors();
	}

	[Fact]
	public void AGameLeftForAMinuteIsCutEvenAfterAShortAbsence()
	{
		Scene_Online online = SignUp();
		Host.NcmbSignUp( "Rival", "pw" );
		MainScreen( online ).ClickFind();
		Assert.True( Host.StepUntil( () => Scene.GetFadeFlg(), 60 * 15 ) );
		Settle();
		AssertScene( SceneManager.SceneType.MAIN_GAME );
		GameObject game = Find<Scene_MainGame>().gameObject;

		// Back within a minute: the game goes on.
		Host.SendMessage( game, "OnApplicationPause", true );
		Host.SendMessage( game, "OnApplicationPause", false );
		Assert.False( DM.Instance.IsOpen() );

		// Later away for over a minute: the match is cut and leads back to the title.
		Host.SendMessage( game, "OnApplicationPause", true );
		Wiring.Set( game.GetComponent<Scene_MainGame>(), "saveTime", DateTime.Now.AddSeconds( -61 ) );
		Host.SendMessage( game, "OnApplicationPause", false );
		Assert.True( DM.Instance.IsOpen() );
		DM.Instance.ClickButton( 0 );
		Settle();
		AssertScene( SceneManager.SceneType.TITLE );
	}

	[Fact]
	public void AfterTheDaysBattlesASearchCostsPoints()
	{
		// The day is the backend's, not the device's.
		Host.NcmbClock = new DateTime( 2030, 6, 15, 12, 0, 0, DateTimeKind.Utc );
		Scene_Online online = SignUp();
		OnlineMain main = MainScreen( online );
		Host.NcmbSignUp( "Rival", "pw" );
		string key = "DEFINE_BATTLE_NUM_" + new DateTime( 2030, 6, 15, 12, 0, 0, DateTimeKind.Utc ).ToLocalTime().ToString( "yyyy/MM/dd" );
		PlayerPrefs.SetInt( key, 5 );

		// Without 100P the dialog only closes.
		main.ClickFind();
		Assert.Equal( OnlineMain.STATE_TYPE.POINT_DIALOG, main.StateType );
		Assert.True( DM.Instance.IsOpen() );
		DM.Instance.ClickButton( 0 );
		Assert.Equal( OnlineMain.STATE_TYPE.NONE, main.StateType );
		Assert.Equal( 5, PlayerPrefs.GetInt( key ) );
		Assert.Equal( 0, Host.NcmbPending );

		// With 100P: paid, one battle given back, and the search runs.
		GameSaveData.SetHavePoint( 150 );
		main.ClickFind();
		DM.Instance.ClickButton( 0 );
		Assert.Equal( 50, GameSaveData.GetHavePoint() );
		Assert.Equal( 4, PlayerPrefs.GetInt( key ) );
		Host.Step( 5 );
		Assert.Equal( OnlineMain.STATE_TYPE.APPEAR_RIVAL, main.StateType );
		NoErrors();
	}

	[Fact]
	public void TheRankingListsUsersByWinsAndMarksThePlayersOwnRow()
	{
		Scene_Online online = SignUp();
		OnlineMain main = MainScreen( online );
		Host.NcmbUpdate( "user", Net.GetUserId(), new Dictionary<string, object> { { "battleWin", 7 } } );
		Host.NcmbSignUp( "A", "pw", new Dictionary<string, object> { { "battleWin", 5 } } );
		Host.NcmbSignUp( "B", "pw", new Dictionary<string, object> { { "battleWin", 9 } } );

		Host.SendMessage( main.gameObject, "ClickRanking" );
		Host.StepSeconds( 1f );
		GameObject frame = (GameObject)Wiring.Get( online, "rankingFrame" );
		Assert.True( frame.activeSelf );
		OnlineRankBase[] rows = frame.GetComponentsInChildren<OnlineRankBase>();
		Assert.Equal( 3, rows.Length );
		string[] names = { "B", "Me", "A" };
		Color[] colors = (Color[])Wiring.Get( rows[0], "rankColor" );
		for( int i = 0; i < rows.Length; ++i )
		{
			Assert.Equal( ( i + 1 ) + "位", ( (UnityEngine.UI.Text)Wiring.Get( rows[i], "rankText" ) ).text );
			Assert.Equal( names[i], ( (UnityEngine.UI.Text)Wiring.Get( rows[i], "nameText" ) ).text );
			Assert.Equal( colors[names[i] == "Me" ? 0 : 1], ( (UnityEngine.UI.Image)Wiring.Get( rows[i], "imageFrame" ) ).color );
		}
		online.ClickRankingReturn();
		Host.StepSeconds( 1f );
		Assert.True( main.IsActive() );
		Assert.Equal( OnlineMain.STATE_TYPE.NONE, main.StateType );

		// Opened again, the list is the new one.
		Host.NcmbSignUp( "C", "pw", new Dictionary<string, object> { { "battleWin", 11 } } );
		Host.SendMessage( main.gameObject, "ClickRanking" );
		Host.StepSeconds( 1f );
		rows = frame.GetComponentsInChildren<OnlineRankBase>();
		Assert.Equal( 4, rows.Length );
		Assert.Equal( "C", ( (UnityEngine.UI.Text)Wiring.Get( rows[0], "nameText" ) ).text );
		online.ClickRankingReturn();
		Host.StepSeconds( 1f );

		// Off line: the failure dialog, and the main screen again.
		Host.NcmbOnline = false;
		Host.SendMessage( main.gameObject, "ClickRanking" );
		Host.StepSeconds( 1f );
		Assert.True( Shown( online.accessFailedDialog ) );
		Assert.False( frame.activeSelf );
		Assert.True( ( (GameObject)Wiring.Get( main, "Frame" ) ).activeSelf );
		Assert.Equal( Scene_Online.STATE_TYPE.MAIN, online.StateType );
		NoErrors();
	}
}
