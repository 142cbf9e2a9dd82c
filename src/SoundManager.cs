/*
 * One button toggles BGM, sound effects and voice together through AudioManager. The on/off icon
 * is refreshed on enable and after each toggle.
 */
using UnityEngine;

/// <summary>
/// サウンド設定ボタン(BGM・SE・ボイスをまとめてオンオフ)
/// </summary>
public class SoundManager : MonoBehaviour
{
	[SerializeField, Header("アイコン")]
	private tk2dSpriteController icon;
	[SerializeField, Header("アイコン画像名(オン, オフ)")]
	private string[] ICON_NAME = { "sound_on", "sound_off" };

	void OnEnable()
	{
		UpdateIcon();
	}

	/// <summary>
	/// 設定ボタン: 全サウンドの切り替え
	/// </summary>
	public void ClickConfigBtn()
	{
		AudioManager audio = SingletonCustom<AudioManager>.Instance;
		bool on = !audio.IsSound();
		audio.SetSoundFlg(on);
		if (on)
		{
			// Turning sound on restarts playback; turning it off stops BGM.
			audio.RestartPlay();
		}
		else
		{
			audio.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, false);
		}
		UpdateIcon();
	}

	private void UpdateIcon()
	{
		// Index 0 is the on icon and index 1 the off icon.
		icon.TextureName = ICON_NAME[SingletonCustom<AudioManager>.Instance.IsSound() ? 0 : 1];
	}
}
