/*
 * Shows help through the shared OnlineDialogBase frame: Show casts the enum value to the dialog
 * index, and ClickHide plays the common button sound before hiding.
 */
using UnityEngine;

/// <summary>
/// 通信対戦のヘルプ。共通の枠に、種類で選んだダイアログを出す
/// </summary>
public class OnlineHelpDialog : OnlineDialogBase
{
	/// <summary>
	/// 値がダイアログの配列の番号
	/// </summary>
	public enum DIALOG_TYPE
	{
		HELP_MAIN,
	};

	public void Show( DIALOG_TYPE type )
	{
		ShowDialog( (int)type );
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		Hide( );
	}
}
