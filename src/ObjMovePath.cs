/*
 * Moves its GameObject along an iTweenPath with iTween once the scene start flag and a start delay
 * allow it. It can turn the object to face its horizontal direction of travel. It stops the tween
 * when the scene end flag is set or when a collider with a selected tag touches it, and that stop
 * also stops each ObjMovePath in stopList. Nothing clears isItweenStop, so a stopped object does
 * not restart.
 */
using UnityEngine;

/// <summary>
/// 動的オブジェクト
/// パス移動
/// </summary>
public class ObjMovePath : MonoBehaviour {
	// ゲームスタート後、移動開始するまでの遅延時間
	[SerializeField]
	[Header("移動開始遅延時間")]
	private float START_DERAY;
	/// <summary>
	/// delayTime counts down from START_DERAY, and movement starts on the first frame it is at or
	/// below zero.
	/// </summary>
	private float delayTime;

	// ゲーム開始を待つ
	[SerializeField]
	[Header("ゲーム開始を待つ")]
	private bool START_WAIT = true;
	// 終了時停止
	[SerializeField]
	[Header("終了時停止")]
	private bool END_STOP = true;
	// 移動する時間
	[SerializeField]
	[Header("移動する時間")]
	private float MOVE_TIME = 2.0f;

	// 移動開始
    private bool isMoveStart;
	// ループの種類を選択します
	[SerializeField]
	[Header("ループの種類")]
	private iTween.LoopType loopType;
	// Ease（イージング）の種類を選択します
	[SerializeField]
	[Header("Easeの種類")]
	private iTween.EaseType easeType;
	// 移動パス
	[SerializeField]
	[Header("移動パス")]
	private iTweenPath movePath;

	// 移動方向を向く
	[SerializeField]
	[Header("移動方向を向く")]
	private bool LOOK_AT_TARGET;
	private bool isItweenStop;
	private Vector3 prevPos;

	// 接触時停止
	[SerializeField]
	[Header("接触時停止")]
	private bool IS_HIT_STOP;
	// 判定オブジェクト
	[SerializeField]
	[Header("判定オブジェクト")]
	private bool IS_CHEACK_OBJ;
	// 判定ターゲット
	[SerializeField]
	[Header("判定ターゲット")]
	private bool IS_CHEACK_TARGET;
	// 判定ボール
	[SerializeField]
	[Header("判定ボール")]
	private bool IS_CHEACK_BALL;
	// 停止リスト
	[SerializeField]
	[Header("停止リスト")]
	private ObjMovePath[] stopList;

	void Awake() {
		// 開始時間
		delayTime = START_DERAY;

		// 前回座標を保存する
		prevPos = transform.position;
	}

	void Update() {
		if(START_WAIT) {
			if(!Scene_Challenge.isGameStart) { return; }
		}
		if(END_STOP) {
			if(Scene_Challenge.isGameEnd) {
				Stop(); return;
			}
		}

		// isMoveStart makes the MoveTo call happen once, and isItweenStop keeps a Stop made during
		// the delay from being followed by a start.
		if(delayTime > 0.0f) {
			delayTime -= Time.deltaTime;
		}
		// iTweenで移動開始
		else if(!isMoveStart && !isItweenStop) {
			// 自身をパスに沿って動かす
			iTween.MoveTo(gameObject, iTween.Hash(
				iTween.PARAM_LIST.TIME, MOVE_TIME,
				iTween.PARAM_LIST.PATH, iTweenPath.GetPath(movePath.pathName, movePath.transform.position),
				iTween.PARAM_LIST.LOOP_TYPE, loopType,
				iTween.PARAM_LIST.EASE_TYPE, easeType
			));

			// 移動開始
			isMoveStart = true;
		}
		else {
			// 移動方向を向く
			if(LOOK_AT_TARGET) {
				// 0付近はvelocityがx=7.450581E-08, y=0, z=0になるため
				if((prevPos - transform.position).magnitude >= 0.01f) {
					// Only the x and z of the step are used, so the object turns about the
					// vertical axis only; Unity clamps the Slerp factor 1.1 to 1, so the object
					// snaps straight to the new heading. The 0.01 threshold also keeps
					// LookRotation from getting a near-zero vector.
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(new Vector3((transform.position.x - prevPos.x), 0f, (transform.position.z - prevPos.z))), 1.1f);
					// prevPos moves only after a large enough step, so small per-frame moves add
					// up until they reach 0.01.
					prevPos = transform.position;
				}
			}
		}
	}

	// 停止
	public void Stop() {
		// 停止する
		if(!isItweenStop) {
			isItweenStop = true;
			iTween.Stop(gameObject);
			Debug.Log("停止");
		}
	}

	// オブジェクトが接触すると
	void OnTriggerEnter(Collider _col) {
		HitStop(_col.tag);
	}
	void OnCollisionEnter(Collision _col) {
		HitStop(_col.gameObject.tag);
	}
	/// <summary>
	/// Both the trigger and collision handlers feed this method; IS_HIT_STOP gates every check, and
	/// each tag counts only when its own flag is set.
	/// </summary>
	private void HitStop(string _tag) {
		if(IS_HIT_STOP) {
			if((IS_CHEACK_BALL && _tag == "Ball") ||
					(IS_CHEACK_OBJ && _tag == "Object") ||
					(IS_CHEACK_TARGET && _tag == "Target")) {
				Stop();
				for(int i = 0; i < stopList.Length; ++i) {
					// Every listed ObjMovePath is stopped, and their Stop ignores repeated calls.
					stopList[i].Stop();
				}
			}
		}
	}
}
