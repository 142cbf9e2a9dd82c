/*
 * Picks a random target from the servePos offsets and a random flight time, then asks CalcManager
 * for the velocity that carries a ball there under Physics.gravity.y. With IS_TEST set, this runs
 * once at Start on testObj. Gizmos mark the targets and the machine.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServeMachine : MonoBehaviour {
	[SerializeField]
	[Header("テスト")]
	private bool IS_TEST;
	[SerializeField]
	[Header("テストオブジェクト")]
	private Rigidbody testObj;

	// サーブ点
	[SerializeField]
	[Header("サーブ点")]
	private List<Vector3> servePos = new List<Vector3>();

	// サーブ時間
	[SerializeField]
	[Header("サーブ時間")]
	private ServeTime serveTime = new ServeTime(0.25f, 0.5f);
	[System.Serializable]
	public struct ServeTime {
		public float min;
		public float max;
		public ServeTime(float _min, float _max) {
			this.min = _min; this.max = _max;
		}
	}

	private int serveNo;
	private Vector3 serveVec;
	
	void Start () {
		if(IS_TEST) {
			SeekServePos(testObj);
		}
	}

	void Update () {
		
	}

	// 打つべき位置の割り出し
	public Vector3 SeekServePos(Rigidbody _ball) {
		// 初期値
		serveNo = Random.Range(0, servePos.Count);
		// The int Random.Range excludes its maximum, so serveNo covers every index; an empty
		// servePos list makes the indexing fail. The float flight time lies between min and max
		// inclusive.
		serveVec = CalcManager.GetVelocityPositionVec(
			_ball.transform.position,
			(transform.position + servePos[serveNo]),
			Random.Range(serveTime.min, serveTime.max),
			Physics.gravity.y,
			true
		);

		return serveVec;
	}

	// Gimzosで表示可能
	void OnDrawGizmos() {
		for(int i = 0; i < servePos.Count; ++i) {
			// Targets are drawn at the machine position plus the offset, so offsets follow the
			// machine's position but not its rotation.
			Gizmos.DrawWireSphere((transform.position + servePos[i]), 0.2f);
		}
		Gizmos.DrawCube(transform.position, new Vector3(0.25f, 1.0f, 0.25f));
	}
}
