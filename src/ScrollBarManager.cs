/*
 * A scroll bar whose knob slides between startPos and endPos, with a value from 0 to 1. Update
 * starts a drag when a touch goes down on the knob and ends it when the finger lifts. While
 * dragging, it projects the touch onto the knob's line and sets the value from that.
 */
using UnityEngine;

/// <summary>
/// スクロールバー(つまみの位置が0～1の値)
/// </summary>
public class ScrollBarManager : MonoBehaviour
{
	[SerializeField, Header("つまみ")]
	private GameObject knob;
	[SerializeField, Header("値0の位置(ローカル)")]
	private Vector3 startPos;
	[SerializeField, Header("値1の位置(ローカル)")]
	private Vector3 endPos;

	private float value;
	private bool isKnobTouch;

	/// <summary>
	/// つまみを値の位置へ
	/// </summary>
	public void SetKnobValue(float _value)
	{
		// The clamp keeps the knob between the two end positions, whatever value is passed in.
		value = Mathf.Clamp01(_value);
		knob.transform.localPosition = Vector3.Lerp(startPos, endPos, value);
	}

	/// <summary>
	/// つまみの値
	/// </summary>
	public float GetScrollValue()
	{
		return value;
	}

	/// <summary>
	/// つまみを触っているか
	/// </summary>
	public bool GetIsKnobTouch()
	{
		return isKnobTouch;
	}

	void Update()
	{
		TouchManager touch = SingletonCustom<TouchManager>.Instance;
		if (touch.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN, 0) && touch.CheckHitObject(knob, 0))
		{
			isKnobTouch = true;
		}
		if (!touch.TouchFlg(0))
		{
			isKnobTouch = false;
			return;
		}
		if (isKnobTouch)
		{
			//	つまみの動く線へ、タッチ位置を投影して値にする
			Camera camera = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera<Camera>();
			Vector3 pos = transform.InverseTransformPoint(camera.ScreenToWorldPoint(touch.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0)));
			Vector3 line = endPos - startPos;
			// Projection fraction: start (0,0,0), end (100,0,0), touch at local x 25 gives 2500 /
			// 10000 = 0.25, and points off the line count only by their along-line part.
			SetKnobValue(Vector3.Dot(pos - startPos, line) / line.sqrMagnitude);
		}
	}
}
