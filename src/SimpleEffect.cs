/*
 * Destroys its own GameObject lifeTime seconds after Start, through WaitAfterExec.
 */
using UnityEngine;

public class SimpleEffect : MonoBehaviourExtension 
{
	[SerializeField, Header("削除までの時間")]
	private float lifeTime;

	void Start()
	{
		WaitAfterExec( this.lifeTime, () => 
		{
			Destroy( this.gameObject );
		});
	}
}
