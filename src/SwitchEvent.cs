/*
 * Acts as a trigger switch: when a collider tagged Ball, Object or Target enters, it applies every
 * effect whose flag is set. These effects enable the move target's ObjMove, deactivate or activate
 * object lists, move objects onto the switch, and turn the fall target into a dynamic rigidbody
 * tilted by 15 degrees. The effects run on every entry, not only the first.
 */
using UnityEngine;

/// <summary>
/// スイッチ挙動
/// </summary>
public class SwitchEvent : MonoBehaviour {
	// 移動する
	[SerializeField]
	[Header("移動する")]
	private bool onSwitchMoveFlag;
	[SerializeField]
	[Header("移動するオブジェクトを指定")]
	private GameObject onSwitchTargetMoveObj;

	// 消える
	[SerializeField]
	[Header("消える")]
	private bool onSwitchVanishFlag;
	[SerializeField]
	[Header("消すオブジェクトを指定")]
	private GameObject[] onSwitchTargetVanishObjs;

	// 出現させる
	[SerializeField]
	[Header("出現させる")]
	private bool onSwitchAppearanceFlag;
	[SerializeField]
	[Header("出現させるオブジェクトを指定")]
	private GameObject[] onSwitchTargetAppearanceObjs;

	// 座標を一致させる
	[SerializeField]
	[Header("座標を一致させる")]
	private bool onSwitchSomePositionFlag;
	[SerializeField]
	[Header("同座標へ移動させるオブジェクトを指定")]
	private GameObject[] onSwitchTargetSamePosObjs;

	// 倒れる
	[SerializeField]
	[Header("倒れる")]
	private bool onSwitchFallObj;
	[SerializeField]
	[Header("-Z方向に倒す")]
	private bool fallObjRight;
	[SerializeField]
	[Header("+Z方向に倒す")]
	private bool fallObjLeft;
	[SerializeField]
	[Header("-X方向に倒す")]
	private bool fallObjInnerPart;
	[SerializeField]
	[Header("+X方向に倒す")]
	private bool fallObjThisSide;
	[SerializeField]
	[Header("倒すオブジェクトを指定")]
	private GameObject onSwitchTargetFallObj;

	// 移動メソッド
	private ObjMove objMove;

	void Start() {
		if(onSwitchMoveFlag) {
			// objMove is fetched only when the move flag is set, and the move branch below relies
			// on it.
			objMove = onSwitchTargetMoveObj.GetComponent<ObjMove>();
		}
	}

	// オブジェクトが接触すると
	void OnTriggerEnter(Collider _col) {
		Debug.Log("_col = " + _col.gameObject.name);

		if(_col.tag == "Ball" || _col.tag == "Object" || _col.gameObject.tag == "Target") {
			if(onSwitchMoveFlag) {
				if(!objMove.enabled) { objMove.enabled = true; }
			}			
			if(onSwitchVanishFlag) {
				for(int i = 0; i < onSwitchTargetVanishObjs.Length; ++i) {
					onSwitchTargetVanishObjs[i].SetActive(false);
				}
			}
			if(onSwitchAppearanceFlag) {
				for(int i = 0; i < onSwitchTargetAppearanceObjs.Length; ++i) {
					onSwitchTargetAppearanceObjs[i].SetActive(true);
				}
			}
			if(onSwitchSomePositionFlag) {
				for(int i = 0; i < onSwitchTargetSamePosObjs.Length; ++i) {
					// Each listed object is placed at this switch's position.
					onSwitchTargetSamePosObjs[i].transform.position = transform.position;
				}
			}
			// 対象オブジェクトを倒す
			if(onSwitchFallObj) {
				// 動的化
				if(onSwitchTargetFallObj.GetComponent<Rigidbody>() == null) {
					// Adding a Rigidbody, or clearing isKinematic on an existing one, hands the
					// object to physics, and the 15-degree tilts below then give gravity a side to
					// topple it toward.
					onSwitchTargetFallObj.AddComponent<Rigidbody>();
				}
				else {
					onSwitchTargetFallObj.GetComponent<Rigidbody>().isKinematic = false;
				}

				// 倒れる
				if(fallObjRight) {
					// Each set flag applies its own Rotate about the object's local axes, so flags
					// combine; right and left together give +15 then -15 about X and cancel out.
					onSwitchTargetFallObj.transform.Rotate(new Vector3(15.0f, 0.0f, 0.0f));
				}
				if(fallObjLeft) {
					onSwitchTargetFallObj.transform.Rotate(new Vector3(-15.0f, 0.0f, 0.0f));
				}
				if(fallObjInnerPart) {
					onSwitchTargetFallObj.transform.Rotate(new Vector3(0.0f, 0.0f, 15.0f));
				}
				if(fallObjThisSide) {
					onSwitchTargetFallObj.transform.Rotate(new Vector3(0.0f, 0.0f, -15.0f));
				}
			}
		}
	}
}
