/*
 * Runs a bowling lane's rake and pin setter as two separate state machines that advance on every
 * physics step. MoveStart puts both into their descending states. The rake body is pushed down by
 * force to the lower anchor. The head is then pushed along z, and finally the body is pushed back
 * up to the upper anchor. Meanwhile the pin setter steps down at a fixed rate, picks up the
 * standing pins and rises again. IsStop reports when both machines are back in STOP.
 */
using UnityEngine;

public class BowlingRake : MonoBehaviour
{
	/// <summary>移動タイプ</summary>
	private enum MoveType
	{
		STOP = 0,	// 停止
		DOWN = 1,	// 下降
		PULL = 2,	// 前方へ移動
		UP = 3	,	// 上昇
	}
	/// <summary>
	/// The int value of moveType indexes MOVE_SPEED, so the enum order and the array order must
	/// stay in step.
	/// </summary>
	private MoveType moveType;

	/// <summary>レーキのオブジェクトタイプ</summary>
	private enum ObjType
	{
		/// <summary>
		/// These values index rakeObj, so element 0 must be the body and element 1 the head.
		/// </summary>
		BODY,		// 本体（大きい方）
		HEAD,		// 後方へ移動する方（小さい方）
	}
	/// <summary>レーキオブジェクト</summary>
	[SerializeField, Header("レーキオブジェクト")]
	private Rigidbody[] rakeObj;

	/// <summary>移動アンカー</summary>
	[SerializeField, Header("移動アンカー")]
	private Transform[] moveAnchor;
	/// <summary>
	/// These values are forces on y for DOWN and UP and on z for PULL, indexed by (int)MoveType.
	/// </summary>
	private float[] MOVE_SPEED = {
		0.0f,		// 停止
		-200.0f,	// 下降
		350.0f,		// 前方へ移動
		200.0f,		// 上昇
	};

	private float intervalTime;
	/// <summary>
	/// Captured in Start; only its z is used, to put the head back after each cycle.
	/// </summary>
	private Vector3 headDefLocalPos;

	/// <summary>ピンセッター</summary>
	[SerializeField, Header("ピンセッター")]
	private Transform pinSetter;

	/// <summary>ピンセッター移動アンカー</summary>
	[SerializeField, Header("ピンセッター移動アンカー")]
	private Transform[] pinSetterMoveAnchor;

	/// <summary>ピンセッター移動タイプ</summary>
	private enum PinSetterMoveType
	{
		STOP = 0,	// 停止
		DOWN = 1,	// 下降
		UP = 2,		// 上昇
	}
	private PinSetterMoveType pinSetterMoveType;
	/// <summary>
	/// These are local units per second and are scaled by Time.deltaTime, so 0.5 with a 0.02 s step
	/// moves 0.01 per step.
	/// </summary>
	private float[] PIN_SETTER_MOVE_SPEED = {
		0.0f,		// 停止
		-0.5f,		// 下降
		0.5f,		// 上昇
	};

	void Start()
	{
		headDefLocalPos = RakeObj(ObjType.HEAD).transform.localPosition;
	}
	void FixedUpdate()
	{
		MoveRake();
		MovePinSetter();
	}
	private void MoveRake()
	{
		switch(moveType)
		{
			case MoveType.STOP:
				break;

			// 下降中
			case MoveType.DOWN:
				RakeObj(ObjType.BODY).AddForce(0.0f, MOVE_SPEED[(int)moveType], 0.0f);
				// The body can overshoot the lower anchor within a step, so it is snapped onto the
				// anchor's world position.
				if(RakeObj(ObjType.BODY).transform.localPosition.y <= moveAnchor[0].transform.localPosition.y)
				{
					RakeObj(ObjType.BODY).velocity = CalcManager.mVector3Zero;
					// The body is frozen while the head is force-driven, so only one part is
					// simulated at a time.
					RakeObj(ObjType.BODY).isKinematic = true;
					RakeObj(ObjType.BODY).transform.SetPosition(
						moveAnchor[0].transform.position.x,
						moveAnchor[0].transform.position.y,
						moveAnchor[0].transform.position.z
					);
					RakeObj(ObjType.HEAD).isKinematic = false;

					intervalTime = 0.2f;
					moveType = MoveType.PULL;
				}
				break;

			// 前方へ移動中
			case MoveType.PULL:
				RakeObj(ObjType.HEAD).AddForce(0.0f, 0.0f, MOVE_SPEED[(int)moveType]);
				// PULL ends once the head's local z is at or below 0, and the head is then lined
				// up with the body's world z.
				if(RakeObj(ObjType.HEAD).transform.localPosition.z <= 0.0f)
				{
					var headPos = RakeObj(ObjType.HEAD).transform.position;
					headPos.z = RakeObj(ObjType.BODY).transform.position.z;
					RakeObj(ObjType.HEAD).transform.SetPosition(
						headPos.x,
						headPos.y,
						headPos.z
					);
					// The roles swap here: the body is driven again for the climb and the head is
					// frozen.
					RakeObj(ObjType.BODY).isKinematic = false;

					RakeObj(ObjType.HEAD).velocity = CalcManager.mVector3Zero;
					RakeObj(ObjType.HEAD).isKinematic = true;
					moveType = MoveType.UP;
				}
				break;

			// 上昇中
			case MoveType.UP:
				RakeObj(ObjType.BODY).AddForce(0.0f, MOVE_SPEED[(int)moveType], 0.0f);
				if(RakeObj(ObjType.BODY).transform.localPosition.y >= moveAnchor[1].transform.localPosition.y)
				{
					RakeObj(ObjType.BODY).velocity = CalcManager.mVector3Zero;
					RakeObj(ObjType.BODY).transform.SetPosition(
						moveAnchor[1].transform.position.x,
						moveAnchor[1].transform.position.y,
						moveAnchor[1].transform.position.z
					);
					RakeObj(ObjType.BODY).isKinematic = true;
					// This restores the head's starting local z so the next cycle begins from the
					// same offset.
					RakeObj(ObjType.HEAD).transform.SetLocalPositionZ(headDefLocalPos.z);

					moveType = MoveType.STOP;
				}
				break;
		}
	}
	private void MovePinSetter()
	{
		switch(pinSetterMoveType)
		{
			case PinSetterMoveType.STOP:
				break;

			// 下降中
			case PinSetterMoveType.DOWN:
				pinSetter.AddLocalPositionY(
					PIN_SETTER_MOVE_SPEED[(int)pinSetterMoveType] * Time.deltaTime
				);
				if(pinSetter.transform.localPosition.y <= pinSetterMoveAnchor[0].transform.localPosition.y)
				{
					pinSetter.transform.SetLocalPositionY(
						pinSetterMoveAnchor[0].transform.localPosition.y
					);
					// Only the pins reported as standing are made kinematic and parented, so they
					// ride up with the setter while fallen pins stay.
					for(int i=0; i<MainStageManager.Instance.PinList.Length; i++)
					{
						if(MainStageManager.Instance.IsPinStand()[i] == false) continue;
						MainStageManager.Instance.PinList[i].Rigid.isKinematic = true;
						MainStageManager.Instance.PinList[i].transform.parent = pinSetter;
					}
					// The setter reverses straight away, with no pause at the bottom.
					pinSetterMoveType = PinSetterMoveType.UP;
				}
				break;

			// 上昇中
			case PinSetterMoveType.UP:
				pinSetter.AddLocalPositionY(
					PIN_SETTER_MOVE_SPEED[(int)pinSetterMoveType] * Time.deltaTime
				);
				if(pinSetter.transform.localPosition.y >= pinSetterMoveAnchor[1].transform.localPosition.y)
				{
					pinSetter.transform.SetLocalPositionY(
						pinSetterMoveAnchor[1].transform.localPosition.y
					);
					pinSetterMoveType = PinSetterMoveType.STOP;
				}
				break;
		}
	}
	/// <summary>
	/// This starts the rake, and the pin setter comes down to lift the standing pins.
	/// </summary>
	public float MoveStart()
	{
		moveType = MoveType.DOWN;
		pinSetterMoveType = PinSetterMoveType.DOWN;
		// The body is placed at the upper anchor before it is made dynamic, so the descent starts
		// from the top.
		RakeObj(ObjType.BODY).MovePosition(moveAnchor[1].transform.position);
		RakeObj(ObjType.BODY).isKinematic = false;
		RakeObj(ObjType.HEAD).isKinematic = true;
		intervalTime = 0.0f;
		return 4.25f;
	}
	/// <summary>
	/// Callers can poll this after MoveStart, because it turns true only once both machines have
	/// finished.
	/// </summary>
	public bool IsStop()
	{
		return (
			(moveType == MoveType.STOP) &&
			(pinSetterMoveType == PinSetterMoveType.STOP)
		);
	}
	private Rigidbody RakeObj(ObjType _type)
	{
		return rakeObj[(int)_type];
	}
}
