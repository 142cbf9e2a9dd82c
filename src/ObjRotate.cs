/*
 * Spins its transform every frame by a fixed Euler step on each axis that is not frozen, gated by
 * the scene start and end flags. It can also unparent child rigidbodies that start moving fast, so
 * they leave the spin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 動的オブジェクト
/// 回転
/// </summary>
public class ObjRotate : MonoBehaviour {
	// 回転無効：X軸
	[SerializeField]
	[Header("回転無効：X軸")]
	private bool FREEZE_ROT_IS_X;
	// 回転無効：Y軸
	[SerializeField]
	[Header("回転無効：Y軸")]
	private bool FREEZE_ROT_IS_Y;
	// 回転無効：Z軸
	[SerializeField]
	[Header("回転無効：Z軸")]
	private bool FREEZE_ROT_IS_Z;

	// 一緒に回転させる動的オブジェクトにボールが接触した場合の切り離し
	[SerializeField]
	[Header("一緒に回転させる動的オブジェクトにボールが接触した場合の切り離し")]
	private bool IS_HIT_BALL;
	/// <summary>
	/// CheckChildRigidObj fills this list from GetComponentsInChildren, which also includes a
	/// Rigidbody on this object itself.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	private List<Rigidbody> childRigidObjList = new List<Rigidbody>();

	// ゲーム開始を待つ
	[SerializeField]
	[Header("ゲーム開始を待つ")]
	private bool START_WAIT = true;
	// 終了時停止
	[SerializeField]
	[Header("終了時停止")]
	private bool END_STOP = true;

	// 時計回り
	[SerializeField]
	[Header("時計回り")]
	private bool ROT_IS_CLOCKWISE = true;
	// ローカル座標での回転
	[SerializeField]
	[Header("ローカル座標での回転")]
	private bool IS_LOCAL = true;
	// 回転速度
	[SerializeField]
	[Header("回転速度")]
	[Range(0, 10)]
	private int ROT_IS_SPEED = 1;
	// 加算値
	private Vector3 addRotVec = Vector3.zero;

	void Start() {
		// 設定値により回転方向を決定
		if(!FREEZE_ROT_IS_X) {
			addRotVec.x = ROT_IS_SPEED;
		}
		if(!FREEZE_ROT_IS_Y) {
			addRotVec.y = ROT_IS_SPEED;
		}
		if(!FREEZE_ROT_IS_Z) {
			addRotVec.z = ROT_IS_SPEED;
		}

		if(ROT_IS_CLOCKWISE) {
			// With ROT_IS_SPEED 2 and only Y free, addRotVec is (0, 2, 0), and clockwise makes it
			// (0, -2, 0).
			addRotVec *= -1.0f;
		}
	}

	void Update() {
		if(START_WAIT) {
			if(!Scene_Challenge.isGameStart) { return; }
		}
		if(END_STOP) {
			if(Scene_Challenge.isGameEnd) { return; }
		}

		// 指定回転
		if(IS_LOCAL) {
			// The step is applied per frame and not scaled by deltaTime, so the spin speed follows
			// the frame rate.
			transform.localEulerAngles += addRotVec;
		}
		else{
			transform.eulerAngles += addRotVec;
		}

		// ボールが接触したら
		if(IS_HIT_BALL) {
			for(int i = 0; i < childRigidObjList.Count; ++i) {
				if(childRigidObjList[i].velocity.magnitude > 1.0f) {
					// A child moving faster than 1 unit per second is moved to this object's
					// parent so it stops following the rotation; it stays in the list, and setting
					// the same parent again changes nothing.
					childRigidObjList[i].transform.parent = transform.parent;
				}
			}
		}
	}

	// 子オブジェクトのリジッドボディをリストに追加
	void CheckChildRigidObj() {
		// クリア
		childRigidObjList.Clear();
		// 全て保存
		foreach(Rigidbody obj in GetComponentsInChildren<Rigidbody>()) {
			childRigidObjList.Add(obj);
		}
	}
	void ClearChildRigidObjList() {
		childRigidObjList.Clear();
	}
}
