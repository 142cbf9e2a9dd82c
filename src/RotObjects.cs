/*
 * When hit by an object tagged Ball, parents _objStage under this object, so the stage then
 * follows this transform.
 */
using UnityEngine;

public class RotObjects : MonoBehaviour
{
	[SerializeField]
	[Header("衝突後親オブジェクト（ステージ）")]
	public GameObject _objStage;

	void OnCollisionEnter(Collision _col)
	{
		if (_col.gameObject.tag == "Ball")
		{
			_objStage.transform.parent = gameObject.transform;
		}
	}
}
