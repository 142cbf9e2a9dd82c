/*
 * Title screen that sends the player to each mode. On enable it registers LayerEnd as the current
 * layer's close callback, shows the bottom banner ad and starts the menu BGM if it is not already
 * playing. Each Click handler first checks IsActive and ignores the tap while a fade runs or while
 * another layer owns the close callback. Handlers then record the chosen mode in GameSaveData
 * where needed, and ToScene plays the button sound and requests the next scene with a fade-out.
 */
using UnityEngine;

/// <summary>
/// タイトル: 各モードへの入口
/// </summary>
public class Scene_Title : MonoBehaviour
{
	private void OnEnable()
	{
		// IsActive compares against this registration, so clicks work again after each re-enable.
		OpenLayer();
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		// Returning to the title from another menu leaves the menu BGM running instead of
		// restarting it.
		if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MENU))
		{
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f);
		}
	}

	/// <summary>
	/// 戻るキーではアプリ終了ダイアログを出す
	/// </summary>
	void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		// Other close types do nothing, so the title layer stays open.
		if (_closeType == SceneManager.LayerCloseType.BACK_KEY)
		{
			AdManager.Instance.ShowAppQuitDialog();
		}
	}

	void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	//	シーン切り替え中はタップを受けない
	bool IsActive()
	{
		// Delegate equality compares target and method, so a fresh LayerEnd delegate from this
		// instance equals the registered one.
		return !SingletonCustom<SceneManager>.Instance.GetFadeFlg() && SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	/// <summary>
	/// モードを決めて次のシーンへ
	/// </summary>
	void ToScene(SceneManager.SceneType _scene)
	{
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
		SingletonCustom<SceneManager>.Instance.NextScene(_scene, LoadingManager.FADE_TYPE.OUT);
	}

	/// <summary>
	/// ひとりで(CPU対戦)
	/// </summary>
	public void ClickSingle()
	{
		if (!IsActive())
		{
			return;
		}
		GameSaveData.SetSelectGameMode(GameSaveData.MainGameMode.SINGLE, true);
		ToScene(SceneManager.SceneType.GAME_SELECT);
	}

	/// <summary>
	/// みんなで
	/// </summary>
	public void ClickMulti()
	{
		if (!IsActive())
		{
			return;
		}
		// Multi and school series leave the stored game mode unchanged.
		ToScene(SceneManager.SceneType.MULTI_MODE_SELECT);
	}

	/// <summary>
	/// チャレンジ
	/// </summary>
	public void ClickChallenge()
	{
		if (!IsActive())
		{
			return;
		}
		GameSaveData.SetSelectGameMode(GameSaveData.MainGameMode.CHALLENGE, true);
		ToScene(SceneManager.SceneType.CHALLENGE_SELECT);
	}

	/// <summary>
	/// ガチャ
	/// </summary>
	public void ClickGacha()
	{
		if (!IsActive())
		{
			return;
		}
		GameSaveData.SetSelectGameMode(GameSaveData.MainGameMode.GACHA, true);
		ToScene(SceneManager.SceneType.GACHA);
	}

	/// <summary>
	/// ミニゲーム
	/// </summary>
	public void ClickMiniGame()
	{
		if (!IsActive())
		{
			return;
		}
		GameSaveData.SetSelectGameMode(GameSaveData.MainGameMode.MINI_GAME, true);
		ToScene(SceneManager.SceneType.MINI_GAME);
	}

	/// <summary>
	/// スクールシリーズ
	/// </summary>
	public void ClickSchoolSeries()
	{
		if (!IsActive())
		{
			return;
		}
		ToScene(SceneManager.SceneType.SCHOOL_SERIES);
	}
}
