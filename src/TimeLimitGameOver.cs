/*
 * Once the challenge is running, marks it ended and failed after _fTerminateTime seconds.
 */
using UnityEngine;

public class TimeLimitGameOver : MonoBehaviour
{
	[SerializeField]
	[Header("強制終了時間（秒）")]
	public float _fTerminateTime = 10;

	protected float _fStartTime;
	protected bool _bStart;

	// Use this for initialization
	void Start()
	{
		_fStartTime = 0f;
		_bStart = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (!Scene_Challenge.isGameStart || Scene_Challenge.isGameEnd)
		{
			return;
		}

		if (!_bStart)
		{
			// Timing starts on the first frame the game is running, not at Start.
			_fStartTime = Time.time;
			_bStart = true;
		}

		// Unlike RingDoing, this keeps counting while isStageFailed is already set.
		if (Time.time - _fStartTime >= _fTerminateTime)
		{
			Scene_Challenge.isGameEnd = true;
			Scene_Challenge.isStageFailed = true;
		}
	}
}
