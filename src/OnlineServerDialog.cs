/*
 * Shows one of three server dialogs over a backdrop frame. Show stores the type and its text,
 * activates Frame and pops the matching dialog in 0.3 seconds later. Hide shrinks the dialog,
 * turns Frame off and deactivates every dialog 0.3 seconds later. The dialog array is indexed by
 * the enum value, so it must hold its entries in DIALOG_TYPE order.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineServerDialog : MonoBehaviour
{

	public enum DIALOG_TYPE
	{
		SERVER_VERSION,
		SERVER_MESSAGE,
		SERVER_ERROR
	};
	public DIALOG_TYPE dialogType;
	[SerializeField]
	private Scene_Online sceneOnline;

	[SerializeField]
	private GameObject[] dialog;
	[SerializeField]
	private Text message;
	[SerializeField]
	private Text error;
	[SerializeField]
	private GameObject Frame;

	// Use this for initialization
	void Start( )
	{

	}

	public void Show( DIALOG_TYPE type, string text = "" )
	{
		dialogType = type;

		// Only SERVER_MESSAGE and SERVER_ERROR use the text; SERVER_VERSION ignores it.
		if ( dialogType == DIALOG_TYPE.SERVER_MESSAGE )
		{
			message.text = text;
		}
		if ( dialogType == DIALOG_TYPE.SERVER_ERROR )
		{
			error.text = text;
		}

		Frame.SetActive( true );
		Invoke( "ShowInvoke", 0.3f );
	}

	public void ShowInvoke( )
	{
		// The dialog starts at zero scale and grows to full size in 0.2 seconds.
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

    public void ToStart()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		sceneOnline.ToStart();
		Hide();
	}

    public void ToTitle()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		sceneOnline.ToTitle();
		Hide();
	}

	/// <summary>
	/// Opens the store page for the running platform, iOS or otherwise Android, and leaves the
	/// dialog open.
	/// </summary>
	public void ToMarket()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		Debug.Log("マーケットへ");
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL( Define.URL_IOS_STORE );
		}
		else
		{
			Application.OpenURL( Define.URL_ANDROID_STORE );
		}
	}
}
