/*
 * Shows a string as a row of tk2dSprite characters centred on this object, one sprite per
 * character, named by the font prefix plus that character. SetNumber grows the sprite pool as
 * needed and hides the extras. SetFontColor sets the color used by later SetNumber calls, while
 * SetColor recolors only what is shown now.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数字(と記号)をスプライトで並べて表示する
/// </summary>
public class NumberSpriteManager : MonoBehaviour
{
	//	フォントの種類(MAX: 今のフォントのまま)
	public enum FONT_TYPE
	{
		NORMAL,
		/// <summary>
		/// Passing MAX to SetNumber keeps the font already set.
		/// </summary>
		MAX,
	}

	[SerializeField, Header("画像名の頭(後ろに文字が付く)")]
	private string[] FONT_NAME = { "number_" };
	[SerializeField, Header("標準の大きさ")]
	private float DEFAULT_SIZE = 1.0f;
	[SerializeField, Header("標準の間隔")]
	private float DEFAULT_SPACE = 0.0f;
	[SerializeField, Header("1文字の幅")]
	private float CHAR_WIDTH = 30.0f;

	private FONT_TYPE font = FONT_TYPE.NORMAL;
	private Color fontColor = Color.white;
	private string text = "";
	/// <summary>
	/// Pool of character sprites; it only grows, and sprites past the text length are hidden.
	/// </summary>
	private List<tk2dSprite> charList = new List<tk2dSprite>();

	/// <summary>
	/// 文字列を表示(_size, _space: -1で標準)
	/// </summary>
	public void SetNumber(string _text, float _size = -1.0f, float _space = -1.0f, FONT_TYPE font = FONT_TYPE.MAX)
	{
		if (font != FONT_TYPE.MAX)
		{
			this.font = font;
		}
		float size = _size < 0.0f ? DEFAULT_SIZE : _size;
		float space = _space < 0.0f ? DEFAULT_SPACE : _space;
		text = _text;

		while (charList.Count < text.Length)
		{
			GameObject obj = new GameObject("char" + charList.Count);
			obj.transform.SetParent(transform, false);
			charList.Add(obj.AddComponent<tk2dSprite>());
		}

		//	中央揃えで並べる
		float step = CHAR_WIDTH * size + space;
		// Centres the row. Example: "12" with size 1, space 0 and width 30 gives a step of 30 and
		// a left of -15, so the characters sit at -15 and 15.
		float left = -step * (text.Length - 1) * 0.5f;
		for (int i = 0; i < charList.Count; i++)
		{
			bool use = i < text.Length;
			charList[i].gameObject.SetActive(use);
			if (!use)
			{
				continue;
			}
			// The sprite name is the prefix for the font plus the character, e.g. "number_"
			// followed by '7'.
			charList[i].SetSprite(FONT_NAME[(int)this.font] + text[i]);
			charList[i].scale = new Vector3(size, size, 1.0f);
			charList[i].color = fontColor;
			charList[i].transform.SetLocalPosition(left + step * i, 0.0f, 0.0f);
		}
	}

	/// <summary>
	/// 今表示している文字の色
	/// </summary>
	public void SetColor(Color _color)
	{
		// Only the first text.Length sprites change, and fontColor is left as it was, so the next
		// SetNumber uses fontColor again.
		for (int i = 0; i < text.Length; i++)
		{
			charList[i].color = _color;
		}
	}

	/// <summary>
	/// これから表示する文字の色
	/// </summary>
	public void SetFontColor(Color _color)
	{
		fontColor = _color;
	}

	/// <summary>
	/// 表示している文字の中心(ワールド座標)
	/// </summary>
	public Vector3 GetCenterPos()
	{
		// The row is centred on this transform, so its position is the centre.
		return transform.position;
	}
}
