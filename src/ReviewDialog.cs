/*
 * Asks for a review at most once per REVIEW_VERSION_NO: the stored number defaults to -1, and it
 * is saved before the dialog opens, so declining still counts as shown.
 */
using UnityEngine;

/// <summary>
/// レビューのお願い(バージョンごとに一度だけ)
/// </summary>
public static class ReviewDialog
{
	private const string PREF_REVIEW_VERSION = "PREF_REVIEW_VERSION";

	public static void Show()
	{
		if( PlayerPrefs.GetInt( PREF_REVIEW_VERSION, -1 ) >= Define.REVIEW_VERSION_NO )
		{
			return;
		}
		PlayerPrefs.SetInt( PREF_REVIEW_VERSION, Define.REVIEW_VERSION_NO );
		PlayerPrefs.Save();

		SingletonCustom<DM>.Instance.OpenDialog(
			DM.PARAM_LIST.DIALOG_TEXT, "いつも遊んでいただき" + System.Environment.NewLine + "ありがとうございます" + System.Environment.NewLine + "レビューをお願いできますか？",
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.CALL_BACK, DM.List( () => Application.OpenURL( PostShare.StoreUrl() ), null ) );
	}
}
