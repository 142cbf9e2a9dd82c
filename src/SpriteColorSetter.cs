/*
 * Controls the alpha of a tk2dSprite, or of a tk2dSlicedSprite when there is none, on the same
 * object. SetAlpha applies a value at once. FadeIn and FadeOut jump to 0 or 1, after which Update
 * moves alpha by speed per second until it reaches the other bound. Targets are found in Awake, so
 * calls made earlier do nothing.
 */
using UnityEngine;

public class SpriteColorSetter : MonoBehaviour 
{
	tk2dSprite targetSprite = null;
	tk2dSlicedSprite targetSpriteSliced = null;
	
	float alpha = 0f;
	float speed = 0f;

	/// <summary>
	/// Set by FadeIn and FadeOut, and cleared by Update at 0 or 1. SetAlpha leaves it set, so a
	/// running fade overwrites that alpha on the next frame.
	/// </summary>
	bool isFading = false;

	public void SetAlpha(float _alpha)
	{
		// Out-of-range input is clamped; for example, 1.5 becomes 1.
		_alpha = Mathf.Clamp(_alpha, 0f, 1f);
		
		if(targetSprite != null)
		{
			// Only alpha changes; the current RGB values are kept.
			targetSprite.color = new Color(this.targetSprite.color.r, this.targetSprite.color.g, this.targetSprite.color.b, _alpha);
		}

		if(targetSpriteSliced != null)
		{
			targetSpriteSliced.color = new Color(this.targetSpriteSliced.color.r, this.targetSpriteSliced.color.g, this.targetSpriteSliced.color.b, _alpha);
		}
	}

	/// <summary>
	/// The default -2 fades from 1 to 0 in 0.5 seconds. A positive speed clamps at 1 on the first
	/// update and ends the fade.
	/// </summary>
	public void FadeOut(float _speed = -2.0f)
	{
		if(targetSprite == null && targetSpriteSliced == null)
		{
			return;
		}

		alpha = 1f;
		speed = _speed;

		isFading = true;

		if(targetSprite != null)
		{
			targetSprite.color = new Color(this.targetSprite.color.r, this.targetSprite.color.g, this.targetSprite.color.b, alpha);
		}

		if(targetSpriteSliced != null)
		{
			targetSpriteSliced.color = new Color(this.targetSpriteSliced.color.r, this.targetSpriteSliced.color.g, this.targetSpriteSliced.color.b, alpha);
		}
	}

	/// <summary>
	/// The default 2 fades from 0 to 1 in 0.5 seconds.
	/// </summary>
	public void FadeIn(float _speed = 2.0f)
	{
		if(targetSprite == null && targetSpriteSliced == null)
		{
			return;
		}

		alpha = 0f;
		speed = _speed;
		
		isFading = true;

		if(targetSprite != null)
		{
			targetSprite.color = new Color(this.targetSprite.color.r, this.targetSprite.color.g, this.targetSprite.color.b, alpha);
		}

		if(targetSpriteSliced != null)
		{
			targetSpriteSliced.color = new Color(this.targetSpriteSliced.color.r, this.targetSpriteSliced.color.g, this.targetSpriteSliced.color.b, alpha);
		}
	}
	
	void Update () 
	{
		if(isFading)
		{
			// At speed 2 and 60 fps, alpha moves by about 0.033 per frame.
			alpha = Mathf.Clamp(alpha + (speed * Time.deltaTime), 0f, 1f);

			if(targetSprite != null)
			{
				targetSprite.color = new Color(this.targetSprite.color.r, this.targetSprite.color.g, this.targetSprite.color.b, alpha);
			}
			
			if(targetSpriteSliced != null)
			{
				targetSpriteSliced.color = new Color(this.targetSpriteSliced.color.r, this.targetSpriteSliced.color.g, this.targetSpriteSliced.color.b, alpha);
			}

			// Exact comparison works because Clamp returns the bound itself once it is passed.
			if(alpha == 0 || alpha == 1)
			{
				isFading = false;
			}
		}
	}

	void Awake()
	{
		targetSprite = this.GetComponent<tk2dSprite>();
		if(targetSprite == null)
		{
			// A plain sprite takes priority; the sliced lookup runs only when it is missing, so at
			// most one target is set.
			targetSpriteSliced = this.GetComponent<tk2dSlicedSprite>();
		}
	}
}
