/*
 * Active only when DebugManager reports debug on; otherwise deactivated and moved to local Y 2000.
 */
using UnityEngine;

public class DebugObject : MonoBehaviour {

	/// <summary>
	/// オブジェクト生成.
	/// </summary>
	private void Awake() {

		// アクティブ化.
		this.gameObject.SetActive( DebugManager.Instance.IsDebug( DebugManager.DEBUG_TYPE.MAX ) );

		// 非アクティブの場合はオブジェクトを移動させる.
		if( !this.gameObject.activeSelf ){

			transform.SetLocalPositionY( 2000.0f );
		}
	}
}
