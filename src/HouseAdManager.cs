/*
 * Chooses which house apps to promote in a native ad slot and an icon button, and opens their
 * store pages. An index is eligible only if it is below MAX, is not myType, has the needed
 * texture, and appears as ",n," in the comma-delimited ShowAppData or ShowNativeData strings.
 * Those strings rebuild themselves from isReleased flags when empty or when nothing in them is
 * eligible. UpdateRecommendApp fills the NativeAdManager and the button from these checks. A
 * persisted counter forces the LORMERIO_LINE native ad at set intervals until LineFriendRegister
 * is stored, and storing it grants points once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HouseAdManager : SingletonCustom<HouseAdManager>
{
	public HouseAdType myType;

	[System.Serializable]
	public struct AppData
	{
		[SerializeField]
		public string appName, appDesc, packageId, appleId;
		[SerializeField]
		public Texture2D iconTex;
		[SerializeField]
		public string otherURL;
		[SerializeField]
		public Texture2D nativeAdTex;
		public bool isReleased;
		public AdType adType;

		/// <summary>
		/// Textures default to null, so CheckShowAppAd and CheckShowNativeAd reject an entry until
		/// its textures are assigned.
		/// </summary>
		public AppData(string _appName, string _appDesc, string _packageId, string _appleId,
			Texture2D _iconTex = null, Texture2D _nativeAdTex = null, string _otherURL = "", bool _isReleased = false, AdType _adType = AdType.APP_ICON)
		{
			appName = _appName;
			appDesc = _appDesc;
			packageId = _packageId;
			appleId = _appleId;
			iconTex = _iconTex;
			nativeAdTex = _nativeAdTex;
			otherURL = _otherURL;
			isReleased = _isReleased;
			adType = _adType;
		}

		/// <summary>
		/// A non-empty otherURL overrides the store links. Otherwise iOS players get the iOS base
		/// plus appleId, the editor gets the first Android base, and other platforms get the second
		/// Android base, each plus packageId.
		/// </summary>
		public string GetUrl()
		{
			if (otherURL != "")
			{
				return otherURL;
			}
			string url;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				url = appUrlIosBase + appleId;
			}
			else if (Application.isEditor)
			{
				url = appUrlAndroidBase[0] + packageId;
			}
			else
			{
				url = appUrlAndroidBase[1] + packageId;
			}

			return url;
		}

		/// <summary>
		/// Same choice as GetUrl without the iOS branch, whatever platform is running.
		/// </summary>
		public string GetUrlAndroid()
		{
			if (otherURL != "")
			{
				return otherURL;
			}
			string url;
			if (Application.isEditor)
			{
				url = appUrlAndroidBase[0] + packageId;
			}
			else
			{
				url = appUrlAndroidBase[1] + packageId;
			}

			return url;
		}

		public string GetUrliOS()
		{
			if (otherURL != "")
			{
				return otherURL;
			}

			return appUrlIosBase + appleId;
		}
	}

	/// <summary>
	/// Entries are read by HouseAdType ordinal, so position n describes enum value n.
	/// </summary>
	public AppData[] appDataList = new AppData[]
	{
		new AppData("消しゴム落とし","弾いて！ぶつけて！突き落とせ！ 懐かしの消しゴム落としが人気ゲームアプリで登場！ 敵の消しゴムを机の外へ弾き飛ばせ！",
			"jp.co.dravito.lormerio.droperaser","948089675",null,null,"",false,AdType.APP_ICON),
	};

	/// <summary>
	/// Candidate indices for the native slot. Random picks draw from here, and CheckNativeAd tests
	/// membership in it.
	/// </summary>
	public int[] nativeAdList = { 0, 1, 8, 9, 14, 15 };

	public NativeAdManager adObj;

	public tk2dSpriteCollectionData scHouseAd;

	public enum AdType
	{
		APP_ICON = 0,
		NATIVE_ONLY,
	}

	public enum HouseAdType
	{
		DROP_ERASER = 0,
		ERASER_PARTY,
		GOLF_ON_DESK,
		RULER_BATTLE,
		TABLE_TENNIS_ON_DESK,
		BASEBALL_ON_DESK,
		SOCCER_ON_DESK,
		BOWLING_ON_DESK,
		SHOGI_ON_DESK,
		BASKETBALL_ON_DESK,
		TENNIS_ON_DESK,
		DROP_ERASER_BATTLE,
		DODGEBALL_ON_DESK,
		OMIKUJI,
		SOCCER_ON_DESK_SWITCH,
		OUR_DROP_ERASER,
		TABLE_TENNIS_ON_DESK_SWITCH,
		BASEBALL_ON_DESK_SWITCH,
		BOWLING_ON_DESK_SWITCH,
		KYUDO_ON_DESK,
		VOLLEYBALL_ON_DESK,
		SWIMMING_ON_DESK,
		LORMERIO_LINE,
		ERASER_BATTLE_ROYAL,
		RUGBY_ON_DESK,
		BADOMINTON_ON_DESK,
		SKIJUMP_ON_DESK,
		HANDBALL_ON_DESK,
		KICK_BASE_BALL,
		DROP_ERASER_CHALLENGE,
		BICYCLE_RACING_ON_DESK,
		FUTSAL_ON_DESK,
		FLOCK_JUMP_3D,
		RADICON_RACE_3D,
		SHOE_KICKING,
		ERASER_PUZZLE,
		MAX
	}

	static readonly string[] appUrlAndroidBase = {"https://play.google.com/store/apps/details?id=", "market://details?id="};
	static readonly string appUrlIosBase = "https://itunes.apple.com/jp/app/id";

	/// <summary>
	/// -1 means nothing chosen, and IsLoaded needs both values set. If showRecommendAppNo is below
	/// -1, the button copies the native choice.
	/// </summary>
	public int showRecommendAppNo = -1;
	public int showRecommendNativeNo = -1;
	public int showRecommendTextNo;

	string recommendTextNameBase = "text_recommend_";
	public int recommendTextNum = 3;

	void Awake()
	{
		imNativeHouseAdNo = 0;
		showRecommendAppNo = -1;
		showRecommendTextNo = 0;
		showRecommendNativeNo = -1;
		// Clearing the cached list makes the next ShowAppData read rebuild it.
		showAppData = "";
	}

	public void UpdateRecommendApp(tk2dSprite _text, tk2dSprite _appBtn)
	{
		// show native
		while (true)
		{
			// A stored native choice is kept while it is still in nativeAdList; otherwise it is
			// cleared and redrawn on the next pass.
			if (showRecommendNativeNo >= 0)
			{
				if (CheckNativeAd(showRecommendNativeNo))
				{
					break;
				}
				else
				{
					showRecommendNativeNo = -1;
				}
			}
			else
			{
				while (true)
				{
					// Draws repeat until a candidate passes CheckShowNativeAd.
					showRecommendNativeNo = nativeAdList[UnityEngine.Random.Range(0, nativeAdList.Length)];
					if (CheckShowNativeAd(showRecommendNativeNo))
					{
						// While showRecommendAppNo is -1 or more, any eligible candidate is
						// accepted. Only when it is below -1, meaning the button will mirror this
						// choice, must the entry be APP_ICON.
						if ((showRecommendAppNo >= -1)
							|| (appDataList[showRecommendNativeNo].adType == AdType.APP_ICON))
						{
							break;
						}
					}
				}
				break;
			}
		}

		if (adObj.adTex != null)
		{
			adObj.adTex.texture = GetNativeHouseAdData(showRecommendNativeNo).nativeAdTex;
		}
		adObj.SetHouseAdClickListener(GetNativeHouseAdData(showRecommendNativeNo).GetUrl());
		if (adObj.adTitle != null)
		{
			adObj.adTitle.text = GetNativeHouseAdData(showRecommendNativeNo).appName;
		}
		if (adObj.adDescription != null)
		{
			adObj.adDescription.text = GetNativeHouseAdData(showRecommendNativeNo).appDesc;
		}

		// show text
		if (showRecommendTextNo < 0)
		{
			showRecommendTextNo = UnityEngine.Random.Range(0, recommendTextNum);
		}
		if (showRecommendTextNo < recommendTextNum)
		{
			_text.SetSprite(recommendTextNameBase + showRecommendTextNo);
		}
		else
		{
			_text.SetSprite(recommendTextNameBase + 0);
		}

		// show app button
		while (true)
		{
			// A stored choice that fails the checks is reset to -1 and the loop retries. -1 draws
			// enum values until an eligible APP_ICON entry turns up, and below -1 copies the
			// native choice.
			if (showRecommendAppNo < 0)
			{
				if (showRecommendAppNo < -1)
				{
					showRecommendAppNo = showRecommendNativeNo;
				}
				else
				{
					do
					{
						showRecommendAppNo = UnityEngine.Random.Range(0, (int)HouseAdType.MAX);
					}
					while (!CheckShowAppAd(showRecommendAppNo) || (appDataList[showRecommendAppNo].adType != AdType.APP_ICON));
				}
			}
			else
			{
				if (!CheckShowAppAd(showRecommendAppNo) || (appDataList[showRecommendAppNo].adType != AdType.APP_ICON))
				{
					showRecommendAppNo = -1;
					continue;
				}
			}

			if (appDataList[showRecommendAppNo].adType == AdType.APP_ICON)
			{
				// The sprite is found by the icon texture's name, so the sprite collection needs a
				// sprite with each iconTex name.
				_appBtn.SetSprite(appDataList[showRecommendAppNo].iconTex.name);
				break;
			}
			else
			{
				// Reached when a copied native choice is not APP_ICON; -1 sends the next pass to
				// the random draw.
				showRecommendAppNo = -1;
			}
		}
	}

	public void ShowRecommendNative(bool _show = true)
	{
		adObj.Show(_show);
	}

	public bool IsShowNative()
	{
		return adObj.IsShow();
	}

	public void OpenRecommendAppStore(HouseAdType _appType = HouseAdType.MAX)
	{
		int num;
		// MAX, the default, means the current button choice.
		if (_appType == HouseAdType.MAX)
		{
			num = showRecommendAppNo;
		}
		else
		{
			num = (int)_appType;
		}
		Application.OpenURL(appDataList[num].GetUrl());
	}

	/// <summary>
	/// Index used by GetNativeHouseAdData when called without an argument. Awake sets it to 0, and
	/// RandomSelectNativeHouseAdNo replaces it.
	/// </summary>
	int imNativeHouseAdNo;

	public void RandomSelectNativeHouseAdNo()
	{
		while (true)
		{
			imNativeHouseAdNo = nativeAdList[UnityEngine.Random.Range(0, nativeAdList.Length)];
			if (CheckShowNativeAd(imNativeHouseAdNo))
			{
				break;
			}
		}
	}

	public AppData GetNativeHouseAdData(int _no = -1)
	{
		if (_no == -1)
		{
			_no = imNativeHouseAdNo;
		}
		return appDataList[_no];
	}

	/// <summary>
	/// 自分のゲームならtrue
	/// </summary>
	/// <param name="_adNo">広告タイプ</param>
	/// <returns></returns>
	public bool CheckMyAd(int _adNo)
	{
		return (myType == (HouseAdType)_adNo);    // そのゲームなら出さない
	}

	/// <summary>
	/// ゲーム内アプリ広告表示の判定
	/// </summary>
	/// <param name="_adNo">広告タイプ</param>
	/// <param name="_showData">広告表示用Data</param>
	/// <returns></returns>
	public bool CheckShowAppAd(int _adNo, string _showData = null)
	{
		// A null argument reads ShowAppData, whose getter may rebuild the list first.
		if (_showData == null)
		{
			_showData = ShowAppData;
		}

		// The surrounding commas make a whole-entry match: 2 matches ",2," but not ",12,".
		return ((_adNo < (int)HouseAdType.MAX)					// 決められたゲーム数の範囲内か
			&& (!CheckMyAd(_adNo))                              // そのゲームではないか
			&& (appDataList[_adNo].iconTex != null)             // iconTexの設定があるか
			&& !(_showData.IndexOf("," + _adNo + ",") < 0)		// 表示用Dataに表示する番号がふくまれているか
			);
	}

	/// <summary>
	/// ゲーム内ネイティブCM表示の判定
	/// </summary>
	/// <param name="_adNo">広告タイプ</param>
	/// <param name="_showData">広告表示用Data</param>
	/// <returns></returns>
	public bool CheckShowNativeAd(int _adNo, string _showData = null)
	{
		if (_showData == null)
		{
			_showData = ShowNativeData;
		}

		return ((_adNo < (int)HouseAdType.MAX)					// 決められたゲーム数の範囲内か
				&& (!CheckMyAd(_adNo))                          // そのゲームではないか
				&& (appDataList[_adNo].nativeAdTex != null)     // nativeAdTexの設定があるか
				&& !(_showData.IndexOf("," + _adNo + ",") < 0)	// 表示用Dataに表示する番号がふくまれているか
			   );
	}

	/// <summary>
	/// ゲーム内は判定しない。表示対象でゲームに設定がされているならtrue
	/// </summary>
	/// <param name="_adNo">広告タイプ</param>
	public bool CheckNativeAd(int _adNo)
	{
		// Checks only membership in nativeAdList, with no texture, myType or list checks.
		for (int i = 0; i < nativeAdList.Length; i++)
		{
			if (_adNo == nativeAdList[i])
			{
				return true;
			}
		}
		return false;
	}

	public string GetAppUrl(HouseAdType _appType = HouseAdType.MAX)
	{
		return appDataList[_appType == HouseAdType.MAX ? showRecommendAppNo : (int)_appType].GetUrl();
	}

	string PrefNativeAdData
	{
		get { return PlayerPrefs.GetString(PREF_NATIVCE_AD_DATA, DEF_NATIVCE_AD_DATA); }
		set { PlayerPrefs.SetString(PREF_NATIVCE_AD_DATA, value); }
	}

	string PREF_NATIVCE_AD_DATA = "PREF_NATIVCE_AD_DATA";
	string DEF_NATIVCE_AD_DATA = ",0,20,27,5,6,7,23,";

	string showAppData = "";
	string showNativeData = "";

	public string ShowAppData
	{
		get
		{
			// Assigning "" runs the setter, which builds the default list on first read.
			if (showAppData == "")
			{
				ShowAppData = "";
			}
			return showAppData;
		}
		set
		{
			showAppData = value;
			bool hasShowableApp = false;
			if (showAppData != "")
			{
				for (int i = 0; i < (int)HouseAdType.MAX; i++)
				{
					// The candidate string is passed explicitly, so the check does not re-enter
					// this getter.
					if (CheckShowAppAd(i, showAppData))
					{
						hasShowableApp = true;
						break;
					}
				}
			}
			if (!hasShowableApp)
			{
				// Example: myType DROP_ERASER with only entries 3 and 5 released gives ",1,3,5,".
				if (CheckMyAd((int)HouseAdType.DROP_ERASER))
				{
					showAppData = ",1,";
				}
				else
				{
					showAppData = ",0,";
				}
				for (int i = 1; i < (int)HouseAdType.MAX; i++)
				{
					if (i != (int)myType && appDataList[i].isReleased)
					{
						showAppData += i + ",";
					}
				}
			}
		}
	}

	public string ShowNativeData
	{
		get
		{
			if (showNativeData == "")
			{
				ShowNativeData = "";
			}
			return showNativeData;
		}
		set
		{
			showNativeData = value;
			bool hasShowableApp = false;
			if (showNativeData != "")
			{
				for (int i = 0; i < (int)HouseAdType.MAX; i++)
				{
					if (CheckShowNativeAd(i, showNativeData))
					{
						hasShowableApp = true;
						break;
					}
				}
			}
			if (!hasShowableApp)
			{
				// Rebuilds like ShowAppData, except no ",1," start is written when myType is
				// DROP_ERASER.
				if (!CheckMyAd((int)HouseAdType.DROP_ERASER))
				{
					showNativeData = ",0,";
				}
				for (int i = 1; i < (int)HouseAdType.MAX; i++)
				{
					if (i != (int)myType && appDataList[i].isReleased)
					{
						showNativeData += i + ",";
					}
				}
			}
		}
	}

	public bool IsLoaded()
	{
		return (showRecommendAppNo != -1
			&& showRecommendNativeNo != -1);
	}

	#region 広告の表示数をカウントして一定の値になったらLINE登録を表示する
	string SAVE_LINE_FLG = "SAVE_REVIEW_FLG";
	string SAVE_LINE_COUNT = "SAVE_REVIEW_COUNT";
	int LINE_SHOW_NO;
	int FIRST_INTERVAL = 3;
	int SECOND_INTERVAL = 10;
	string PREF_LINE_FRIEND_REGISTER = "PREF_LINE_FRIEND_REGISTER";
	/// <summary>
	/// Persisted as 1 or 0 under its own key.
	/// </summary>
	public bool LineFriendRegister
	{
		get { return PlayerPrefs.GetInt(PREF_LINE_FRIEND_REGISTER, 0) == 1; }
		set { PlayerPrefs.SetInt(PREF_LINE_FRIEND_REGISTER, value ? 1 : 0); }
	}

	/// <summary>
	/// LINEに登録済み
	/// </summary>
	public void PresentLineFriendRegister()
	{
		// The stored flag makes the point grant happen only once.
		if (!SingletonCustom<HouseAdManager>.Instance.LineFriendRegister)
		{
			SingletonCustom<HouseAdManager>.Instance.LineFriendRegister = true;

			GameSaveData.AddHavePoint(1000, true);

			StartCoroutine(_PlayPointGetProduction());
		}
	}

	/// <summary>
	/// Remembers whether the native ad was showing, waits at least one frame until it is hidden,
	/// then plays the point effect with 260 instead of 0 if it had been showing.
	/// </summary>
	private IEnumerator _PlayPointGetProduction()
	{
		bool isShow = IsShowNative();
		do
		{
			yield return null;
		}
		while (IsShowNative());

		SingletonCustom<PointGetProduction>.Instance.Play(1000, false, null, isShow ? 260f : 0f, true);
	}

	public void CheckShowLineFriendRegister(string _url)
	{
		// Matches only the exact URL that GetAppUrl builds for LORMERIO_LINE.
		if (_url == GetAppUrl(HouseAdType.LORMERIO_LINE))
		{
			PresentLineFriendRegister();
		}
	}

	/// <summary>
	/// Forces the LORMERIO_LINE entry into the native slot, filling adObj the same way
	/// UpdateRecommendApp does, then shows it.
	/// </summary>
	private void ShowLineFriendRegister()
	{
		// LINEのネイティブCMを強制設定する
		showRecommendNativeNo = (int)HouseAdType.LORMERIO_LINE;

		if (adObj.adTex != null)
		{
			adObj.adTex.texture = GetNativeHouseAdData(showRecommendNativeNo).nativeAdTex;
		}
		adObj.SetHouseAdClickListener(GetNativeHouseAdData(showRecommendNativeNo).GetUrl());
		if (adObj.adTitle != null)
		{
			adObj.adTitle.text = GetNativeHouseAdData(showRecommendNativeNo).appName;
		}
		if (adObj.adDescription != null)
		{
			adObj.adDescription.text = GetNativeHouseAdData(showRecommendNativeNo).appDesc;
		}
		ShowRecommendNative();
	}

	/// <summary>
	/// カウントして表示するかどうかの判定
	/// </summary>
	/// <returns>trueで表示操作</returns>
	public bool CheckShowLineFriendRegister()
	{
		if (!LineFriendRegister)
		{
			if (PlayerPrefs.GetInt(SAVE_LINE_FLG + LINE_SHOW_NO, 0) == 0) // まだ表示してない
			{
				// The count is incremented and saved before the test. Example: with intervals 3
				// and 10, the ad shows at counts 3, 10, 20, 30 and so on.
				PlayerPrefs.SetInt(SAVE_LINE_COUNT + LINE_SHOW_NO, PlayerPrefs.GetInt(SAVE_LINE_COUNT + LINE_SHOW_NO) + 1);
				PlayerPrefs.Save();

				if (PlayerPrefs.GetInt(SAVE_LINE_COUNT + LINE_SHOW_NO, 0) == FIRST_INTERVAL
					|| PlayerPrefs.GetInt(SAVE_LINE_COUNT + LINE_SHOW_NO, 0) % SECOND_INTERVAL == 0)
				{
					ShowLineFriendRegister();
					return true;
				}
			}
		}

		return false;
	}
	#endregion
}
