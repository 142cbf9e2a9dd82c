/*
 * Treats mouse button 0 as a single touch. Every query calls Refresh, which reads Input once per
 * frame, guarded by Time.frameCount, and caches the down, up, move and hold flags and their
 * positions. Every caller in a frame therefore sees the same state, whatever order they ask in.
 * Positions are screen pixels; hit and area checks convert them through the main camera from
 * GlobalCameraManager.
 */
using UnityEngine;

/// <summary>
/// タッチ入力(指1本: 0番)。状態はフレームの最初の問い合わせで入力から更新する
/// </summary>
public class TouchManager : SingletonCustom<TouchManager>
{
	//	タッチの種類
	public enum TOUCH_TYPE
	{
		DOWN,		//	押した
		UP,			//	離した
		MOVE,		//	動かした
		MAX,		//	今の位置
	}

	//	計算用の作業ベクトル
	public Vector3 mCalcVector3;

	/// <summary>
	/// Starting at -1 makes the first query of any frame read input.
	/// </summary>
	private int updateFrame = -1;
	private bool isDown;
	private bool isUp;
	private bool isMove;
	private bool isHold;
	private Vector3 downPos;
	private Vector3 upPos;
	private Vector3 nowPos;
	private Vector3 prevPos;

	//	今フレームの入力を読む
	private void Refresh()
	{
		if (updateFrame == Time.frameCount)
		{
			return;
		}
		updateFrame = Time.frameCount;

		isDown = Input.GetMouseButtonDown(0);
		isUp = Input.GetMouseButtonUp(0);
		bool hold = Input.GetMouseButton(0);
		// Last frame's position, used for move detection and the per-frame delta.
		prevPos = nowPos;
		if (isDown || hold || isUp)
		{
			// Only updated while pressed or on the press and release frames, so after release
			// nowPos keeps the last touch position.
			nowPos = Input.mousePosition;
		}
		if (isDown)
		{
			downPos = nowPos;
			// Resetting prevPos on press keeps the jump from the previous touch out of the move
			// flag and delta.
			prevPos = nowPos;
		}
		if (isUp)
		{
			upPos = nowPos;
		}
		// Never true on the press frame; needs a change in position while held.
		isMove = hold && !isDown && nowPos != prevPos;
		isHold = hold;
	}

	/// <summary>
	/// そのタッチが今フレームにあったか
	/// </summary>
	public bool CheckTouchFlg(TOUCH_TYPE _type, int _touchNo)
	{
		Refresh();
		switch (_type)
		{
		case TOUCH_TYPE.DOWN: return isDown;
		case TOUCH_TYPE.UP: return isUp;
		case TOUCH_TYPE.MOVE: return isMove;
		}
		// MAX and any other type return the held state.
		return isHold;
	}

	/// <summary>
	/// 押している間true
	/// </summary>
	public bool TouchFlg(int _touchNo)
	{
		Refresh();
		return isHold;
	}

	/// <summary>
	/// 今フレームに離したか
	/// </summary>
	public bool CheckTouchUp()
	{
		return CheckTouchFlg(TOUCH_TYPE.UP, 0);
	}

	/// <summary>
	/// タッチ位置(画面座標): DOWNは押した位置、UPは離した位置、他は今の位置
	/// </summary>
	public Vector3 GetTouchPos(TOUCH_TYPE _type, int _touchNo)
	{
		Refresh();
		switch (_type)
		{
		case TOUCH_TYPE.DOWN: return downPos;
		case TOUCH_TYPE.UP: return upPos;
		}
		return nowPos;
	}

	/// <summary>
	/// 押した位置からの向き
	/// </summary>
	public Vector3 MoveDir(int _touchNo)
	{
		Refresh();
		// Unity normalizes a zero vector to zero, so no movement gives zero.
		return (nowPos - downPos).normalized;
	}

	/// <summary>
	/// 押した位置からの距離(ピクセル)
	/// </summary>
	public float MoveLength(int _touchNo)
	{
		Refresh();
		return Length(nowPos, downPos);
	}

	/// <summary>
	/// 押した位置からの縦横それぞれの距離
	/// </summary>
	public Vector2 MoveVec2Length(int _touchNo)
	{
		Refresh();
		return new Vector2(Mathf.Abs(nowPos.x - downPos.x), Mathf.Abs(nowPos.y - downPos.y));
	}

	/// <summary>
	/// 前のフレームからの移動量
	/// </summary>
	public Vector3 GetMouseDeltaPos()
	{
		Refresh();
		// The delta is zero unless held or on the release frame.
		return isHold || isUp ? nowPos - prevPos : Vector3.zero;
	}

	/// <summary>
	/// UIカメラから見て、タッチ位置にオブジェクトのコライダーがあるか
	/// </summary>
	public bool CheckHitObject(GameObject _obj, int _touchNo)
	{
		return CheckHitObject(SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera<Camera>(), _obj, _touchNo);
	}

	public bool CheckHitObject(Camera _camera, GameObject _obj, int _touchNo)
	{
		Refresh();
		Collider collider = _obj.GetComponent<Collider>();
		// Objects that are inactive or have no Collider never count as hit.
		if (collider == null || !_obj.activeInHierarchy)
		{
			return false;
		}
		RaycastHit hit;
		// Collider.Raycast tests only this collider, so other objects in front do not block it.
		return collider.Raycast(_camera.ScreenPointToRay(nowPos), out hit, Mathf.Infinity);
	}

	/// <summary>
	/// タッチ位置(UIカメラのワールド座標)が範囲の中か
	/// </summary>
	public bool CheckTouchInArea(Vector3 _center, Vector3 _size, int _touchNo)
	{
		Refresh();
		Vector3 pos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera<Camera>().ScreenToWorldPoint(nowPos);
		// Compares only x and y, half the size each side: centre (0,0) with size (2,1) hits when
		// |x| <= 1 and |y| <= 0.5.
		return Mathf.Abs(pos.x - _center.x) <= _size.x * 0.5f && Mathf.Abs(pos.y - _center.y) <= _size.y * 0.5f;
	}

	public float Length(Vector3 _a, Vector3 _b)
	{
		return (_a - _b).magnitude;
	}
}
