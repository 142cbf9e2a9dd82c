/*
 * ShowDialog and Hide each work in two steps through Invoke by method name. The frame changes at
 * once. After 0.3 s, ShowInvoke grows the chosen dialog from zero scale over 0.2 s, or HideInvoke
 * turns every dialog off after the shrink. showNo is shared, so Hide shrinks whichever dialog was
 * shown last.
 */
using UnityEngine;

/// <summary>
/// 通信対戦のダイアログの共通部分: 共通の枠に、番号で選んだダイアログを拡大して出し、縮めて消す
/// </summary>
public class OnlineDialogBase : MonoBehaviour
{
	[SerializeField]
	protected GameObject[] dialog;
	[SerializeField]
	protected GameObject Frame;

	//	出しているダイアログの番号
	private int showNo;

	/// <summary>
	/// 枠を出し、少し後でダイアログを出す
	/// </summary>
	protected void ShowDialog( int _no )
	{
		showNo = _no;
		Frame.SetActive( true );
		// Invoke finds the method by name, so renaming ShowInvoke or HideInvoke stops the timed
		// step.
		Invoke( "ShowInvoke", 0.3f );
	}

	public void ShowInvoke( )
	{
		// Scale starts at zero on x and y, keeping z, before iTween grows it to 1.
		dialog[showNo].transform.localScale = new Vector3( 0.0f, 0.0f, dialog[showNo].transform.localScale.z );
		iTween.ScaleTo( dialog[showNo], iTween.Hash( "x", 1, "y", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		dialog[showNo].SetActive( true );
	}

	public void Hide( )
	{
		iTween.ScaleTo( dialog[showNo], iTween.Hash( "x", 0, "y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		Frame.SetActive( false );
		Invoke( "HideInvoke", 0.3f );
	}

	public virtual void HideInvoke( )
	{
		for ( var i = 0; i < dialog.Length; i++ )
		{
			dialog[i].SetActive( false );
		}
	}
}
