/*
 * On Start, shows or hides its own object according to mStartVisibleFlg.
 */
using UnityEngine;

public class GameObjectController : MonoBehaviour {

	public bool mStartVisibleFlg;

	void Start () {

		// ビジビリティ設定
		gameObject.SetActive( mStartVisibleFlg );
	}

	void Update () {
	}
} // class GameObjectController
