/*
 * Shows a number with a row of digit sprites. Set chooses each digit's sprite as spriteName plus
 * the digit, hides unused slots and lays out the row centered. Awake measures half a digit's width
 * and records the first digit's position.
 */
using UnityEngine;

public class ScoreSprite : MonoBehaviourExtension
{
	[HeaderAttribute("スプライト名称")]
	public string spriteName = string.Empty;
	
	[SerializeField, Header("数字表示用スプライト")]
	private tk2dSprite[] arraySpNum;

	float sizeSprite = 0f;

	[HeaderAttribute("スプライト間スペース")]
	public float marginNum;

	public Vector3 PosDefault
	{
		get;
		set;
	}

	public void Set(int _num)
	{
		int len = _num.ToString().Length;

		for(int i = 0; i < this.arraySpNum.Length; ++i)
		{
			this.arraySpNum[i].gameObject.SetActive(i < len);

			if(this.arraySpNum[i].gameObject.activeSelf)
			{
				// Slot 0 holds the ones digit. For example, 305 sets slots 0, 1 and 2 to 5, 0 and
				// 3.
				this.arraySpNum[i].SetSprite(this.spriteName + _num % 10);
				_num /= 10;
			}
		}

		// With half-width h and 3 digits, slot 0 sits at 2h, slot 1 at 0 and slot 2 at -2h, which
		// centers the row on zero.
		float basePos = this.sizeSprite * (len - 1);

		for(int i = 0; i < this.arraySpNum.Length; ++i)
		{
			this.arraySpNum[i].transform.SetLocalPositionX(basePos - i * (this.sizeSprite * 2));
		}
	}

	void Awake()
	{
		if(arraySpNum.Length > 0)
		{
			sizeSprite = this.arraySpNum[0].GetComponent<Renderer>().bounds.size.x / 2;
			PosDefault = this.arraySpNum[0].transform.localPosition;
		}
	}
}
