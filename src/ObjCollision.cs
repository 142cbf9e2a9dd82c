/*
 * Watches for contact with objects that carry any of four tags switched on in the inspector,
 * reacting through the one callback kind chosen by typeColl, and exposes the result as flags
 * through its properties. On a matching enter hit it counts the hit. With IS_NG_HIT_TWO set, it
 * marks the challenge stage as failed from the second hit on. On the first hit it shows the listed
 * objects and swaps a mesh's material, and the effect replays on every hit. Start hides the listed
 * objects and stops the effect before any contact.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjCollision : MonoBehaviour
{
	[SerializeField, Header("タグ”Ball”と判定する")]
	private bool IS_BALL;

	[SerializeField, Header("タグ”Target”と判定する")]
	private bool IS_TARGET;

	[SerializeField, Header("タグ”Object”と判定する")]
	private bool IS_OBJECT;

	[SerializeField, Header("タグ”ChallengeTarget”と判定する")]
	private bool IS_CHALLENGE_TARGET;

	[SerializeField, Header("取得する判定")]
	private TYPE_COLL typeColl;

	[SerializeField, Header("二回衝突時NG")]
	private bool			IS_NG_HIT_TWO;

	[SerializeField, Header("衝突時ActiveにするGameObject")]
	private List<GameObject> objActive = new List<GameObject>();

	/// <summary>
	/// IS_COLLISION is set by collision callbacks and IS_COLLIDER by trigger callbacks; nothing
	/// here sets either back to false.
	/// </summary>
	private bool			IS_COLLISION;
	private bool			IS_COLLIDER;
	private int				stayCount;
	private bool			isNoObj;
	private bool			isActive;
	/// <summary>
	/// Counts matching enter hits and drives the first-hit and second-hit rules; it is reset only
	/// in Start.
	/// </summary>
	private int				collCount;

	[SerializeField, Header("マテリアル変更を行う")]
	private bool			isChangeMaterial;

	[SerializeField, Header("変更マテリアル")]
	private Material		changeMat;

	[SerializeField, Header("マテリアル変更をするモデル")]
	private MeshRenderer	changeMesh;

	[Space(10)]

	[SerializeField, Header("エフェクトを使用する")]
	private bool			IS_USE_EFFECT;

	[SerializeField, Header("エフェクト座標を合わせる")]
	private bool			IS_EFFECT_POS;

	[SerializeField, Header("再生するエフェクト")]
	private ParticleSystem	effect;

	[Space(10)]

	[SerializeField, Header("SE再生判定")]
	private bool			IS_SE;

	[SerializeField, Header("再生するSE")]
	private AudioManager.SE_INDEX			playSE;

	public bool isCollision
	{
		get { return IS_COLLISION; }
	}

	public bool isCollider
	{
		get { return IS_COLLIDER; }
	}

	public int StayCount
	{
		get { return stayCount; }
	}

	public enum TYPE_COLL
	{
		COLLISION_ENTER,
		COLLISION_STAY,
		TRIGGER_ENTER,
		TRIGGER_STAY
	}

	public bool isStay
	{
		get
		{
			if (stayCount != 0)
			{
				return true;
			}
			return false;
		}
	}

	void Start ()
	{
		collCount = 0;
		isNoObj = true;
		// The listed objects are hidden so the first matching hit reveals them; isNoObj stays true
		// for an empty list, and the enter handlers then skip activation.
		if (objActive.Count > 0)
		{
			isNoObj = false;
			isActive = false;
			SetObjectActive(false);
		}
		if (IS_USE_EFFECT)
		{
			effect.Stop();
		}
	}

	private void OnCollisionEnter(Collision _coll)
	{
		if (typeColl == TYPE_COLL.COLLISION_ENTER)
		{
			// A tag counts only when its flag is on; with only IS_BALL set, only objects tagged
			// "Ball" register.
			if ((IS_BALL && _coll.gameObject.tag == "Ball") || 
				(IS_TARGET && _coll.gameObject.tag == "Target") || 
				(IS_OBJECT && _coll.gameObject.tag == "Object") ||
				(IS_CHALLENGE_TARGET && _coll.gameObject.tag == "ChallengeTarget"))
			{
				IS_COLLISION = true;
				collCount++;
				if (IS_NG_HIT_TWO)
				{
					// The second and every later matching hit set the static
					// Scene_Challenge.isStageOnceFailed.
					if (collCount >= 2)
					{
						Scene_Challenge.isStageOnceFailed = true;
					}
				}
				if (isNoObj == false)
				{
					// collCount == 1 limits activation and the material change to the first
					// matching hit.
					if (collCount == 1)
					{
						SetObjectActive(true);
					}
				}
				if (isChangeMaterial)
				{
					if (collCount == 1)
					{
						ChanegeMaterial();
					}
				}
				if (IS_USE_EFFECT)
				{
					if (IS_EFFECT_POS)
					{
						effect.transform.position = this.transform.position;
					}
					// Simulate with its default restart resets the system to time zero, so Play
					// replays the effect from the start on every hit, even while it is still
					// running.
					effect.Simulate(0.0f);
					effect.Play();
				}
			}
		}
		return;
	}

	private void OnTriggerEnter(Collider _coll)
	{
		if (typeColl == TYPE_COLL.TRIGGER_ENTER)
		{
			if ((IS_BALL && _coll.gameObject.tag == "Ball") || 
				(IS_TARGET && _coll.gameObject.tag == "Target") || 
				(IS_OBJECT && _coll.gameObject.tag == "Object") ||
				(IS_CHALLENGE_TARGET && _coll.gameObject.tag == "ChallengeTarget"))
			{
				// Mirrors the collision handler but sets IS_COLLIDER; both share collCount.
				IS_COLLIDER = true;
				collCount++;
				if (IS_NG_HIT_TWO)
				{
					if (collCount >= 2)
					{
						Scene_Challenge.isStageOnceFailed = true;
					}
				}
				if (isNoObj == false)
				{
					if (collCount == 1)
					{
						SetObjectActive(true);
					}
				}
				if (isChangeMaterial)
				{
					if (collCount == 1)
					{
						ChanegeMaterial();
					}
				}
				if (IS_USE_EFFECT)
				{
					if (IS_EFFECT_POS)
					{
						effect.transform.position = this.transform.position;
					}
					effect.Simulate(0.0f);
					effect.Play();
				}
			}
		}
		return;
	}

	private void OnCollisionStay(Collision _coll)
	{
		// Any stay contact sets stayCount to 1, and a contact that matches typeColl and an enabled
		// tag sets it back to 0 in the same call, so isStay reports a contact that did not match.
		stayCount = 1;
		if (typeColl == TYPE_COLL.COLLISION_STAY)
		{
			if ((IS_BALL && _coll.gameObject.tag == "Ball") || 
				(IS_TARGET && _coll.gameObject.tag == "Target") || 
				(IS_OBJECT && _coll.gameObject.tag == "Object") ||
				(IS_CHALLENGE_TARGET && _coll.gameObject.tag == "ChallengeTarget"))
			{
				IS_COLLISION = true;
				stayCount = 0;
			}
		}
		return;
	}

	private void OnTriggerStay(Collider _coll)
	{
		stayCount = 1;
		if (typeColl == TYPE_COLL.TRIGGER_STAY)
		{
			if ((IS_BALL && _coll.gameObject.tag == "Ball") || 
				(IS_TARGET && _coll.gameObject.tag == "Target") || 
				(IS_OBJECT && _coll.gameObject.tag == "Object") ||
				(IS_CHALLENGE_TARGET && _coll.gameObject.tag == "ChallengeTarget"))
			{
				IS_COLLIDER = true;
				stayCount = 0;
			}
		}
		return;
	}

	private void SetObjectActive(bool _isActive = true)
	{
		for (int count = 0; count < objActive.Count; count++)
		{
			objActive[count].SetActive(_isActive);
		}
	}

	private void ChanegeMaterial()
	{
		// Repeats the feature check, so a direct call with material change turned off does
		// nothing.
		if (isChangeMaterial == false)
		{
			return;
		}

		changeMesh.material = changeMat;
	}
}
