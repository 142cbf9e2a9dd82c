/*
 * Slides two linked panels across in turn. Each moves left 5 units per fixed step and rests at 0
 * in CENTER. It leaves for LEFT once its oppornent, still arriving from the right, has passed
 * below x 230. On reaching −600 it jumps back to 600 and arrives again.
 */
using DG.Tweening;
using UnityEngine;

public class OnlineAccessEraser : MonoBehaviour
{
	public enum STATE_TYPE
	{
		RIGHT,
		CENTER,
		LEFT,
	}

	public STATE_TYPE StateType;

	private float speed = 5f;

	[SerializeField]
	private float num;

	public Vector3 pos;

	[SerializeField]
	private OnlineAccessEraser oppornent;

	void Start()
	{
		pos = transform.localPosition;
		// num picks the starting side: 0 starts resting at the centre, and any other value starts
		// off to the right at 600.
		if (num == 0)
		{
			pos.x = 0;
			StateType = STATE_TYPE.CENTER;
		}
		else
		{
			pos.x = 600;
			StateType = STATE_TYPE.RIGHT;
		}
		transform.localPosition = pos;
	}

	void FixedUpdate()
	{
		if (StateType == STATE_TYPE.RIGHT)
		{
			pos.x -= speed;
			if (pos.x < 0)
			{
				StateType = STATE_TYPE.CENTER;
				pos.x = 0;
			}
		}

		if (StateType == STATE_TYPE.LEFT)
		{
			pos.x -= speed;
			if (pos.x < -600)
			{
				StateType = STATE_TYPE.RIGHT;
				pos.x = 600;
			}
		}

		// Example: starting from 600, the opponent drops below 230 after 75 steps (600 − 375 =
		// 225). This panel then starts leaving while the opponent still needs about 46 more steps
		// to settle at 0.
		if (StateType == STATE_TYPE.CENTER && oppornent.pos.x < 230 && oppornent.StateType == STATE_TYPE.RIGHT)
		{
			StateType = STATE_TYPE.LEFT;
		}
		transform.localPosition = pos;
	}
}
