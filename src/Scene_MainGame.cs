/*
 * Runs the main game as a chain of states. Resume registers a layer-close callback, shows a bottom
 * banner, restarts the stage music and sets up MainGameManager with an end callback, then
 * GameUiManager, then enters the start state. Play moves from start to main, where the game
 * updates each frame unless paused, then to game end, which waits for the game-set effect before
 * showing the result. Closing the layer or sending the app to the background opens pause. In
 * network mode it instead records the time, so a long absence can be detected on return.
 */
using UnityEngine;

public class Scene_MainGame : StateBaseClass 
{
	public override void Resume()
	{
		base.Resume();
		// IsActive compares the top layer's close callback with LayerEnd, so this registration is
		// what lets pause clicks through.
		OpenLayer();
		
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
		
		SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
		SingletonCustom<AudioManager>.Instance.BgmPlay(SingletonCustom<StageListManager>.Instance.GetStageData(GameSaveData.GetSelectStageNo()).GetBgm());
		
		if(GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE))
		{
		}

		SingletonCustom<MainGameManager>.Instance.Init
		(
			() => 
			{
				// MainGameManager calls this lambda when play ends, which switches to the game-end
				// states.
				SetState(StateGameEndInit, StateGameEnd);
			
			}
		);
		SingletonCustom<GameUiManager>.Instance.Init();
		
		SetState(StateStartInit, StateStart);
	}

	private void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		ReturnScene();
	}
	
	private void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(this.LayerEnd);
	}
	
	private bool IsActive()
	{
		// True only while this scene's LayerEnd is the top layer's close callback, meaning no
		// other layer sits above it.
		return (SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == this.LayerEnd);
	}

	
	private void StateStartInit()
	{
	}

	private void StateStart()
	{
		SetState(StateMainInit, StateMain);
	}

	private void StateMainInit()
	{
		SingletonCustom<MainGameManager>.Instance.GameStart();
	}

	private void StateMain()
	{
		// While the pause UI is shown, the game update is skipped, so play is frozen.
		if(SingletonCustom<GameUiManager>.Instance.IsShowPause)
		{
			return;
		}

		//各処理
		SingletonCustom<MainGameManager>.Instance.UpdateMethod();
	}

	private void StateGameEndInit()
	{
		SingletonCustom<GameUiManager>.Instance.PlayGameSetEffect();
	}

	private void StateGameEnd()
	{
		// Polls each update until the game-set effect finishes, then closes pause and shows the
		// result.
		if(!SingletonCustom<GameUiManager>.Instance.IsPlayGameSetEffect())
		{
			SingletonCustom<GameUiManager>.Instance.ClosePause();
			SingletonCustom<GameUiManager>.Instance.ShowResult(false);
			SetState(null, 0f);
		}
	}

	public override void LateUpdateMethod()
	{
		base.LateUpdateMethod();
		SingletonCustom<MainGameManager>.Instance.LateUpdateMethod();
	}
	
	public void ClickPauseButton()
	{
		if(!IsActive())
		{
			return;
		}
		
		SingletonCustom<GameUiManager>.Instance.ShowPause();
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	void ReturnScene()
	{
		// Network modes never open the pause menu from a layer close.
		if (GameSaveData.CheckSelectGameMode (GameSaveData.MainGameMode.NETWORK) || GameSaveData.CheckSelectGameMode (GameSaveData.MainGameMode.NETWORK)) {
			return;
		}

		SingletonCustom<GameUiManager>.Instance.ShowPause ();
	}

	bool isShowCutNetworkDialog = false;
	/// <summary>
	/// Set when the app goes to the background during network play, and read on return to measure
	/// how long it was away.
	/// </summary>
	System.DateTime saveTime;

	void OnApplicationPause (bool isPause)
	{
		// Once the result is shown, going to the background or returning changes nothing.
		if (SingletonCustom<GameUiManager> .Instance.IsShowResult == true) {
			return;
		}
		if (isPause == true) {	
			if (GameSaveData.CheckSelectGameMode (GameSaveData.MainGameMode.NETWORK )) {
				// Network play is not paused; only the moment of leaving is recorded.
				saveTime = System.DateTime.Now;
				return;
			}
			if (SingletonCustom<GameUiManager> .Instance.IsShowPause == false) {
				SingletonCustom<GameUiManager> .Instance.ShowPause ();
				return;
			}
		} else {	
			if (GameSaveData.CheckSelectGameMode (GameSaveData.MainGameMode.NETWORK ) && isShowCutNetworkDialog == false) {
				// Only an absence of 60 seconds or more shows the disconnect dialog, which leads
				// back to the title. The flag keeps it from showing twice.
				if ((System.DateTime.Now - saveTime).TotalSeconds >= 60) {
					isShowCutNetworkDialog = true;
					SingletonCustom<DM>.Instance.OpenDialog(
						new object[]{ 
							DM.PARAM_LIST.DIALOG_TEXT, "通信が切断されました" + System.Environment.NewLine + "タイトルへ戻ります",
							DM.PARAM_LIST.SHOW_BACK_FADE, true,
							DM.PARAM_LIST.CALL_BACK, new System.Action (() => {
								SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
							})
						}
					);
					// Also raises the GAME pause level, so play stays halted behind the dialog.
					StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
				}
			}
		}
	}

	/// <summary>
	/// Tips every standing pin by setting its local Z rotation to 45 degrees. Pins already marked
	/// IsFall are left as they are.
	/// </summary>
	public void ClickAllFall()
	{
		
		for(int i = 0; i < SingletonCustom<MainStageManager>.Instance.PinList.Length; i++)
		{
			if(SingletonCustom<MainStageManager>.Instance.PinList[i].IsFall)
			{
				continue;
			}
		
			SingletonCustom<MainStageManager>.Instance.PinList[i].transform.SetLocalEulerAnglesZ(45);
		}
	}
}
