/*
 * Drives the multiplayer mode menu. On enable it claims the scene's close callback, shows ads and
 * makes sure the menu music is playing. Its buttons set the game mode in GameSaveData and move to
 * game select, room match or the online battle, or back to the title. Each button first checks
 * IsActive, so clicks are dropped while another layer owns the close callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene_MultiModeSelect : MonoBehaviour
{

	// Use this for initialization
	private void OnEnable()
	{
		OpenLayer();
		AdManager.Instance.ShowFullScreen(0);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		// Music restarts only when MENU is not already playing, so coming back from another menu
		// keeps the track going.
		if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MENU))
		{

			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f);
		}

		Init();

	}

	/// <summary>
	/// 閉じる時に呼ばれる関数
	/// </summary>
	/// <param name="_closeType">閉じた方法</param>
	void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		// Closing the layer goes to the title, the same as the return button.
		ReturnScene();
		return;
	}

	/// <summary>
	/// 画面を開いた時にヘッダーへ処理移動防止の関数
	/// </summary>
	void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	/// <summary>
	/// ヘッダーへ遷移
	/// </summary>
	bool IsActive()
	{
		// Delegate equality compares target and method, so the new LayerEnd delegate here matches
		// the one registered in OpenLayer by this same instance.
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	void Init()
	{

	}


	/// <summary>
	/// シーン遷移
	/// </summary>
	public void ClickOffLine()
	{
		if (IsActive() == false)
		{
			return;
		}

		// Offline play is stored as MULTI with two members and two players before moving to game
		// select.
		GameSaveData.SetSelectGameMode(GameSaveData.MainGameMode.MULTI, true);
		GameSaveData.SetMemberNum(2, true);
		GameSaveData.SetPlayerNum(2, true);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.GAME_SELECT
			, LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
	}

	/// <summary>
	/// Online遷移
	/// </summary>
	public void ClickOnLine()
	{
		if (IsActive() == false)
		{
			return;
		}

		// The button sound plays before the sign-up check, so it sounds in both branches.
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);

		// プロフィール登録が行われていない場合は、警告を出して設定画面に飛べるようにする
		if (PlayerPrefs.GetInt("DEFINE_SIGN_UP", 0) == 0)
		{
			// The dialog asks whether to register; ToOnlineBattle is passed first in the CALL_BACK
			// list, with null second.
			SingletonCustom<DM>.Instance.OpenDialog
				(
					DM.PARAM_LIST.DIALOG_TEXT, "プロフィール登録する" + System.Environment.NewLine + "必要があります" + System.Environment.NewLine + "登録しますか？",
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.DIALOG_SIZE_H, 380f,
					DM.PARAM_LIST.DIALOG_SIZE_W, 600f,
					DM.PARAM_LIST.CALL_BACK, DM.List(ToOnlineBattle, null)
				)
			;
		}
		else
		{
			// Registered players go straight to room match with the mode set to REAL_TIME.
			GameSaveData.SetSelectGameMode(GameSaveData.MainGameMode.REAL_TIME, true);
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.ROOM_MATCH
				, LoadingManager.FADE_TYPE.OUT);
		}
	}

	/// <summary>
	/// Only changes scene; the game mode and member settings are left as they are.
	/// </summary>
	public void ToOnlineBattle()
	{
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.ONLINE_BATTLE
			, LoadingManager.FADE_TYPE.OUT);
	}


	/// <summary>
	/// ボタンを押した場合の処理
	/// </summary>
	public void ClickReturnButton()
	{
		if (IsActive() == false)
		{
			return;
		}

		ReturnScene();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);

		return;
	}

	/// <summary>
	/// メニューに戻る
	/// </summary>
	void ReturnScene()
	{
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE
			, LoadingManager.FADE_TYPE.OUT);
		return;
	}
}
