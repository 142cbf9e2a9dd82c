using UnityEngine;
using System.Collections;

public class MonoBehaviourExtension : MonoBehaviour {

	/// <summary>
	/// 指定した時間待機してからactionを実行する
	/// </summary>
	/// <param name="_wait"></param>
	/// <param name="_act"></param>
	public void WaitAfterExec( float _wait , System.Action _act ) {
		// The coroutine belongs to this component, so deactivating or destroying its GameObject
		// before the wait ends means _act never runs.
		StartCoroutine( _WaitAfterExec( _wait , _act ) );
	} // WaitAfterExec()

	/// <summary>
	/// 指定した時間待機してからactionを実行する
	/// </summary>
	/// <param name="_wait"></param>
	/// <param name="_act"></param>
	private static IEnumerator _WaitAfterExec( float _wait , System.Action _act ) {
		// 待機
		yield return new WaitForSeconds( _wait );
		// action実行
		_act();
	} //_WaitAfterExec()

} // class MonoBehaviourExtension
