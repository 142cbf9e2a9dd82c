/*
 * Offers an extra battle for points: with fewer than USE_POINT points only a notice opens,
 * otherwise a confirm dialog whose yes spends the points, lowers the day's battle count via
 * OnlineMain and starts the rival search.
 */
using UnityEngine;

/// <summary>
/// 今日の対戦回数を使い切った時のダイアログ。ポイントを使うと1回増えて、そのまま対戦相手を探す
/// </summary>
public class OnlinePointDialog : MonoBehaviour
{
	//	1回分のポイント
	private const int USE_POINT = 100;

	[SerializeField]
	private OnlineMain onlineMain;

	public void Show()
	{
		if ( GameSaveData.GetHavePoint() < USE_POINT )
		{
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "ポイントが足りません" + System.Environment.NewLine + "(所持 " + GameSaveData.GetHavePoint() + "P)",
				DM.PARAM_LIST.SHOW_BACK_FADE, true,
				DM.PARAM_LIST.CALL_BACK, DM.List( Cancel ) );
			return;
		}

		SingletonCustom<DM>.Instance.OpenDialog(
			DM.PARAM_LIST.DIALOG_TEXT, USE_POINT + "Pを使って" + System.Environment.NewLine + "対戦しますか？" + System.Environment.NewLine + "(所持 " + GameSaveData.GetHavePoint() + "P)",
			DM.PARAM_LIST.SHOW_BACK_FADE, true,
			DM.PARAM_LIST.DIALOG_SIZE_H, 380f,
			DM.PARAM_LIST.DIALOG_SIZE_W, 600f,
			DM.PARAM_LIST.CALL_BACK, DM.List( UsePoint, Cancel ) );
	}

	private void UsePoint()
	{
		// e.g. 250P drops to 150P.
		GameSaveData.ReduceHavePoint( USE_POINT );
		onlineMain.MinusDayBattleNum();
		onlineMain.StateType = OnlineMain.STATE_TYPE.FIND_RIVAL;
		onlineMain.FindRival();
	}

	private void Cancel()
	{
		// Resetting to NONE lets the back key work again, since Scene_Online ignores it on the
		// main screen while this state is not NONE.
		onlineMain.StateType = OnlineMain.STATE_TYPE.NONE;
	}
}
