using UnityEngine;

public class TweenColor : MonoBehaviour {

	/// <summary>
	/// 動かすターゲットのオブジェクト
	/// </summary>
	[SerializeField]
	private tk2dSprite m_target;

	/// <summary>
	/// 開始時の色
	/// </summary>
	[SerializeField]
	private Color m_StartColor;

	/// <summary>
	/// 終了時の色
	/// </summary>
	[SerializeField]
	private Color m_EndColor;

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
	/// 動かし始める時間
	/// </summary>
	float startTime;

	/// <summary>
	/// ポーズした時間
	/// </summary>
	float pauseTime;


	/// <summary>
	/// State
	/// </summary>
	public enum State {
		Stop,
		Play,
		Pause
	}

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

		// Waits m_Delay seconds after Play, in scaled time since the level loaded. Pause stops
		// updates; Resume shifts startTime by the paused interval.
		if(m_Delay + startTime > Time.timeSinceLevelLoad) {
			return;
		}

		float elapsedTime = Time.timeSinceLevelLoad - (m_Delay + startTime);
		// E.g. delay 1, tween time 2, 2 s after Play: rate 0.5, halfway between the colours.
		float rate = elapsedTime / m_TweenTime;

		if(rate > 1f) {
			m_target.color = m_EndColor;
			m_PlayState = State.Stop;
		}
		// Color.Lerp clamps rate to 1, so the last frame still lands on m_EndColor.
		m_target.color = Color.Lerp(m_StartColor, m_EndColor, rate);
	}
	/// <summary>
	/// プレイ
	/// </summary>
	/// <param name="startColor"></param>
	/// <param name="endColor"></param>
	/// <param name="tweenTime"></param>
	/// <param name="delay"></param>
	public void Play (Color startColor, Color endColor, float tweenTime, float delay) {
		m_StartColor = startColor;
		m_EndColor = endColor;
		m_TweenTime = tweenTime;
		m_Delay = delay;
		Play();
	}

	/// <summary>
	/// プレイ
	/// </summary>
	public void Play () {
		startTime = Time.timeSinceLevelLoad;
		m_PlayState = State.Play;
		// Enables the component in case it was disabled, so Update runs.
		this.enabled = true;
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
} // class TweenColor
