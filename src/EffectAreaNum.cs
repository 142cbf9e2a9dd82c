/*
 * Holds inspector references for an area-number display: the background, the root objects and text
 * meshes for the area title and number, and a delegate type for a close callback.
 */
using UnityEngine;

public class EffectAreaNum : MonoBehaviourExtension
{
	//背景
	[SerializeField, Header("背景")]
	private Transform background;
	
	//エリアタイトル
	[SerializeField, Header("エリアタイトル　ルート")]
	private GameObject objRootAreaTitle;
	//エリア数
	[SerializeField, Header("エリア数　ルート")]
	private GameObject objRootAreaNum;


	//エリアタイトル
	[SerializeField, Header("エリアタイトル テキスト")]
	private TextMesh textAreaTitle;
	//エリア数
	[SerializeField, Header("エリア数　テキスト")]
	private TextMesh textAreaNum;
	
	
	public delegate void CloseMethod();
	CloseMethod closeMethod = null;

	public void Show(CloseMethod _close_method)
	{
	}
}
