/*
 * Boss warning effect. Show stores a close callback, plays the alert sound and stops the music.
 * CallClose removes the object and then runs the callback.
 */
using UnityEngine;

public class EffectBossWarning : MonoBehaviourExtension 
{
	public delegate void CloseMethod();
	CloseMethod closeMethod = null;

	public void Show(CloseMethod _close_method)
	{
		this.closeMethod = _close_method;
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_MAIN_BOSS_ALERT);

		SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
	}

	public void CallClose()
	{
		// Destroy is deferred to the end of the frame, so the callback still runs during this
		// call.
		Destroy(this.gameObject);

		if(closeMethod != null)
		{
			closeMethod();
		}
	}
}
