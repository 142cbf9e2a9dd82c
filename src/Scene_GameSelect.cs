/* -------------------------------------------------------------
    << Scene_GameSelect >>

  ・概要
	プレイ人数選択シーン

  ・補足・注意点
	特になし
 ------------------------------------------------------------- */

using UnityEngine;

/// <summary>
/// Settings screen shown before ball selection. In single mode it offers a mode choice, an enemy
/// strength dialog and a frame count; otherwise it offers a player count and a frame count. Init
/// switches the anchors for the current mode and, in single mode, loads the three values saved as
/// one PlayerPrefs string into GameSaveData. Each click writes to GameSaveData and then calls
/// SettingData, which reparents a highlight frame under the chosen button and updates the strength
/// textures and label. Start and Return save the single-mode values back before leaving, but
/// closing the layer through LayerEnd does not.
/// </summary>
public class Scene_GameSelect : MonoBehaviour
{
	// ボタンの種類
	public enum ButtonType
	{
		MODE,
		ENEMY_STRENGTH,
		FRAME_NUM,
		PLAYER_NUM,
	};

	[SerializeField]
	[Header("モード選択アンカー")]
	private GameObject modeAnchor;

	[SerializeField]
	[Header("モード選択ボタン")]
	private Transform[] modeBtn;

	[SerializeField]
	[Header("モード選択フレーム")]
	private Transform modeSeleFrame;

	[SerializeField]
	[Header("敵強さ暗転画像")]
	private GameObject enemyStrengthFadeTex;

	[SerializeField]
	[Header("敵強さ文字画像")]
	private tk2dSpriteController enemyStrengthTextTex;

	[SerializeField]
	[Header("敵強さボタン")]
	private tk2dSlicedController enemyStrengthButton;

	[SerializeField]
	[Header("敵強さダイアログボタンアンカー")]
	private Transform[] enemyStrengttButtonList;

	[SerializeField]
	[Header("敵強さ選択フレーム")]
	private Transform enemyStrengttSeleFrame;

	[SerializeField]
	[Header("敵強さ文字")]
	private TextMesh enemyStrengthText;

	/// <summary>
	/// Strength in effect when the dialog opened, so cancelling can restore it.
	/// </summary>
	private int enemyStrengthBuf;


	[SerializeField]
	[Header("プレイヤー人数選択アンカー")]
	private GameObject playerNumSeleAnchor;

	[SerializeField]
	[Header("プレイヤー人数ボタン")]
	private Transform[] playerNumBtn;

	[SerializeField]
	[Header("プレイヤー人数ボタン選択フレーム")]
	private Transform playerNumSeleFrame;

	[SerializeField]
	[Header("フレーム数選択アンカー")]
	private Transform frameNumSeleAnchor;

	[SerializeField]
	[Header("フレーム数ボタン")]
	private Transform[] frameNumBtn;

	[SerializeField]
	[Header("フレーム数ボタン選択フレーム")]
	private Transform frameNumSeleFrame;

	[SerializeField]
	[Header("ページアンカー")]
	private GameObject[] pageAnchor;

	[SerializeField]
	[Header("ボタンアンカー")]
	private GameObject[] buttonAnchor;



	class SingleSettingData
	{
		public int			memberNum;
		public int			aiStrength;
		public int			frameNum;

		public SingleSettingData( int _memberNum, int _aiStrength, int _frameNum )
		{
			memberNum	= _memberNum;
			aiStrength	= _aiStrength;
			frameNum	= _frameNum;
		}
	}

	/// <summary>
	/// Loaded from PlayerPrefs on first use and then kept; saving writes to this object first.
	/// </summary>
	private SingleSettingData singleSettingData;

	private string PREF_SINGLE_SETTING = "PREF_SINGLE_SETTING";

	public static string[] EnemyStrengthTextList = new string[]
	{
		"とても弱い",
		"弱い",
		"普通",
		"強い",
		"とても強い",
	};

	void OnEnable()
	{
		OpenLayer();

		AdManager.Instance.ShowFullScreen(0);

		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		// BGM再生
		if(!SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MENU))
		{
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0, GameDataParams.BGM_VOLUME);
		}

		Init();
	}

	private void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		ReturnScene();
	}

	// レイヤーが表示された時に毎回呼ぶこと
	void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	// レイヤーが表示されているか
	bool IsActive()
	{
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	SingleSettingData GetSingleSettingData()
	{
		if ( singleSettingData == null )
		{
			// Stored as "members,strength,frames"; with nothing saved the values are 1 member,
			// strength 2 and frame index 0.
			var strs = PlayerPrefs.GetString( PREF_SINGLE_SETTING, "1,2,0").Split( ',' );
			singleSettingData	= new SingleSettingData(
									int.Parse( strs[0] ),
									int.Parse( strs[1] ),
									int.Parse( strs[2] )
			);
		}

		return singleSettingData;
	}

	void LoadSingleSettingMemberNum()
	{
		GameSaveData.SetMemberNum ( GetSingleSettingData().memberNum, false );
		GameSaveData.SetAiStrength( GetSingleSettingData().aiStrength, false );
		GameSaveData.SetPlayFrameNum( GetSingleSettingData().frameNum );
	}

	void SaveSingleSettingMemberNum()
	{
		GetSingleSettingData().memberNum	= GameSaveData.GetMemberNum();
		GetSingleSettingData().aiStrength	= GameSaveData.GetAiStrength();
		GetSingleSettingData().frameNum		= GameSaveData.GetPlayFrameNum();

		PlayerPrefs.SetString( 
			PREF_SINGLE_SETTING,
			GetSingleSettingData().memberNum + "," +
			GetSingleSettingData().aiStrength + "," +
			GetSingleSettingData().frameNum
			);
	}

	// 初期化
	void Init()
	{
		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE))
		{
			modeAnchor.SetActive(true);
			playerNumSeleAnchor.SetActive(false);

			// Single mode moves the frame-count row down because the mode row is also shown.
			frameNumSeleAnchor.SetLocalPositionY(-53.5f);

			buttonAnchor[0].SetActive(true);
			buttonAnchor[1].SetActive(false);

			LoadSingleSettingMemberNum();
		}
		else
		{
			modeAnchor.SetActive(false);
			playerNumSeleAnchor.SetActive(true);

			frameNumSeleAnchor.SetLocalPositionY(0);

			buttonAnchor[0].SetActive(false);
			buttonAnchor[1].SetActive(true);
		}

		// Each case refreshes only when its anchor is active, except FRAME_NUM, which always
		// refreshes.
		SettingData((int) ButtonType.MODE);
		SettingData((int) ButtonType.ENEMY_STRENGTH);
		SettingData((int) ButtonType.PLAYER_NUM);
		SettingData((int) ButtonType.FRAME_NUM);

		pageAnchor[0].SetActive(true);
		pageAnchor[1].SetActive(false);
	}

	private void SettingData(int _type)
	{
		switch(_type)
		{
			case (int) ButtonType.MODE:
				if(modeAnchor.activeSelf)
				{
					// Member count starts at 1, so 1 member uses button 0. Zeroing local position
					// and setting scale to 1 puts the frame exactly on the new parent button.
					modeSeleFrame.parent = modeBtn[GameSaveData.GetMemberNum() - 1];
					modeSeleFrame.SetLocalPosition(0, 0, 0);
					modeSeleFrame.SetLocalScale(1, 1, 1);
					// The fade image over the strength control is shown when the member count is
					// 1.
					enemyStrengthFadeTex.SetActive(GameSaveData.GetMemberNum() == 1);
				}
				break;

			case (int) ButtonType.ENEMY_STRENGTH:
				if (modeAnchor.activeSelf)
				{
					enemyStrengttSeleFrame.parent = enemyStrengttButtonList[GameSaveData.GetAiStrength()];
					enemyStrengttSeleFrame.SetLocalPosition(0, 0, 0);
					enemyStrengttSeleFrame.SetLocalScale(1, 1, 1);

					// Replaces only the last character of each texture name. Strength 2 gives a
					// text texture ending in 2 and a button texture ending in 4, so both names
					// must end in a single digit.
					enemyStrengthTextTex.TextureName = enemyStrengthTextTex.TextureName.Remove(enemyStrengthTextTex.TextureName.Length - 1, 1) + GameSaveData.GetAiStrength();
					enemyStrengthButton.TextureName = enemyStrengthButton.TextureName.Remove(enemyStrengthButton.TextureName.Length - 1, 1) + (GameSaveData.GetAiStrength() + 2);

					// While the dialog page is open the label is left as it was;
					// ClickEnemyStrengthClose hides that page first so the label is refreshed on
					// close.
					if(!pageAnchor[1].activeSelf)
					{
						enemyStrengthText.text = "現在は「" + ColorPalet.ConvertColor(EnemyStrengthTextList[GameSaveData.GetAiStrength()], "FFE71AFF") + "」に" + System.Environment.NewLine + "設定されています";
					}
				}
				break;

			case (int) ButtonType.PLAYER_NUM:
				if (playerNumSeleAnchor.activeSelf)
				{
					// Player buttons start at a count of 2, so 2 players use button 0.
					playerNumSeleFrame.parent = playerNumBtn[GameSaveData.GetMemberNum() - 2];
					playerNumSeleFrame.SetLocalPosition(0, 0, 0);
					playerNumSeleFrame.SetLocalScale(1, 1, 1);
				}
				break;

			case (int) ButtonType.FRAME_NUM:
				// The frame value is used directly as the button index.
				frameNumSeleFrame.parent = frameNumBtn[GameSaveData.GetPlayFrameNum()];
				frameNumSeleFrame.SetLocalPosition(0, 0, 0);
				frameNumSeleFrame.SetLocalScale(1, 1, 1);	
				break;
		}
	}

	// プレイ人数ボタン押下時処理
	public void ClickModeNo(int _no)
	{
		if (!IsActive()) { return; }

		// Button 0 means 1 member, matching the minus one in SettingData.
		GameSaveData.SetMemberNum(_no + 1, true);

		SettingData((int) ButtonType.MODE);
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	// 敵AIの強さボタン押下時処理
	public void ClickEnemyStrength()
	{
		if (!IsActive()) { return; }

		enemyStrengthBuf = GameSaveData.GetAiStrength();

		pageAnchor[0].SetActive(false);
		pageAnchor[1].SetActive(true);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	public void ClickEnemyStrength(int _no)
	{
		// Applied and saved at once; ClickEnemyStrengthClose decides whether to keep it.
		GameSaveData.SetAiStrength(_no, true);

		SettingData((int) ButtonType.ENEMY_STRENGTH);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	public void ClickEnemyStrengthClose(int _no)
	{
		pageAnchor[1].SetActive(false);

		// Close button 0 cancels by restoring the strength saved when the dialog opened; any other
		// value keeps the current choice.
		if(_no == 0)
		{
			GameSaveData.SetAiStrength(enemyStrengthBuf, true);
		}

		SettingData((int) ButtonType.ENEMY_STRENGTH);

		pageAnchor[0].SetActive(true);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	// プレイ人数ボタン押下時処理
	public void ClickPlayerNum(int _no)
	{
		if (!IsActive()) { return; }

		// The same value sets both the member count and the player count.
		GameSaveData.SetMemberNum(_no, true);
		GameSaveData.SetPlayerNum(_no, true);

		SettingData((int) ButtonType.PLAYER_NUM);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	// フレーム数ボタン押下時処理
	public void ClickFrameNum(int _no)
	{
		if (!IsActive()) { return; }

		GameSaveData.SetPlayFrameNum(_no);

		SettingData((int) ButtonType.FRAME_NUM);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	// ゲームスタートボタン押下時処理
	public void ClickStartButton()
	{
		if (!IsActive()) { return; }

		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE))
		{
			SaveSingleSettingMemberNum();
		}
		
		// ゲーム画面へ
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.BALL_SELECT, LoadingManager.FADE_TYPE.OUT);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	// モード選択シーンに戻るボタン
	public void ClickReturnButton()
	{
		if (!IsActive()) { return; }

		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE))
		{
			SaveSingleSettingMemberNum();
		}

		ReturnScene();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	void ReturnScene()
	{
		// Single mode returns to the title; every other mode returns to the multiplayer mode
		// select.
		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE))
		{
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT);
		}
		else
		{
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MULTI_MODE_SELECT, LoadingManager.FADE_TYPE.OUT);
		}
	}
}
