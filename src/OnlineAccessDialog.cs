/*
 * Shows and hides a connecting dialog, or the alternative findDialog, and drives its looping ball
 * animation and a native ad alongside. Update runs the whole time the object is active and cycles
 * both labels through zero to three trailing dots. Show picks which dialog is visible, resets and
 * arms the AccessAnimation, then may show the ad; Hide undoes each of these.
 */
using UnityEngine;

public class OnlineAccessDialog : MonoBehaviour
{

	[SerializeField]
	private GameObject dialog;

	[SerializeField]
	private GameObject frame;

	[SerializeField]
	private TextMesh text;

	[SerializeField]
	private TextMesh text2;

	[SerializeField]
	private AccessAnimation accessAnimation;

	[SerializeField]
	private GameObject findDialog;

	/// <summary>
	/// Dot count from 0 to 3, advanced every 0.3 s, so one full cycle of four frames takes about
	/// 1.2 s.
	/// </summary>
	private int textAnimeNum;
	private float textAnimeInterval;

	void Update()
	{
		if (textAnimeInterval < .3f)
		{
			textAnimeInterval += Time.deltaTime;

		}
		else
		{
			textAnimeInterval = 0;
			if (textAnimeNum < 3)
			{
				textAnimeNum++;

			}
			else
			{
				textAnimeNum = 0;
			}

			if (textAnimeNum == 0)
			{
				text.text = "通信中";
				text2.text = "対戦相手を探しています";
			}
			if (textAnimeNum == 1)
			{
				text.text = "通信中.";
				text2.text = "対戦相手を探しています.";
			}
			if (textAnimeNum == 2)
			{
				text.text = "通信中..";
				text2.text = "対戦相手を探しています..";
			}
			if (textAnimeNum == 3)
			{
				text.text = "通信中...";
				text2.text = "対戦相手を探しています...";
			}
		}
	}

	public void Show(bool find = false)
	{
		if (!find)
		{
			dialog.SetActive(true);
			if (findDialog != null)
			{
				findDialog.SetActive(false);
			}
		}
		else
		{
			dialog.SetActive(false);
			if (findDialog != null)
			{
				findDialog.SetActive(true);
			}
		}
		// Init must come first because it returns early once the animation is running; calling
		// StartAnimation first would skip the reset.
		accessAnimation.Init();
		accessAnimation.StartAnimation();

		if (SingletonCustom<NiftyNetwork>.Instance.popNaiveAd && AdManager.Instance != null)
		{
			AdManager.Instance.ShowNativeAd(1);
		}
	}

	/// <summary>
	/// Reports only dialog, so after Show(true) this returns false even though findDialog is
	/// visible.
	/// </summary>
	public bool IsShow(){
		return dialog.activeSelf;
	}

	public void Hide()
	{
		// The ad is hidden whenever AdManager exists, without checking the popNaiveAd flag that
		// gated showing it.
		if (AdManager.Instance != null)
		{
			AdManager.Instance.ShowNativeAd(1, false);
		}
		dialog.SetActive(false);

		if (findDialog != null)
		{
			findDialog.SetActive(false);
		}
		accessAnimation.EndAnimation();
	}
}
