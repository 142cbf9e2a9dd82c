/*
 * Shows and hides the gacha title panel with scale tweens, and starts a game when the player can
 * pay. Show, Hide and Close each stop running coroutines first, so a pending hide cannot
 * deactivate a panel that was shown again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ガチャのタイトル: スタートボタンでポイントを払ってゲームへ(足りなければ断る)
/// </summary>
public class GachaTitle : MonoBehaviour
{
	[SerializeField]
	private Scene_Gacha sceneGacha;

	[SerializeField]
	private GameObject active;

	// スタートを受け付けるか
	private bool isShow;

	public void Show()
	{
		isShow = true;
		StopAllCoroutines();
		StartCoroutine(_Show());
	}

	private IEnumerator _Show()
	{
		iTween.Stop(active);
		active.SetActive(true);
		active.transform.SetLocalScale(0.0f, 0.0f, 1.0f);

		// Waits in scaled time, then pops the panel in over 0.3 seconds.
		yield return new WaitForSeconds(0.3f);

		iTween.ScaleTo(active, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "islocal", true,
			"easetype", iTween.EaseType.easeOutBack));
	}

	public void Hide()
	{
		// Cleared at once, so Start clicks during the 0.2-second shrink are ignored.
		isShow = false;
		StopAllCoroutines();
		StartCoroutine(_Hide());
	}

	private IEnumerator _Hide()
	{
		iTween.Stop(active);
		iTween.ScaleTo(active, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "islocal", true,
			"easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.2f);

		active.SetActive(false);
	}

	/// <summary>
	/// すぐに閉じる(リトライ時はタイトルを見せない)
	/// </summary>
	public void Close()
	{
		isShow = false;
		StopAllCoroutines();
		iTween.Stop(active);
		active.SetActive(false);
	}

	/// <summary>
	/// スタートボタン
	/// </summary>
	public void ClickStart()
	{
		if (!isShow || !sceneGacha.IsActive())
		{
			return;
		}

		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// ポイントが足りない
		if (GameSaveData.GetHavePoint() < sceneGacha.PLAY_POINT)
		{
			sceneGacha.menu.PlayPointNone();
			return;
		}

		// プレイするごとにポイントを減らす
		GameSaveData.ReduceHavePoint(sceneGacha.PLAY_POINT, true);

		// The points have already been taken by this point; ToGame runs only after a successful
		// payment.
		sceneGacha.ToGame();
	}
}
