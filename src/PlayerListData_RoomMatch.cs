/*
 * One room slot row: SetData only forwards title, name and ball to UserDataFrame, while SwitchOn
 * and SwitchOff choose which of the two displays is visible, leaving exactly one active.
 */
using UnityEngine;

/// <summary>
/// ルームのプレイヤー一覧の1行(参加者の表示か、空きの表示)
/// </summary>
public class PlayerListData_RoomMatch : MonoBehaviour
{
	[SerializeField, Header("参加者の表示")]
	private UserDataFrame userData;
	[SerializeField, Header("空きの表示")]
	private GameObject emptyObj;

	/// <summary>
	/// 称号・名前・ボール
	/// </summary>
	public void SetData(string _achieve, string _name, int _ball)
	{
		userData.SetData(_achieve, _name, _ball);
	}

	/// <summary>
	/// 参加者がいる
	/// </summary>
	public void SwitchOn()
	{
		userData.gameObject.SetActive(true);
		emptyObj.SetActive(false);
	}

	/// <summary>
	/// 空き(待っている)
	/// </summary>
	public void SwitchOff()
	{
		userData.gameObject.SetActive(false);
		emptyObj.SetActive(true);
	}
}
