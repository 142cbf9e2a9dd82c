/*
 * Picks one of the base class's dialogs by failure type. Once the player closes it, the scene goes
 * to the title unless the type is NONE.
 */
using UnityEngine;

/// <summary>
/// 通信失敗のダイアログ。NONEは閉じるだけ、TITLE(ログイン失敗)とDISCONNECT(対戦相手が
/// 決まった後の中断)は閉じるとタイトルへ戻る
/// </summary>
public class OnlineAccessFailedDialog : OnlineDialogBase
{
	/// <summary>
	/// 値がダイアログの配列の番号
	/// </summary>
	public enum FAILED_TYPE
	{
		NONE,
		TITLE,
		DISCONNECT,
	};
	public FAILED_TYPE failedType;

	[SerializeField]
	private Scene_Online sceneOnline;

	public void Show( FAILED_TYPE type )
	{
		// 表示中なら前のダイアログを消して出し直す
		HideInvoke();
		failedType = type;
		ShowDialog( (int)type );
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		Hide( );
		if ( failedType != FAILED_TYPE.NONE )
		{
			// The dialog's shrink still runs, since Hide was started before the scene change.
			sceneOnline.ToTitle();
		}
	}

	// 出し直し・閉じ終わりで、まだ出ていないダイアログの予約も取り消す
	public override void HideInvoke( )
	{
		CancelInvoke();
		base.HideInvoke();
	}
}
