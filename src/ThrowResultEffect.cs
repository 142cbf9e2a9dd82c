/*
 * Removes its own object after EFFECT_TIME seconds: Awake runs the overridable Init and then
 * schedules EffectDestroy. Disabling the object cancels that pending destroy.
 */
using UnityEngine;

public class ThrowResultEffect : MonoBehaviour {

	// 演出している時間
	[SerializeField, Header("エフェクト時間")]
	protected float EFFECT_TIME = 4f;

	// Use this for initialization
	public void Awake () {
		Init ();
		Invoke ("EffectDestroy", this.EFFECT_TIME);
	}

	private void EffectDestroy () {
		GameObject.Destroy (this.gameObject);
	}

	private void OnDisable() {
		// Awake runs only once, so re-enabling the object does not schedule the destroy again.
		CancelInvoke ("EffectDestroy");
	}

	// 各クラスの初期化処理
	public virtual void Init () {
	}

	public float GetEffectTime() {
		return this.EFFECT_TIME;
	}
}
