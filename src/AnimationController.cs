/*
 * Caches the Animator on the same object in Awake so that Start and Play can drive it, and plays
 * m_DefaultAnimation on Start when m_PlayOnStart is set.
 */
using UnityEngine;

/// <summary>
/// アニメーション制御クラス
/// </summary>
public class AnimationController : MonoBehaviour {

	private Animator mAnimator;

	[SerializeField]
	private bool m_PlayOnStart;

	[SerializeField]
	private string m_DefaultAnimation;

	void Awake () {
		mAnimator = GetComponent<Animator>();
	}

	void Start () {
		if (m_PlayOnStart) {
			mAnimator.Play(m_DefaultAnimation);
		}
	}

	public void Play (string _motion) {
		mAnimator.Play(_motion);
	}
} // class AnimationController
