/*
 * Moves this object by MOVE_VEC per second for MOVE_TIME seconds. It can wait for Scene_Challenge
 * to report the game started and pause once it reports the game ended. After MOVE_TIME the object
 * stays put.
 */
using UnityEngine;

/// <summary>
/// 動的オブジェクト
/// 直線移動(無効で置いておき、スイッチで有効にされると動き出す)
/// </summary>
public class ObjMove : MonoBehaviour {
	// ゲーム開始を待つ
	[SerializeField]
	[Header("ゲーム開始を待つ")]
	private bool START_WAIT = true;
	// 終了時停止
	[SerializeField]
	[Header("終了時停止")]
	private bool END_STOP = true;
	// 1秒あたりの移動量
	[SerializeField]
	[Header("1秒あたりの移動量")]
	private Vector3 MOVE_VEC = new Vector3(0.0f, 0.0f, 1.0f);
	// ローカル座標での移動
	[SerializeField]
	[Header("ローカル座標での移動")]
	private bool IS_LOCAL = true;
	// 移動する時間
	[SerializeField]
	[Header("移動する時間")]
	private float MOVE_TIME = 2.0f;

	// 移動した時間
	private float moveTime;

	void Update() {
		if(START_WAIT) {
			if(!Scene_Challenge.isGameStart) { return; }
		}
		if(END_STOP) {
			if(Scene_Challenge.isGameEnd) { return; }
		}

		// 移動時間を過ぎたら止まる
		if(moveTime >= MOVE_TIME) {
			return;
		}
		// The last step is cut short so the total travel is exactly MOVE_VEC * MOVE_TIME. Example:
		// MOVE_TIME 2, moveTime 1.98 and deltaTime 0.05 give a step of 0.02.
		float delta = Mathf.Min(Time.deltaTime, MOVE_TIME - moveTime);
		moveTime += delta;

		if(IS_LOCAL) {
			transform.localPosition += MOVE_VEC * delta;
		}
		else {
			transform.position += MOVE_VEC * delta;
		}
	}
}
