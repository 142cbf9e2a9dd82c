/*
 * Once the challenge has started, and while it is neither ended nor failed, grows the ring's scale
 * linearly from its starting value toward _vEndScl at _fDoSpeed units per second. If _bTermination
 * is set, it ends the stage as failed after _fTerminationTime seconds.
 */
using UnityEngine;

public class RingDoing : MonoBehaviour
{
	[SerializeField]
	[Header("リング本体")]
	public GameObject _objRing;
	[SerializeField]
	[Header("終了時拡大値")]
	public Vector3 _vEndScl;
	[SerializeField]
	[Header("拡大実行速度")]
	public float _fDoSpeed;
	[SerializeField]
	[Header("強制終了判定（する場合にチェック）")]
	public bool _bTermination;
	[SerializeField]
	[Header("強制終了時間")]
	public float _fTerminationTime = 10.0f;

	protected Vector3 _vFirstScl;
	protected float _fStartTime;
	protected float _fSclLength;
	protected float _fColStartTime;
	protected bool _bStart;

	void Start()
	{
		_fStartTime = Time.time;
		_vFirstScl = _objRing.transform.localScale;
		_fSclLength = Vector3.Distance(_vFirstScl, _vEndScl);
		_bStart = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (!Scene_Challenge.isGameStart || Scene_Challenge.isGameEnd || Scene_Challenge.isStageFailed)
		{
			return;
		}

		if (!_bStart)
		{
			// Timing restarts on the first running frame, not at Start.
			_fStartTime = Time.time;
			_bStart = true;
		}

		if (_bTermination)
		{
			if (Time.time - _fStartTime >= _fTerminationTime)
			{
				Scene_Challenge.isGameEnd = true;
				Scene_Challenge.isStageFailed = true;
			}
		}

		// Equal scales also mean _fSclLength is zero, so returning here avoids dividing by it.
		if (_vFirstScl == _vEndScl)
		{
			return;
		}

		// Example: distance 2 and speed 0.5 give s = 0.5 after 2 s, halfway. Lerp clamps s at 1,
		// so growth stops at _vEndScl.
		float s = ((Time.time - _fStartTime) * _fDoSpeed) / _fSclLength;
		_objRing.transform.localScale = Vector3.Lerp(_vFirstScl, _vEndScl, s);
	}
}
