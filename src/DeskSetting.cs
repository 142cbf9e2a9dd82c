/*
 * Holds one desk's camera start point, desk type, collision boxes and placed objects.
 * GetFallObjectIdx reports which area objects have dropped below a set height. SetSuspendResume
 * destroys one area object by index. SetDrop scatters the front and back object groups at random
 * positions inside the footprints of two given colliders.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeskSetting : MonoBehaviour 
{
	[SerializeField, Header("カメラ開始地点")]
	Vector3 posDefCamera = new Vector3(0f, 16.48f, -5.06f);
	public Vector3 PosDefCamera { get {return this.posDefCamera;} }

	[SerializeField, Header("エリア配置オブジェクト配列")]
	private GameObject[] arrayAreaObj;

	[SerializeField, Header("机種別")]
	private GameDataParams.DeskType deskType;
	
	[SerializeField, Header("手前サイド配置オブジェクト")]
	private GameObject[] arrayObjFront;
	
	[SerializeField, Header("奥サイド配置オブジェクト")]
	private GameObject[] arrayObjBack;

	[SerializeField, Header("手前サイド当たり判定")]
	private BoxCollider colFront;
	[SerializeField, Header("奥サイド当たり判定")]
	private BoxCollider colBack;
	
	public GameDataParams.DeskType DeskType{get{ return this.deskType; }}

	public int GetDeskNo()
	{
		// The desk number is the DeskType enum value cast to int.
		return (int)this.deskType;
	}

	public BoxCollider GetFrontCol()
	{
		return colFront;
	}

	public BoxCollider GetBackCol()
	{
		return colBack;
	}

	public List<int> GetFallObjectIdx()
	{
		List<int> cont = new List<int>();
		
		// The returned indices point into arrayAreaObj. Empty slots are skipped, and so are
		// destroyed objects, because Unity's == operator treats them as null.
		for(int i = 0; i < this.arrayAreaObj.Length; ++i)
		{
			if(this.arrayAreaObj[i] != null)
			{
				Rigidbody rigid = this.arrayAreaObj[i].GetComponent<Rigidbody>();

				if(rigid == null)
				{
					// The Rigidbody is looked up on the object first, then on its children. An
					// object with neither is never reported.
					rigid = this.arrayAreaObj[i].GetComponentInChildren<Rigidbody>();
				}

				if(rigid != null)
				{
					// An index is added when the body's world y is at or below 670. For example, y
					// 669.9 is reported and y 670.1 is not.
					if(rigid.transform.position.y <= 670f)
					{
						cont.Add(i);
					}
				}
			}
		}

		return cont;
	}

	public void SetSuspendResume(int _idx)
	{
		// The index must be within arrayAreaObj. Destroy takes effect at the end of the frame.
		if(this.arrayAreaObj[_idx] != null)
		{
			Destroy(this.arrayAreaObj[_idx]);
		}
	}

	/// <summary>
	/// Expects at least two colliders: [0] bounds the front objects and [1] the back objects. Each
	/// x and z is set to the collider's local position plus a random offset, and y is kept. For
	/// example, a front size.x of 5 gives x offsets in [-2, 2], while a back size.x of 6 gives
	/// offsets in [-2, 2] through the /3 divisor.
	/// </summary>
	public void SetDrop(BoxCollider[] _array_drop_col)
	{
		for(int i = 0; i < this.arrayObjFront.Length; ++i)
		{
			this.arrayObjFront[i].transform.localPosition = new Vector3(_array_drop_col[0].transform.localPosition.x + Random.Range((_array_drop_col[0].size.x / 2.5f) * -1, (_array_drop_col[0].size.x / 2.5f)),
			                                                            this.arrayObjFront[i].transform.localPosition.y,
			                                                            _array_drop_col[0].transform.localPosition.z + Random.Range((_array_drop_col[0].size.z / 2.5f) * -1, (_array_drop_col[0].size.z / 2.5f)));
		}

		for(int i = 0; i < this.arrayObjBack.Length; ++i)
		{
			this.arrayObjBack[i].transform.localPosition = new Vector3(_array_drop_col[1].transform.localPosition.x + Random.Range((_array_drop_col[1].size.x / 3f) * -1, (_array_drop_col[1].size.x / 3f)),
			                                                           this.arrayObjBack[i].transform.localPosition.y,
			                                                           _array_drop_col[1].transform.localPosition.z + Random.Range((_array_drop_col[1].size.z / 3f) * -1, (_array_drop_col[1].size.z / 3f)));
		}
	}
}
