/*
 * Ball selection before stage select. OnEnable registers the layer, sets up buttons in
 * BallListManager's select order and shows the current choice; ClickBall stores a pick in the slot
 * from SelectSlot, and ClickDecision steps through the players until all have chosen. Single mode
 * uses the shared slot -1.
 */
using UnityEngine;

/// <summary>
/// ボール選択シーン: 使えるボールを選んでステージ選択へ(みんなでの時は一人ずつ順番に)
/// </summary>
public class Scene_BallSelect : MonoBehaviour
{
	[SerializeField, Header("ボールの詳細")]
	private BallSelectManager ballSelectManager;
	[SerializeField, Header("ボールのボタン(表示順)")]
	private BallSelectButton[] ballButton;

	//	今選んでいるプレイヤー
	private int selectPlayerNo;
	//	ボタンの設定済み
	private bool isInit;

	private void OnEnable()
	{
		OpenLayer();
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		selectPlayerNo = 0;
		// The single layout is used for one player or for single mode.
		ballSelectManager.SettingLayout(GameSaveData.GetPlayerNum() == 1 || GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE));
		ballSelectManager.Init();

		//	ボタンの設定は一度だけ、以後は開放状態だけ更新
		int[] order = SingletonCustom<BallListManager>.Instance.GetSelectOrder();
		// Stops at the shorter of the buttons and the order, so extra buttons stay untouched.
		for (int i = 0; i < ballButton.Length && i < order.Length; i++)
		{
			// SetData wires mesh, material and click callback on the first enable; later enables
			// only refresh whether each ball is unlocked.
			if (isInit)
			{
				ballButton[i].SetUnlockData(GameSaveData.IsUnlockBall(order[i]));
			}
			else
			{
				ballButton[i].SetData(i, order[i], SingletonCustom<BallListManager>.Instance.GetMesh(order[i]), SingletonCustom<BallListManager>.Instance.GetMaterial(order[i]), ClickBall, GameSaveData.IsUnlockBall(order[i]));
			}
		}
		isInit = true;
		ballSelectManager.CreateBall(GameSaveData.GetSelectBallNo(SelectSlot()));
	}

	void LayerEnd(SceneManager.LayerCloseType _closeType)
	{
		ReturnScene();
	}

	void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
	}

	bool IsActive()
	{
		// True only while this layer's LayerEnd is the top close callback, so input under another
		// layer is ignored.
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	//	選んでいるプレイヤーのボールの保存先(ひとりの時は共通)
	int SelectSlot()
	{
		return GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE) ? -1 : selectPlayerNo;
	}

	/// <summary>
	/// ボールのボタン: 開放済みなら選ぶ、ロック中は選べない
	/// </summary>
	public void ClickBall(int _buttonNo, int _ballNo)
	{
		if (!IsActive() || !GameSaveData.IsUnlockBall(_ballNo))
		{
			return;
		}
		GameSaveData.SetSelectBallNo(_ballNo, SelectSlot());
		ballSelectManager.CreateBall(_ballNo);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	/// <summary>
	/// 決定: 次のプレイヤーへ、最後ならステージ選択へ
	/// </summary>
	public void ClickDecision()
	{
		if (!IsActive())
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		if (SelectSlot() == -1)
		{
			// In single mode the shared pick is copied into slot 0 before leaving.
			GameSaveData.SetSelectBallNo(GameSaveData.GetSelectBallNo(-1), 0);
		}
		else if (selectPlayerNo + 1 < GameSaveData.GetPlayerNum())
		{
			selectPlayerNo++;
			ballSelectManager.CreateBall(GameSaveData.GetSelectBallNo(selectPlayerNo));
			return;
		}
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT);
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	public void ClickReturnButton()
	{
		if (!IsActive())
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		ReturnScene();
	}

	void ReturnScene()
	{
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.GAME_SELECT, LoadingManager.FADE_TYPE.OUT);
	}
}
