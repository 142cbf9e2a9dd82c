/*
 * Offers points for watching a video ad: if no ad can play a notice opens, otherwise a confirm
 * dialog whose yes plays the ad, and only a successful finish runs the point-get production with
 * VIDEO_AD_POINT. Declining does nothing, since the second callback is null.
 */
using UnityEngine;

/// <summary>
/// 無料ポイント獲得(動画広告を見るとポイントが貰える)
/// </summary>
public class PointGetManager : SingletonCustom<PointGetManager>
{
	/// <summary>
	/// 獲得確認ダイアログを開く
	/// </summary>
	public void OpenDialog()
	{
		if (!AdManager.Instance.IsCanPlayVideoAds(false))
		{
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "現在視聴できる動画がありません",
				DM.PARAM_LIST.SHOW_BACK_FADE, true);
			return;
		}

		SingletonCustom<DM>.Instance.OpenDialog(
			DM.PARAM_LIST.DIALOG_TEXT, "動画を見て" + GameDataParams.VIDEO_AD_POINT + "Pを" + System.Environment.NewLine + "獲得しますか？",
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.DIALOG_SIZE_H, 380f,
			DM.PARAM_LIST.DIALOG_SIZE_W, 600f,
			DM.PARAM_LIST.CALL_BACK, DM.List(PlayVideoAd, null));
	}

	/// <summary>
	/// 動画広告を再生し、見終わったらポイント獲得
	/// </summary>
	private void PlayVideoAd()
	{
		AdManager.Instance.PlayVideoAds(CompleteVideoAd);
	}

	private void CompleteVideoAd(bool _success)
	{
		if (_success)
		{
			SingletonCustom<PointGetProduction>.Instance.Play(GameDataParams.VIDEO_AD_POINT, true);
		}
	}
}
