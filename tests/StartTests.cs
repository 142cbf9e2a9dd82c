using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The start, scene changes, the back key and dialogs.
public class StartTests : GameTest
{
	[Fact]
	public void TitleLeadsToSingleGameSelectAndAMenuSceneIsKeptForItsReturn()
	{
		Scene_Title title = Find<Scene_Title>();
		title.ClickSingle();
		// A second tap during the fade is dropped, and the mode stays.
		title.ClickGacha();
		Settle();
		Assert.True( Scene.CheckNowScene( SceneManager.SceneType.GAME_SELECT ) );
		Assert.True( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.SINGLE ) );
		Assert.False( title.gameObject.activeInHierarchy );

		// The back key goes to the title again, the same object reactivated.
		Host.PressKey( KeyCode.Escape );
		Settle();
		Assert.True( Scene.CheckNowScene( SceneManager.SceneType.TITLE ) );
		Assert.True( title.gameObject.activeInHierarchy );
		Assert.Same( title, Find<Scene_Title>() );

		// A game scene is destroyed when it is left.
		GoTo( SceneManager.SceneType.MAIN_GAME );
		Scene_MainGame game = Find<Scene_MainGame>();
		GoTo( SceneManager.SceneType.TITLE );
		Assert.True( game == null );
		Assert.Same( title, Find<Scene_Title>() );
		NoErrors();
	}

	[Fact]
	public void BackKeyOnTheTitleShowsTheAppQuitDialog()
	{
		GameObject anchor = (GameObject)Wiring.Get( AdManager.Instance.appQuitDialog, "dialogAnchor" );
		Assert.False( anchor.activeSelf );
		Host.PressKey( KeyCode.Escape );
		Host.Step();
		Assert.True( anchor.activeSelf );
		Assert.True( Scene.CheckNowScene( SceneManager.SceneType.TITLE ) );
	}

	[Fact]
	public void BackKeyClosesTheDialogOnTopAndAButtonRunsItsCallback()
	{
		Find<Scene_Title>().ClickMulti();
		Settle();
		Scene_MultiModeSelect multi = Find<Scene_MultiModeSelect>();

		// Not signed up: a dialog asks first. The back key closes it as its last button.
		multi.ClickOnLine();
		Assert.True( DM.Instance.IsOpen() );
		Host.PressKey( KeyCode.Escape );
		Host.Step();
		Assert.False( DM.Instance.IsOpen() );
		Assert.True( Scene.CheckNowScene( SceneManager.SceneType.MULTI_MODE_SELECT ) );
		Assert.False( Scene.GetFadeFlg() );

		// Its first button runs the callback: on to the online battle.
		multi.ClickOnLine();
		DM.Instance.ClickButton( 0 );
		Assert.False( DM.Instance.IsOpen() );
		Assert.True( Scene.CheckNextScene( SceneManager.SceneType.ONLINE_BATTLE ) );
	}
}
