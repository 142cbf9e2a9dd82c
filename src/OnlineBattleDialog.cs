/*
 * Builds the record text from sceneOnline.myData, then shows the chosen dialog through
 * OnlineDialogBase. For BATTLE_LEFT it compares the record with the counts saved under
 * OnlineMain's DEFINE_BEFORE keys.
 */
using UnityEngine;

/// <summary>
/// 対戦結果のダイアログ。対戦から戻った時は結果の送信中から枠を出しておき(ShowFrame)、
/// 勝ち・負け・引き分けと戦績を出す。BATTLE_LEFTは前回見た戦績(DEFINE_BEFORE_*)からの
/// 増えた分で、増えていなければ出さない
/// </summary>
public class OnlineBattleDialog : OnlineDialogBase
{
	/// <summary>
	/// 値がダイアログの配列の番号
	/// </summary>
	public enum DIALOG_TYPE
	{
		BATTLE_WIN,
		BATTLE_LOSE,
		BATTLE_DRAW,
		BATTLE_LEFT,
	};
	public DIALOG_TYPE dialogType;

	[SerializeField]
	private Scene_Online sceneOnline;

	[SerializeField, Header("戦績")]
	private TextMesh battleText;

	/// <summary>
	/// 枠だけ出す
	/// </summary>
	public void ShowFrame()
	{
		HideInvoke();
		Frame.SetActive( true );
	}

	public void Show( DIALOG_TYPE type )
	{
		OnlineUserData myData = sceneOnline.myData;
		if ( type == DIALOG_TYPE.BATTLE_LEFT )
		{
			// 初めての時は前回の戦績がない
			if ( !PlayerPrefs.HasKey( OnlineMain.DEFINE_BEFORE_WIN ) )
			{
				return;
			}
			// Example: 12 wins now and 10 saved put 2 wins in the text; losses and draws work the
			// same way.
			int win = myData.win - PlayerPrefs.GetInt( OnlineMain.DEFINE_BEFORE_WIN, 0 );
			int lose = myData.lose - PlayerPrefs.GetInt( OnlineMain.DEFINE_BEFORE_LOSE, 0 );
			int draw = myData.draw - PlayerPrefs.GetInt( OnlineMain.DEFINE_BEFORE_DRAW, 0 );
			if ( win == 0 && lose == 0 && draw == 0 )
			{
				return;
			}
			battleText.text = "前回から " + win + "勝 " + lose + "敗 " + draw + "分";
		}
		else
		{
			battleText.text = myData.win + "勝 " + myData.lose + "敗 " + myData.draw + "分";
		}

		// The early returns above skip this, so a frame already shown by ShowFrame stays as it is.
		HideInvoke();
		dialogType = type;
		ShowDialog( (int)type );
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		Hide( );
	}

	// 出し直し・閉じ終わりで、まだ出ていないダイアログの予約も取り消す
	public override void HideInvoke( )
	{
		CancelInvoke();
		base.HideInvoke();
	}
}
