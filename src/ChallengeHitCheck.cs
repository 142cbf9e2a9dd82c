/*
 * Counts how many times tagged objects touch this area during a challenge game. Collisions and
 * trigger entries both feed one counter, which GetHitCnt reports.
 */
using UnityEngine;

/// <summary>
/// 接触判定エリア
/// ゲーム中にボール(設定によりオブジェクトも)が触れた回数を数える
/// </summary>
public class ChallengeHitCheck : MonoBehaviour
{
	[SerializeField, Header("タグ”Ball”と判定する")]
	private bool IS_BALL = true;

	[SerializeField, Header("タグ”Object”と判定する")]
	private bool IS_OBJECT;

	// 接触回数(ステージ中は戻さない)
	private int hitCnt;

	/// <summary>
	/// 接触回数を取得
	/// </summary>
	public int GetHitCnt()
	{
		return hitCnt;
	}

	private void OnCollisionEnter(Collision _col)
	{
		CountHit(_col.gameObject.tag);
	}

	private void OnTriggerEnter(Collider _col)
	{
		CountHit(_col.gameObject.tag);
	}

	/// <summary>
	/// ゲーム中の指定タグの接触だけ数える
	/// </summary>
	private void CountHit(string _tag)
	{
		if (!Scene_Challenge.IsDuringGame())
		{
			return;
		}

		// With both flags set, a Ball contact and an Object contact each add one. Other tags never
		// count.
		if ((IS_BALL && _tag == ConstBase.TAG.BALL) ||
			(IS_OBJECT && _tag == ConstBase.TAG.OBJECT))
		{
			++hitCnt;
		}
	}
}
