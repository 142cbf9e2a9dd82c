using UnityEngine;

/// <summary>
/// 通信対戦のヘルプ。共通の枠に、種類で選んだダイアログを出す
/// </summary>
public class OnlineHelpDialog : MonoBehaviour
{
	/// <summary>
	/// 値がダイアログの配列の番号
	/// </summary>
	public enum DIALOG_TYPE
	{
		HELP_MAIN,
	};
	public DIALOG_TYPE dialogType;

	[SerializeField]
	private GameObject[] dialog;
	[SerializeField]
	private GameObject Frame;

	public void Show( DIALOG_TYPE type )
	{
		dialogType = type;

		Frame.SetActive( true );
		Invoke( "ShowInvoke", 0.3f );
	}

	public void ShowInvoke( )
	{
		dialog[(int)dialogType].transform.localScale = new Vector3( 0.0f, 0.0f, dialog[(int)dialogType].transform.localScale.z );
		iTween.ScaleTo( dialog[(int)dialogType], iTween.Hash( "x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog[(int)dialogType].SetActive( true );
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		Hide( );
	}

	public void Hide( )
	{
		iTween.ScaleTo( dialog[(int)dialogType], iTween.Hash( "x", 0, "y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		Frame.SetActive( false );
		Invoke( "HideInvoke", 0.3f );
	}

	public void HideInvoke( )
	{
		for ( var i = 0; i < dialog.Length; i++ )
		{
			dialog[i].SetActive( false );
		}
	}
}
