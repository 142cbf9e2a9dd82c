/*
 * Plays a pop-in, hold and shrink-out of a help balloon, and returns how long it lasts.
 */
using UnityEngine;

/// <summary>
/// ヘルプの吹き出し(出て、しばらく見せて、消える)
/// </summary>
public class HelpBalloon : MonoBehaviourExtension
{
	[SerializeField, Header("吹き出し")]
	private GameObject balloon;
	[SerializeField, Header("出る・消える時間")]
	private float ANIM_TIME = 0.3f;
	[SerializeField, Header("表示時間")]
	private float SHOW_TIME = 2.0f;

	/// <summary>
	/// 演出開始
	/// </summary>
	/// <returns>演出の時間(秒)</returns>
	public float StartProduction()
	{
		// Stopping tweens first lets a new call restart the pop-in from zero.
		iTween.Stop(balloon);
		balloon.SetActive(true);
		balloon.transform.SetLocalScale(0.0f, 0.0f, 1.0f);
		iTween.ScaleTo(balloon, iTween.Hash(
			iTween.PARAM_LIST.X, 1.0f,
			iTween.PARAM_LIST.Y, 1.0f,
			iTween.PARAM_LIST.TIME, ANIM_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
		WaitAfterExec(ANIM_TIME + SHOW_TIME, () => iTween.ScaleTo(balloon, iTween.Hash(
			iTween.PARAM_LIST.X, 0.0f,
			iTween.PARAM_LIST.Y, 0.0f,
			iTween.PARAM_LIST.TIME, ANIM_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack)));
		// With the defaults 0.3 and 2.0, the balloon grows until 0.3 s, starts shrinking at 2.3 s,
		// and is hidden at 2.6 s, which is the value returned.
		float time = ANIM_TIME * 2.0f + SHOW_TIME;
		WaitAfterExec(time, () => balloon.SetActive(false));
		return time;
	}
}
