/*
 * Shows icon stamps above players. A local click shows the icon at the player's own slot and
 * passes its number to the callback given to Init, while received icons go straight to ShowIcon.
 * Init must run first; before it, the own player number is -1 and ShowIcon rejects it.
 */
using UnityEngine;

/// <summary>
/// リアルタイム対戦のアイコンメッセージ(スタンプ): 自分が押したアイコンを知らせ、届いたアイコンをそのプレイヤーの所に出す
/// </summary>
public class IconMessageManager : SingletonCustom<IconMessageManager>
{
	[SerializeField, Header("プレイヤーごとの表示位置")]
	private Transform[] playerAnchor;
	[SerializeField, Header("アイコン(番号順)")]
	private GameObject[] iconPrefab;
	[SerializeField, Header("表示時間")]
	private float SHOW_TIME = 2.0f;

	//	自分のプレイヤー番号
	private int myPlayerNo = -1;
	//	自分がアイコンを押した時に呼ぶ
	private System.Action<int> pushCallBack;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(int _myPlayerNo, System.Action<int> _pushCallBack)
	{
		myPlayerNo = _myPlayerNo;
		pushCallBack = _pushCallBack;
	}

	/// <summary>
	/// 自分がアイコンを押した(アイコンボタンから)
	/// </summary>
	public void ClickIcon(int _iconNo)
	{
		ShowIcon(myPlayerNo, _iconNo);
		if (pushCallBack != null)
		{
			pushCallBack(_iconNo);
		}
	}

	/// <summary>
	/// プレイヤーの所にアイコンを出す
	/// </summary>
	public void ShowIcon(int _player, int _iconNo)
	{
		if (_player < 0 || _player >= playerAnchor.Length || _iconNo < 0 || _iconNo >= iconPrefab.Length)
		{
			return;
		}
		GameObject icon = Instantiate(iconPrefab[_iconNo], playerAnchor[_player].position, Quaternion.identity, playerAnchor[_player]);
		// Each icon is parented to the player's anchor and removed after SHOW_TIME seconds.
		Destroy(icon, SHOW_TIME);
	}
}
