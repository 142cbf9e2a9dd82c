/*
 * Plays a contact sound chosen by the object's serialized type when it collides, throttled by two
 * countdown timers that Update decrements each frame.
 */
using UnityEngine;

public class ObjContactSound : MonoBehaviour
{
	public enum ObjType
	{
		ERASER,
		PLASTIC,
		PENCIL,
		GLASS,
		LIGHT,
		HEAVY,
		NORMAL
	}
	[SerializeField, Header("オブジェクトタイプ")]
	private ObjType objType;

	private float soundPlayInterval;
	private float SOUND_PLAY_INTERVAL = 0.1f;

	/// <summary>
	/// No sounds play during the first half second, so contacts while objects settle at start stay
	/// silent.
	/// </summary>
	private float startSoundPlayInterval = 0.5f;

	// Update is called once per frame
	void Update ()
	{
		if (soundPlayInterval > 0)
		{
			soundPlayInterval -= Time.deltaTime;
		}

		if (startSoundPlayInterval > 0)
		{
			startSoundPlayInterval -= Time.deltaTime;
		}
	}

	private void OnCollisionEnter(Collision _col)
	{
		// After a sound, collisions within 0.1 seconds are ignored; contacts at 0.0 and 0.05 give
		// one sound, one at 0.12 plays again.
		if (startSoundPlayInterval <= 0 && soundPlayInterval <= 0)
		{
			PlaySound(_col.gameObject);
			soundPlayInterval = SOUND_PLAY_INTERVAL;
		}
	}

	private void PlaySound(GameObject _cal)
	{
		// The sound depends only on this object's type; the collided object does not change the
		// choice.
		switch (objType)
		{
			case ObjType.PENCIL:
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_OBJ_CONTACT_PENCIL, false, 0, 1, 1, 0);
				break;

			case ObjType.ERASER:
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_OBJ_CONTACT_ERASER, false, 0, 1, 1, 0);
				break;

			case ObjType.GLASS:
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_OBJ_CONTACT_GLASS, false, 0, 1, 1, 0);
				break;

			case ObjType.PLASTIC:
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_OBJ_CONTACT_PLASTIC, false, 0, 1, 1, 0);
				break;

			case ObjType.LIGHT:
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_OBJ_CONTACT_LIGHT, false, 0, 1, 1, 0);
				break;

			case ObjType.NORMAL:
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_OBJ_CONTACT_NORMAL, false, 0, 1, 1, 0);
				break;

			case ObjType.HEAVY:
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_OBJ_CONTACT_HEAVY, false, 0, 1, 1, 0);
				break;

			default:
				break;
		}

		
	}
}
