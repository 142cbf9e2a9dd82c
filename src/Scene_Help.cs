/* -------------------------------------------------------------
    << Scene_Help >>

  ・概要
	プレイ中のヘルプ表示

  ・補足・注意点
	特になし
 ------------------------------------------------------------- */

using UnityEngine;


/// <summary>
/// Shows the in-game help as a sequence of page sprites, using the English set when the language is
/// English or the localizer debug flag is on, and the Japanese set otherwise. ShowHelp registers
/// CloseHelp as the layer close callback and opens page 0. Each ClickHelp call moves to the next
/// page, or to a page chosen by ClickPage_n, and closes the help after the last page. The page
/// index is also used to look up an icon in mSelectedIconList.
/// </summary>
public class Scene_Help : SingletonCustom<Scene_Help>
{
	[SerializeField]
	private Sprite[] helpSpriteJp;

	[SerializeField]
	private Sprite[] helpSpriteEn;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	[SerializeField]
	private GameObject mSelectedIcon;

	[SerializeField]
	private GameObject[] mSelectedIconList;

	[SerializeField]
    private GameObject mReturnButton;

	[SerializeField]
	public GameObject mBackGround;

	private int mHelpNo;

	/// <summary>
	/// Set to -1 when no jump is pending. ClickPage_n sets a page, and ClickHelp uses it once and
	/// then sets it back to -1.
	/// </summary>
	private int mJumpPage = -1;

	// ヘルプ表示
	public void ShowHelp()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(CloseHelp);

		mHelpNo = 0;
		mReturnButton.SetActive(true);
		mBackGround.SetActive(true);
		mSelectedIcon.SetActive(true);
		spriteRenderer.gameObject.SetActive(true);

		if (Define.IsEnglishLanguage() || tk2dLocalizer.isDebug)
		{
			spriteRenderer.sprite = helpSpriteEn[mHelpNo];
			mSelectedIconList[mHelpNo].SetActive(true);
		}
		else
		{
			spriteRenderer.sprite = helpSpriteJp[mHelpNo];
			mSelectedIconList[mHelpNo].SetActive(true);
		}

		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
	}

	public void ClickCloseHelp()
	{
		CloseHelp();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	// 次の画面
	public void ClickHelp()
	{
		mSelectedIconList[mHelpNo].SetActive(false);

		// Advances by one unless a page jump is pending.
		if (mJumpPage == -1)
		{
			mHelpNo++;
		}
		else
		{
			mHelpNo = mJumpPage;
		}
		
		if (Define.IsEnglishLanguage() || tk2dLocalizer.isDebug)
		{
			// Going past the last page closes the help. For example, with 3 sprites a click on
			// page 2 gives index 3 and closes.
			if (mHelpNo <= helpSpriteEn.Length - 1)
			{
				spriteRenderer.sprite = helpSpriteEn[mHelpNo];
				mSelectedIconList[mHelpNo].SetActive(true);
			}
			else
			{
				// オブジェクト非表示
				spriteRenderer.gameObject.SetActive(false);
				mReturnButton.SetActive(false);
				mBackGround.SetActive(false);
				mSelectedIcon.SetActive(false);
				SingletonCustom<SceneManager>.Instance.CloseComplete();
				// Reset so that the index used later by CloseHelp is a valid one.
				mHelpNo = 0;
			}
		}
		else
		{
			if (mHelpNo <= helpSpriteJp.Length - 1)
			{
				spriteRenderer.sprite = helpSpriteJp[mHelpNo];
				mSelectedIconList[mHelpNo].SetActive(true);
			}
			else
			{
				// オブジェクト非表示
				spriteRenderer.gameObject.SetActive(false);
				mReturnButton.SetActive(false);
				mBackGround.SetActive(false);
				mSelectedIcon.SetActive(false);
				SingletonCustom<SceneManager>.Instance.CloseComplete();
				mHelpNo = 0;
			}
		}

		mJumpPage = -1;

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	// ヘルプ表示中か
	public bool IsShowHelp()
	{
		// Reads the background's active state, which ShowHelp turns on and both close paths turn
		// off.
		return mBackGround.activeSelf;
	}

	public void ClickPage_0()
	{
		mJumpPage = 0;
		ClickHelp();
	}

	public void ClickPage_1()
	{
		mJumpPage = 1;
		ClickHelp();
	}

	public void ClickPage_2()
	{
		mJumpPage = 2;
		ClickHelp();
	}

	// ヘルプ消去
	public void CloseHelp(SceneManager.LayerCloseType _closeType = SceneManager.LayerCloseType.NORMAL)
	{
		// Returns early if the help is already hidden, so a repeated close does nothing.
		if(!spriteRenderer.gameObject.activeSelf)
		{
			return;
		}

		// オブジェクト非表示
		spriteRenderer.gameObject.SetActive(false);
		mSelectedIconList[mHelpNo].SetActive(false);
		mReturnButton.SetActive(false);
		mBackGround.SetActive(false);
		mSelectedIcon.SetActive(false);

		// When the close comes from a scene change, CloseComplete is not called here.
		if (_closeType != SceneManager.LayerCloseType.CHANGE_SCENE)
		{
			SingletonCustom<SceneManager>.Instance.CloseComplete();
		}

	}
}
