/*
 * Challenge menu: OnEnable restores the last area, SettingArea redraws the area name, lock marks
 * for every area and clear marks for the selected area's stages, and the click handlers change the
 * area or start a stage. Each handler first checks IsActive, so input is ignored while another
 * layer is on top. An area opens when it is the first one or the previous area meets the save
 * data's clear requirement.
 */
using UnityEngine;

/// <summary>
/// チャレンジ選択シーン
/// エリアとそのステージを選んでチャレンジへ進む(前のエリアを規定数クリアするとエリアが開く)
/// </summary>
public class Scene_ChallengeSelect : MonoBehaviour
{
	[SerializeField]
	[Header("エリア名")]
	private TextMesh areaText;

	[SerializeField]
	[Header("エリアごとのロック表示")]
	private GameObject[] areaLockObj;

	[SerializeField]
	[Header("ステージごとのクリア表示")]
	private GameObject[] stageClearObj;

	private int selectAreaNo;		//	選択中のエリア

	//========================================================================//
	//	アクティブになったら
	//========================================================================//
	void OnEnable()
	{
		OpenLayer();
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

		// The menu BGM is restarted only when it is not already playing, so moving between menus
		// keeps it going.
		if( !SingletonCustom<AudioManager>.Instance.IsBgmPlaying( AudioManager.BGM_INDEX.MENU ) )
		{
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM, true );
			SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MENU, true, 0.0f, GameDataParams.BGM_VOLUME, 1.0f, 0.0f );
		}

		//	前回のエリア(開いていなければ最初のエリア)
		selectAreaNo = GameSaveData.GetSelectChallengeAreaNo();
		// A saved area that is out of range or locked falls back to area 0.
		if( selectAreaNo >= SingletonCustom<ChallengeStageData>.Instance.GetAreaNum() || !IsAreaUnlock( selectAreaNo ) )
		{
			selectAreaNo = 0;
		}
		SettingArea();
	}

	//========================================================================//
	//	レイヤーが閉じた時に呼ばれる関数
	//========================================================================//
	void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		ReturnScene();
	}
	//========================================================================//
	//	レイヤーが開いた時のコールバック関数登録関数
	//========================================================================//
	private void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
	}
	//========================================================================//
	//	自分のレイヤーが操作出来るかどうか取得する関数
	//========================================================================//
	bool IsActive()
	{
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	//========================================================================//
	//	エリアが開いているか(最初のエリア、または前のエリアを規定数クリア)
	//========================================================================//
	public bool IsAreaUnlock( int _areaNo )
	{
		// Example: area 2 opens once CheckChallengeUnlockNeedClear(1) is true; area 0 is always
		// open.
		return _areaNo == 0 || GameSaveData.CheckChallengeUnlockNeedClear( _areaNo - 1 );
	}

	//========================================================================//
	//	エリア表示
	//========================================================================//
	private void SettingArea()
	{
		// Areas are shown counting from 1, so selectAreaNo 0 reads エリア1.
		areaText.text = "エリア" + ( selectAreaNo + 1 );
		for( int i = 0; i < areaLockObj.Length; ++i )
		{
			// Each entry of areaLockObj is set using its index as the area number.
			areaLockObj[i].SetActive( !IsAreaUnlock( i ) );
		}
		//	選択中のエリアのステージごとのクリア
		for( int i = 0; i < stageClearObj.Length; ++i )
		{
			// Clear marks use the selected area with index i as the stage number.
			stageClearObj[i].SetActive( GameSaveData.IsChallengeClear( selectAreaNo, i ) );
		}
	}

	//========================================================================//
	//	エリア選択(ロック中は断る)
	//========================================================================//
	public void ClickAreaSelect( int _areaNo )
	{
		if( !IsActive() )
		{
			return;
		}
		// Out-of-range numbers are ignored silently, before any sound plays.
		if( _areaNo < 0 || _areaNo >= SingletonCustom<ChallengeStageData>.Instance.GetAreaNum() )
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		if( !IsAreaUnlock( _areaNo ) )
		{
			// The number shown is _areaNo itself, which is the previous area in 1-based display:
			// clicking the third area (_areaNo 2) asks for clears in エリア2.
			SingletonCustom<DM>.Instance.OpenDialog( DM.PARAM_LIST.DIALOG_TEXT, "エリア" + _areaNo + "のステージを" + System.Environment.NewLine + ChallengeData.STAGE_UNLOCK_NEED + "つクリアすると" + System.Environment.NewLine + "開放されます" );
			return;
		}

		selectAreaNo = _areaNo;
		SettingArea();
	}

	//========================================================================//
	//	ステージ選択: 選択を記録してチャレンジへ
	//========================================================================//
	public void ClickStageSelect( int _stageNo )
	{
		if( !IsActive() )
		{
			return;
		}
		if( !IsAreaUnlock( selectAreaNo ) )
		{
			return;
		}
		// The stage count for the bound comes from the selected area's stagePrefabName array.
		if( _stageNo < 0 || _stageNo >= SingletonCustom<ChallengeStageData>.Instance.stageList[selectAreaNo].stagePrefabName.Length )
		{
			return;
		}

		// Area, stage and CHALLENGE mode are saved before switching scenes.
		GameSaveData.SetSelectChallengeAreaNo( selectAreaNo );
		GameSaveData.SetSelectChallengeStageNo( _stageNo );
		GameSaveData.SetSelectGameMode( GameSaveData.MainGameMode.CHALLENGE, true );

		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.CHALLENGE, LoadingManager.FADE_TYPE.OUT );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	戻るボタン
	//========================================================================//
	public void ClickReturn()
	{
		if( !IsActive() )
		{
			return;
		}

		ReturnScene();
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
	}

	//========================================================================//
	//	タイトルに戻る
	//========================================================================//
	void ReturnScene()
	{
		// Both the back button and a layer close lead here.
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT );
	}
}
