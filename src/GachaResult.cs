/*
 * Shows the gacha prize ball in the result dialog and handles its retry and title buttons. Show
 * must run first, since Hide and both buttons do nothing until it sets isShow.
 */
using UnityEngine;

/// <summary>
/// ガチャの結果: 当たったボールを結果ダイアログに出し、リトライかタイトルへ
/// </summary>
public class GachaResult : MonoBehaviour
{
	[SerializeField]
	private Scene_Gacha sceneGacha;

	[SerializeField][Header("結果ダイアログ")]
	private GachaDialog dialog;

	// 表示中か
	private bool isShow;

	public void Show()
	{
		isShow = true;

		// 当たったボールを表示用に作る(ダイアログが複製するので元は消す)
		GameObject ball = SingletonCustom<BallListManager>.Instance.InstantiateObj<GameObject>(
			sceneGacha.GetDataNo, dialog.PenPos.transform.position, Quaternion.identity);
		dialog.PopPen(ball, sceneGacha.GetDataNo, GameSaveData.RACKET_COLOR_TYPE.COLOR_0);
		Destroy(ball);

		dialog.Open();
		dialog.ShowEffect();
	}

	public void Hide()
	{
		// Makes repeated Hide calls harmless; the dialog is torn down only once per Show.
		if (!isShow)
		{
			return;
		}
		isShow = false;

		dialog.HideEffect();
		dialog.DeleteEraser();
		dialog.Close();
	}

	/// <summary>
	/// もう一回(ポイントが足りなければ断る)
	/// </summary>
	public void ClickRetry()
	{
		if (!isShow || !sceneGacha.IsActive())
		{
			return;
		}

		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// The click sound plays before this check, so a refused retry still sounds.
		if (GameSaveData.GetHavePoint() < sceneGacha.PLAY_POINT)
		{
			sceneGacha.menu.PlayPointNone();
			return;
		}

		sceneGacha.ToRetry();
	}

	/// <summary>
	/// タイトルへ
	/// </summary>
	public void ClickTitle()
	{
		if (!isShow || !sceneGacha.IsActive())
		{
			return;
		}

		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		sceneGacha.ToTitle();
	}
}
