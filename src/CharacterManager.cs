/*
 * Shows, hides, moves and animates a caddie character built from tk2d body, face and hand sprites,
 * with optional particle effects and a word bubble. Show picks sprites from the character number
 * and face type, then places and scales the body. It either sets full opacity or fades in through
 * an iTween value tween that drives SetFadeAlpha. A NORMAL face starts the RandomChangeBlink
 * coroutine, which swaps face sprites to blink; special faces stop it and use one fixed sprite.
 * isPlayEffect gates ShowEffect, and Hide or SetVisible(false) reset colors and effects either at
 * once or through FadeOutStart and CompleteFadeOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterManager : SingletonCustom<CharacterManager>
{
	/// <summary>
	/// SP_0 to SP_3 become sprite-name suffixes through their numeric value, so SP_3 gives
	/// "_face_sp_03"; NORMAL uses the blinking face sprites instead.
	/// </summary>
	public enum FaceType
	{
		SP_0,
		SP_1,
		SP_2,
		SP_3,
		NORMAL,
		MAX
	}

	[SerializeField]
	tk2dSprite caddieSprite;
	[SerializeField]
	tk2dSprite faceSprite;
	[SerializeField]
	tk2dSprite[] girlHandSprite;
	[SerializeField]
	tk2dSprite boyHandSprite;
	[SerializeField]
	GameObject shineEffect;
	[SerializeField]
	GameObject exclamationEffect;
	[SerializeField]
	GameObject[] exclamationSprite;
	[SerializeField]
	GameObject foggyEffect;
	[SerializeField]
	GameObject wordObj;
	[SerializeField]
	TextMesh wordText;

	int charaType;
	FaceType faceType = FaceType.NORMAL;
	/// <summary>
	/// Set by SetRandomChara to 0 or 1, and used by Show when character 2 is requested.
	/// </summary>
	int randomChara;
	/// <summary>
	/// Kept within 1 to 3 by SetExclamationNum, and reset to 1 on hide and on each ShowEffect.
	/// </summary>
	int exclamationNum = 1;

	float scale = 1f;

	/// <summary>
	/// ShowEffect does nothing while this is false; Show sets it true and HideEffect clears it.
	/// </summary>
	bool isPlayEffect;

	/// <summary>
	/// Blink timing in seconds. A blink lasts timeBlink plus a random fluctTime within plus or
	/// minus fluctuation, and halfOpenRate is the share of it spent half closed. Each idle check
	/// waits interval seconds and starts a blink when a random value exceeds threshold.
	/// </summary>
	bool isBlink;
	float fluctTime;
	float timeBlink = 0.15f;
	float halfOpenRate = 0.05f;
	float fluctuation = 0.05f;
	float threshold = 0.3f;
	float interval = 2.0f;

	enum Status
	{ 
		Close,
		HalfClose,
		Open 
	}
	Status eyeStatus = Status.Open;
	void Start()
	{
		caddieSprite.gameObject.SetActive(false);
	}

	public void Show(int _charaType,Vector3 _pos, FaceType _faceType = FaceType.NORMAL,float _scale = 1f, bool _isFade = false,float _fadeTime = 0.5f)
	{
		faceType = _faceType;

		scale = _scale;
		charaType = _charaType;
		// Character 2 stands for the randomly chosen one, so without a prior SetRandomChara the
		// field's default 0 is used.
		if (charaType == 2)
		{
			charaType = randomChara;
		}
		// Set before either branch so that ShowEffect, whether called directly or after the fade,
		// is not skipped.
		isPlayEffect = true;
		if (_isFade)
		{
			caddieSprite.color = new Color(1, 1, 1, 0);
			faceSprite.color = new Color(1, 1, 1, 0);
			for (int i = 0; i < girlHandSprite.Length; i++)
			{
				girlHandSprite[i].color = new Color(1, 1, 1, 0);
			}
			boyHandSprite.color = new Color(1, 1, 1, 0);
			iTween.Stop(gameObject);
			// The tween runs on this object, calls SetFadeAlpha with values from 0 to 1, and ends
			// in CompleteFadeIn, which starts the effects.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", _fadeTime, "easetype", iTween.EaseType.linear, "onupdate", "SetFadeAlpha", "oncomplete", "CompleteFadeIn"));
		}
		else
		{
			caddieSprite.color = new Color(1, 1, 1, 1);
			faceSprite.color = new Color(1, 1, 1, 1);
			for (int i = 0; i < girlHandSprite.Length; i++)
			{
				girlHandSprite[i].color = new Color(1, 1, 1, 1);
			}
			boyHandSprite.color = new Color(1, 1, 1, 1);
			ShowEffect(_faceType);
		}
		// The character number is padded to two digits, so character 1 gives "cady01_body".
		caddieSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_body");
		caddieSprite.transform.position = _pos;
		// Face offsets are set only for characters 0 and 1; other numbers keep the face where it
		// was.
		if (charaType == 0)
		{
			faceSprite.transform.SetLocalPosition(-18.8f, 40f, -0.1f);
		}
		else if (charaType == 1)
		{
			faceSprite.transform.SetLocalPosition(-25.9f, 14.7f, -0.1f);
		}
		if (_faceType == FaceType.NORMAL)
		{
			StartBlink();
		}
		else
		{
			// A special face replaces blinking; a running coroutine would overwrite this sprite
			// with eye frames.
			StopCoroutine("RandomChangeBlink");
			faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_sp_" + ((int)_faceType).ToString().PadLeft(2, '0'));
		}
		SetHand(charaType, _faceType);
		caddieSprite.transform.SetLocalScaleX(_scale);
		caddieSprite.transform.SetLocalScaleY(_scale);
		caddieSprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// _delay applies only when fading; the immediate branch hides at once.
	/// </summary>
	public void Hide(float _delay = 0f,bool _isFade = false, float _fadeTime = 0.5f)
	{
		StopCoroutine("RandomChangeBlink");
		if (_isFade)
		{
			// FadeOutStart runs when the delayed tween begins, restoring full alpha and clearing
			// effects so the fade starts from opaque.
			iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", _fadeTime, "delay", _delay, "easetype", iTween.EaseType.linear, "onstart", "FadeOutStart", "onupdate", "SetFadeAlpha", "oncomplete", "CompleteFadeOut"));
		}
		else
		{
			// Both tween targets are stopped, because fades run on this object and moves run on
			// the body.
			iTween.Stop(gameObject);
			iTween.Stop(caddieSprite.gameObject);
			caddieSprite.gameObject.SetActive(false);
			caddieSprite.color = new Color(1, 1, 1, 1);
			faceSprite.color = new Color(1, 1, 1, 1);
			for (int i = 0; i < girlHandSprite.Length; i++)
			{
				girlHandSprite[i].color = new Color(1, 1, 1, 1);
			}
			boyHandSprite.color = new Color(1, 1, 1, 1);
			HideEffect();
			exclamationNum = 1;
		}
	}

	public void MoveTo(Vector3 _pos,float _time,float _delay = 0f, iTween.EaseType _easeType = iTween.EaseType.linear,bool _isFade = false,float _fadeFrom = 0f,float _fadeTo = 1f,float _fadeTime = 0.5f)
	{
		// Moves the body while the optional fade runs on this object, both using the same delay.
		iTween.MoveTo(caddieSprite.gameObject, iTween.Hash("position", _pos, "time", _time, "delay", _delay, "easetype", _easeType));
		if (_isFade)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", _fadeFrom, "to", _fadeTo, "time", _fadeTime, "delay", _delay, "onupdate", "SetFadeAlpha"));
		}
	}

	public void SetPosition(Vector3 _pos)
	{
		caddieSprite.transform.position = _pos;
	}

	public void SetExclamationNum(int _num)
	{
		// Out-of-range values fall back to 1, so 0 or 5 become 1.
		if (_num >= 1 && _num <= 3)
		{
			exclamationNum = _num;
		}
		else
		{
			exclamationNum = 1;
		}
	}

	public void SetRandomChara()
	{
		// The integer Range excludes its upper bound, so this yields 0 or 1.
		randomChara = UnityEngine.Random.Range(0, 2);
	}
	private void StartBlink()
	{
		ResetBlink();

		// Stopping first keeps a single blink coroutine alive. Stopping by name works only because
		// the coroutine is also started by name.
		StopCoroutine("RandomChangeBlink");
		StartCoroutine("RandomChangeBlink");
	}

	private void ResetBlink()
	{
		SetOpenEyes();

		isBlink = false;

		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_00");
	}

	private void SetCloseEyes()
	{
		eyeStatus = Status.Close;

		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_02");
	}

	private void SetHalfCloseEyes()
	{
		eyeStatus = Status.HalfClose;

		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_01");
	}

	private void SetOpenEyes()
	{
		eyeStatus = Status.Open;

		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_00");
	}

	/// <summary>
	/// Each idle pass waits interval seconds and starts a blink with a chance of about 1 minus
	/// threshold. A blink then runs closed, half closed, then open. With fluctTime 0, the eyes stay
	/// closed 0.15 × 0.95 = 0.1425 s and half closed 0.15 × 0.05 = 0.0075 s; after one frame open,
	/// the next idle wait begins.
	/// </summary>
	IEnumerator RandomChangeBlink()
	{
		while (true)
		{
			if (isBlink)
			{
				switch (eyeStatus)
				{
					case Status.Open:
						SetCloseEyes();

						yield return new WaitForSeconds((timeBlink + fluctTime) * (1f - halfOpenRate));

						break;

					case Status.Close:
						SetHalfCloseEyes();

						yield return new WaitForSeconds((timeBlink + fluctTime) * halfOpenRate);

						break;

					case Status.HalfClose:
						SetOpenEyes();

						isBlink = false;

						yield return null;

						break;
				}
			}
			else
			{
				if (UnityEngine.Random.Range(0f, 1f) > threshold)
				{
					isBlink = true;

					fluctTime = UnityEngine.Random.Range(-fluctuation, fluctuation);
				}

				yield return new WaitForSeconds(interval);
			}
		}
	}

	/// <summary>
	/// iTween's onupdate calls this with the tweened value; color stays white so only alpha
	/// changes.
	/// </summary>
	void SetFadeAlpha(float _value)
	{
		caddieSprite.color = new Color(1, 1, 1, _value);
		faceSprite.color = new Color(1, 1, 1, _value);
		for (int i = 0; i < girlHandSprite.Length; i++)
		{
			girlHandSprite[i].color = new Color(1, 1, 1, _value);
		}
		boyHandSprite.color = new Color(1, 1, 1, _value);
	}

	void CompleteFadeIn()
	{
		ShowEffect(faceType);
	}

	void FadeOutStart()
	{
		caddieSprite.gameObject.SetActive(true);
		caddieSprite.color = new Color(1, 1, 1, 1);
		faceSprite.color = new Color(1, 1, 1, 1);
		for (int i = 0; i < girlHandSprite.Length; i++)
		{
			girlHandSprite[i].color = new Color(1, 1, 1, 1);
		}
		boyHandSprite.color = new Color(1, 1, 1, 1);
		HideEffect();
		exclamationNum = 1;
	}

	void CompleteFadeOut()
	{
		caddieSprite.gameObject.SetActive(false);
	}

	void ShowEffect(FaceType _faceType)
	{
		if (isPlayEffect == false) { return; }
		// HideEffect also clears isPlayEffect, so the flag is set back to true right after.
		HideEffect();
		isPlayEffect = true;
		switch (_faceType)
		{
			// Only SP_3 has an effect: the foggy particles get a base start size of 90 before
			// ParticleScaler applies the character scale.
			case FaceType.SP_3:
				{
					foggyEffect.transform.Find("Foggy").GetComponent<ParticleSystem>().startSize = 90f;
					foggyEffect.transform.Find("Foggy").GetComponent<ParticleScaler>().SetStartSize(scale);
					foggyEffect.SetActive(true);
					break;
				}
		}
		exclamationNum = 1;
	}

	void HideEffect()
	{
		isPlayEffect = false;
		shineEffect.SetActive(false);
		exclamationEffect.SetActive(false);
		foggyEffect.SetActive(false);
	}

	/// <summary>
	/// Character 0 uses the girl hand sprites and character 1 the boy hand. Hands show for NORMAL,
	/// SP_0 and SP_1 and hide for SP_2 and SP_3; other character numbers leave the hands unchanged.
	/// </summary>
	void SetHand(int _charaNo,FaceType _faceType)
	{
		if (_charaNo == 0)
		{
			bool _visible = false;
			switch (_faceType)
			{
				case FaceType.NORMAL:
					_visible = true;
					break;
				case FaceType.SP_0:
					_visible = true;
					break;
				case FaceType.SP_1:
					_visible = true;
					break;
				case FaceType.SP_2:
					_visible = false;
					break;
				case FaceType.SP_3:
					_visible = false;
					break;
				default:
					_visible = true;
					break;
			}
			for (int i = 0; i < girlHandSprite.Length; i++)
			{
				girlHandSprite[i].gameObject.SetActive(_visible);
			}
			boyHandSprite.gameObject.SetActive(false);
		}
		else if (_charaNo == 1)
		{
			bool _visible = false;
			switch (_faceType)
			{
				case FaceType.NORMAL:
					_visible = true;
					break;
				case FaceType.SP_0:
					_visible = true;
					break;
				case FaceType.SP_1:
					_visible = true;
					break;
				case FaceType.SP_2:
					_visible = false;
					break;
				case FaceType.SP_3:
					_visible = false;
					break;
				default:
					_visible = true;
					break;
			}
			boyHandSprite.gameObject.SetActive(_visible);
			for (int i = 0; i < girlHandSprite.Length; i++)
			{
				girlHandSprite[i].gameObject.SetActive(false);
			}
		}
	}

	public void ShowWord(string _wordText,float _delay = 0f)
	{
		// CancelInvoke drops every pending Invoke on this component, including an earlier
		// AnimationWord, so only the newest word appears.
		CancelInvoke();
		iTween.Stop(wordObj);
		wordObj.SetActive(false);
		wordText.text = _wordText;
		wordObj.transform.SetLocalScale(1f, 0f, 1f);
		Invoke("AnimationWord", _delay);
	}

	void AnimationWord()
	{
		wordObj.transform.SetLocalPositionX(-298);
		wordObj.transform.SetLocalPositionY(39);
		wordObj.SetActive(true);
		// Starts at zero width and grows to full width over 0.3 seconds.
		wordObj.transform.SetLocalScale(0f,1,1);
		iTween.ScaleTo(wordObj, iTween.Hash("x",1f, "time", 0.3f,"easetype",iTween.EaseType.easeOutQuad));
	}
	public void HideWord()
	{
		wordObj.SetActive(false);
		CancelInvoke();
		iTween.Stop(wordObj);
	}

	/// <summary>
	/// Unlike Show, this keeps the current sprites and face type and changes only visibility and
	/// effects.
	/// </summary>
	public void SetVisible(bool _isVisible, bool _isFade = false, float _fadeTime = 0.5f)
	{
		if (_isVisible)
		{
			if (_isFade)
			{
				caddieSprite.gameObject.SetActive(true);
				caddieSprite.color = new Color(1, 1, 1, 0);
				faceSprite.color = new Color(1, 1, 1, 0);
				for (int i = 0; i < girlHandSprite.Length; i++)
				{
					girlHandSprite[i].color = new Color(1, 1, 1, 0);
				}
				boyHandSprite.color = new Color(1, 1, 1, 0);
				iTween.Stop(gameObject);
				iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", _fadeTime, "easetype", iTween.EaseType.linear, "onupdate", "SetFadeAlpha", "oncomplete", "CompleteFadeIn"));
			}
			else
			{
				caddieSprite.color = new Color(1, 1, 1, 1);
				faceSprite.color = new Color(1, 1, 1, 1);
				for (int i = 0; i < girlHandSprite.Length; i++)
				{
					girlHandSprite[i].color = new Color(1, 1, 1, 1);
				}
				boyHandSprite.color = new Color(1, 1, 1, 1);
				// Effects return only while isPlayEffect is still true, and a non-fading hide
				// clears it.
				if (isPlayEffect) { ShowEffect(faceType); }
				caddieSprite.gameObject.SetActive(true);
			}
		}
		else
		{
			// Blinking stops here, and the visible branch does not restart it.
			StopCoroutine("RandomChangeBlink");
			if (_isFade)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", _fadeTime, "easetype", iTween.EaseType.linear, "onstart", "FadeOutStart", "onupdate", "SetFadeAlpha", "oncomplete", "CompleteFadeOut"));
			}
			else
			{

				iTween.Stop(gameObject);
				iTween.Stop(caddieSprite.gameObject);
				caddieSprite.gameObject.SetActive(false);
				caddieSprite.color = new Color(1, 1, 1, 1);
				faceSprite.color = new Color(1, 1, 1, 1);
				for (int i = 0; i < girlHandSprite.Length; i++)
				{
					girlHandSprite[i].color = new Color(1, 1, 1, 1);
				}
				boyHandSprite.color = new Color(1, 1, 1, 1);
				HideEffect();
			}
		}
	}

	public void SetEffectVisible(bool _value)
	{
		if (_value)
		{
			// The flag must be set before ShowEffect, which returns early while it is false.
			isPlayEffect = true;
			ShowEffect(faceType);
		}
		else
		{
			isPlayEffect = false;
			HideEffect();
		}
	}

}
