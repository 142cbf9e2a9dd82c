using UnityEngine;

/// <summary>
/// 通信失敗のダイアログ。NONEは閉じるだけ、TITLE(ログイン失敗)とDISCONNECT(対戦相手が
/// 決まった後の中断)は閉じるとタイトルへ戻る
/// </summary>
public class OnlineAccessFailedDialog : MonoBehaviour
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

	[SerializeField]
	private GameObject[] dialog;
	[SerializeField]
	private GameObject Frame;

	public void Show( FAILED_TYPE type )
	{
		// 表示中なら前のダイアログを消して出し直す
		HideInvoke();
		failedType = type;

		Frame.SetActive( true );
		Invoke( "ShowInvoke", 0.3f );
	}

	public void ShowInvoke( )
	{
		dialog[(int)failedType].transform.localScale = new Vector3( 0.0f, 0.0f, dialog[(int)failedType].transform.localScale.z );
		iTween.ScaleTo( dialog[(int)failedType], iTween.Hash( "x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog[(int)failedType].SetActive( true );
	}

	public void ClickHide()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		Hide( );
		if ( failedType != FAILED_TYPE.NONE )
		{
			sceneOnline.ToTitle();
		}
	}

	public void Hide( )
	{
		iTween.ScaleTo( dialog[(int)failedType], iTween.Hash( "x", 0, "y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		Frame.SetActive( false );
		Invoke( "HideInvoke", 0.3f );
	}

	public void HideInvoke( )
	{
		CancelInvoke();
		for ( var i = 0; i < dialog.Length; i++ )
		{
			dialog[i].SetActive( false );
		}
	}
}
