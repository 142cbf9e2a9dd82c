/*
 * Runs a balloon that, depending on the action picked in the inspector, drifts upward once the
 * challenge has started, bobs up and down around its start position, or stays still. Start sets up
 * the shared state: the two bob end points, the upward vector (optionally with a random speed and
 * a random sideways drift) and a stopped break effect. Update then drives the chosen action each
 * frame. Hits from objects tagged "Ball", by collision or by trigger, lower damage. When damage
 * reaches zero, the break effect and the listed children are moved under the stage, a sound and
 * the effect play, and the balloon is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeBaloonObj : StateBaseClass
{
	[SerializeField, Header("割れるダメージ数"), Range(1, 5)]
	private int damage = 1;

	[SerializeField, Header("RigidBodyでの移動を行わない")]
	private bool IS_TRANSFORM;

	[SerializeField, Header("上下移動値"), Range(1, 10)]
	private int verticalMulti = 1;

	[SerializeField, Header("上下移動速度"), Range(0.1f, 2.0f)]
	private float verticalSpeed = 0.5f;

	[SerializeField, Header("風船の挙動")]
	private BALOON_ACTION	baloonAction;

	[SerializeField, Header("風の影響を受ける")]
	private bool			IS_WIND_IMPACT;

	[SpaceAttribute(20), SerializeField, Header("衝突時切り離す子オブジェクト")]
	private List<GameObject> objChild = new List<GameObject>();

	[SerializeField, Header("破壊時エフェクト")]
	private ParticleSystem	blakeEffect;

	[SerializeField, Header("徐々に上昇する値"), Range(0.0f, 1.0f)]
	private float moveYSpeed;

	[SerializeField, Header("上昇値ランダム")]
	private bool IS_RANDOM;

	[SerializeField, Header("上昇値ランダム範囲")]
	private Vector2 randomRange;

	[SerializeField, Header("上昇時方向ランダム")]
	private bool IS_UPPER_MOVE_RANDOM;

	[SerializeField, Header("上昇時方向ランダム範囲")]
	private Vector2 randomMoveVecRange;

	private Vector3				origenPos;
	private Vector3				upperMove;
	private Vector3				upperMoveVec;
	private Vector3				windMove;
	private float				moveTime;
	private float				sideMove;
	private Rigidbody			rigid;
	private bool				isVertical = true;
	private bool				isUp = true;
	private Vector3[]			verticalPos		= new Vector3[2];
	/// <summary>
	/// Static, so all balloons share one value, and each Start overwrites it; the last balloon to
	/// start sets the figure held here.
	/// </summary>
	private static float		vertical		= 0.1f;

	private enum BALOON_ACTION
	{
		ACTION_NONE,
		ACTION_VERTICAL,
		ACTION_UP_DOWN
	}

	void Start ()
	{
		rigid = this.GetComponent<Rigidbody>();
		moveTime = 0.0f;

		isVertical = false;
		isUp = true;
		// For example, verticalMulti 3 gives 0.3, so the bob end points sit 0.3 units above and
		// below the start position.
		vertical = 0.1f * verticalMulti;

		if (IS_RANDOM)
		{
			// This replaces the inspector moveYSpeed with a float drawn between randomRange.x and
			// randomRange.y.
			moveYSpeed = UnityEngine.Random.Range(randomRange.x, randomRange.y);
		}

		// Uses the local position, so the end points and the Slerp path are in the parent's space.
		origenPos = this.transform.localPosition;
		verticalPos[0] = origenPos + (Vector3.up * vertical);
		verticalPos[1] = origenPos - (Vector3.up * vertical);

		upperMove = Vector3.up * moveYSpeed;
		if (IS_UPPER_MOVE_RANDOM)
		{
			// X is drawn from ±randomMoveVecRange.x and Z from ±randomMoveVecRange.y, with Y held
			// at zero, so the drift adds only horizontal motion to the rise.
			upperMoveVec = new Vector3(UnityEngine.Random.Range(-randomMoveVecRange.x, randomMoveVecRange.x),
									0.0f,
									UnityEngine.Random.Range(-randomMoveVecRange.y, randomMoveVecRange.y));

			upperMove += upperMoveVec;
		}

		// The effect is stopped here so it is first seen when the balloon breaks.
		blakeEffect.Stop();

		return;
	}

	void Update()
	{
		switch (baloonAction)
		{
			case BALOON_ACTION.ACTION_VERTICAL:
				// Only the upward action waits for the challenge to start; the up-down action
				// moves from the first frame.
				if (Scene_Challenge.isGameStart == false)
				{
					return;
				}
				if (IS_TRANSFORM)
				{
					// The transform path moves by speed times deltaTime each frame and skips all
					// the Rigidbody steps below.
					this.transform.localPosition += upperMove * Time.deltaTime;
					break;
				}
				if (IS_WIND_IMPACT)
				{
					rigid.AddForce(windMove, ForceMode.Acceleration);
				}
				// isVertical is cleared in Start, so the VelocityChange impulse, which ignores
				// mass, is applied once; after that physics carries the motion.
				if (isVertical == false)
				{
					rigid.AddForce(upperMove, ForceMode.VelocityChange);
					isVertical = true;
				}
				break;
			case BALOON_ACTION.ACTION_UP_DOWN:
				UpDown();
				break;
				default:
				break;
		}

		return;
	}

	private void UpDown()
	{
		// Slerp clamps t to 0..1, so with verticalSpeed 0.5 a leg takes 2 seconds.
		moveTime += Time.deltaTime * verticalSpeed;

		if (isUp)
		{
			this.transform.localPosition = Vector3.Slerp(origenPos, verticalPos[0], moveTime);
			// Within 0.01 of the top, the current position becomes the new start, and the next leg
			// runs toward the lower point; verticalPos itself never changes after Start.
			if ((this.transform.localPosition.y >= verticalPos[0].y - 0.01f) || (this.transform.localPosition.y >= verticalPos[0].y))
			{
				//切り替え
				origenPos = this.transform.localPosition;
				moveTime = 0.0f;
				isUp = false;
			}
		}
		else
		{
			this.transform.localPosition = Vector3.Slerp(origenPos, verticalPos[1], moveTime);
			if ((verticalPos[1].y + 0.01f >= this.transform.localPosition.y) || (verticalPos[1].y >= this.transform.localPosition.y))
			{
				//切り替え
				origenPos = this.transform.localPosition;
				moveTime = 0.0f;
				isUp = true;
			}
		}
	}

	private void OnCollisionEnter(Collision _Coll)
	{
		if (_Coll.gameObject.tag == "Ball") 
		{
            // Each hit takes one point, so with damage 3 the balloon breaks on the third hit.
            damage--;
			if (damage <= 0)
			{
				// Deactivating the balloon also hides its children, so the effect and the listed
				// children are moved to the stage first and stay visible.
				blakeEffect.transform.SetParent(SingletonCustom<ChallengeStageManager>.Instance.GetStage().transform);
				blakeEffect.transform.position = this.transform.position;
				SetParentChildObject(SingletonCustom<ChallengeStageManager>.Instance.GetStage().transform);
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CRACKER, false, 0.0f, 1.0f, 1.0f, 0.0f);
            	blakeEffect.Play();

				this.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Does the same as the collision handler for trigger contacts; both count against the same
	/// damage value.
	/// </summary>
	private void OnTriggerEnter(Collider _Coll)
	{
		if (_Coll.gameObject.tag == "Ball") 
		{
            damage--;
			if (damage <= 0)
			{
				blakeEffect.transform.SetParent(SingletonCustom<ChallengeStageManager>.Instance.GetStage().transform);
				blakeEffect.transform.position = this.transform.position;
				SetParentChildObject(SingletonCustom<ChallengeStageManager>.Instance.GetStage().transform);                
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CRACKER, false, 0.0f, 1.0f, 1.0f, 0.0f);
            	blakeEffect.Play();
                
				this.gameObject.SetActive(false);
			}
		}
	}

	private void SetParentChildObject(Transform _parent)
	{
		// An empty list returns at once; otherwise each listed object is moved under the given
		// parent.
		if (objChild.Count == 0)
		{
			return;
		}
		for (int count = 0; count < objChild.Count; count++)
		{
			objChild[count].transform.SetParent(_parent);
		}
	}
}
