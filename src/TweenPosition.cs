using UnityEngine;

public class TweenPosition : MonoBehaviour {

	/// <summary>
	/// 動かす前の位置
	/// </summary>
	[SerializeField]
	private Vector3 m_StartPosition;

	/// <summary>
	/// 動かした後の位置
	/// </summary>
	[SerializeField]
	private Vector3 m_EndPosition;

	/// <summary>
	/// 動かす時間
	/// </summary>
	 [SerializeField]
	private float m_TweenTime;

	/// <summary>
	/// 待機時間
	/// </summary>
	[SerializeField]
	private float m_Delay;

	/// <summary>
	/// 自動
	/// </summary>
	[SerializeField]
	private bool m_PlayOnAwake;


	/// <summary>
	/// 状態
	/// </summary>
	private State m_PlayState;

	/// <summary>
	/// State
	/// </summary>
	public enum State {
		Stop,
		Play,
		Pause
	}

	/// <summary>
	/// 動かし始める時間
	/// </summary>
	float startTime;

	/// <summary>
	/// ポーズした時間
	/// </summary>
	float pauseTime;

	/// <summary>
	/// 起動時に一度
	/// </summary>
	void Start () {
		if(m_PlayOnAwake) {
			Play();
		}
	}

	/// <summary>
	/// 毎フレーム
	/// </summary>
	void Update () {

		if(m_PlayState != State.Play) {
			return ;
		}

		// Waits m_Delay seconds after Play; Resume shifts this clock by the paused interval.
		if(m_Delay + startTime > Time.timeSinceLevelLoad) {
			return;
		}

		float elapsedTime = Time.timeSinceLevelLoad - (m_Delay + startTime);
		// E.g. delay 0.5, tween time 1, 1 s after Play: rate 0.5, halfway along.
		float rate =  elapsedTime / m_TweenTime;

		if(rate > 1f) {
			transform.localPosition = m_EndPosition;
			m_PlayState = State.Stop;
			Debug.Log("TweenEnd");
		}
		// Vector3.Lerp clamps rate to 1, so the final write still lands on m_EndPosition, in the
		// parent's local space.
		transform.localPosition = Vector3.Lerp(m_StartPosition, m_EndPosition, rate);
	}
	/// <summary>
	/// プレイ
	/// </summary>
	/// <param name="startPosition"></param>
	/// <param name="endPosition"></param>
	/// <param name="tweenTime"></param>
	/// <param name="delay"></param>
	public void Play (Vector3 startPosition, Vector3 endPosition, float tweenTime, float delay) {
		m_StartPosition = startPosition;
		m_EndPosition = endPosition;
		m_TweenTime = tweenTime;
		m_Delay = delay;
		Play();
	}

	/// <summary>
	/// プレイ
	/// </summary>
	public void Play () {
		startTime = Time.timeSinceLevelLoad;
		// Unlike TweenColor, this does not enable the component; a disabled one stays still.
		m_PlayState = State.Play;
	}

	/// <summary>
	/// 再開
	/// </summary>
	public void Resume () {
		if(m_PlayState == State.Pause) {
			startTime += Time.timeSinceLevelLoad - pauseTime;
			m_PlayState = State.Play;
		}
	}

	/// <summary>
	/// ポーズ
	/// </summary>
	public void Pause () {
		if(m_PlayState == State.Play) {
			pauseTime = Time.timeSinceLevelLoad;
			m_PlayState = State.Pause;
		}
	}
} // class TweenPosition
