/*
 * Wraps a tk2d button with its sprite, sliced and text parts, so that color and alpha changes
 * reach every part at once; reads come from the button alone.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
	[SerializeField, Header("ボタン")]
	tk2dButtonController button;
	[SerializeField, Header("パーツ(sprite)")]
	tk2dSpriteController[] spriteParts;
	[SerializeField, Header("パーツ(sliced)")]
	tk2dSlicedController[] slicedParts;
	[SerializeField, Header("テキスト")]
	TextMesh[] textParts;

	public Color Color
	{
		set
		{
			button.Color = value;
			for (int i = 0; i < spriteParts.Length; i++)
			{
				spriteParts[i].Color = value;
			}
			for (int i = 0; i < slicedParts.Length; i++)
			{
				slicedParts[i].Color = value;
			}
			for (int i = 0; i < textParts.Length; i++)
			{
				textParts[i].color = value;
			}
		}
		get { return button.Color; }
	}
	Color colorTemp;
	public float Alpha
	{
		set
		{
			// The alpha is applied to the button and to every part, mirroring the Color setter.
			button.ColorA = value;
			for (int i = 0; i < spriteParts.Length; i++)
			{
				spriteParts[i].ColorA = value;
			}
			for (int i = 0; i < slicedParts.Length; i++)
			{
				slicedParts[i].ColorA = value;
			}
			for (int i = 0; i < textParts.Length; i++)
			{
				// TextMesh.color is a struct value, so alpha is changed on a copy in colorTemp and
				// then written back.
				colorTemp = textParts[i].color;
				colorTemp.a = value;
				textParts[i].color = colorTemp;
			}
		}
		get { return button.ColorA; }
	}

	public tk2dButtonController Button
	{
		get { return button; }
	}

	public string TextureName
	{
		get { return button.TextureName; }
		set { button.TextureName = value; }
	}
}
