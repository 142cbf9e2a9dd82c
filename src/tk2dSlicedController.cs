/*
 * Gives the width and height of a tk2dSlicedSprite's dimensions as separate properties; each
 * setter keeps the other axis as it is.
 */
using UnityEngine;

/// <summary>
/// tk2dSlicedSpriteの操作(画像は名前で指定)
/// </summary>
[RequireComponent(typeof(tk2dSlicedSprite))]
public class tk2dSlicedController : tk2dControllerBase<tk2dSlicedSprite>
{
	/// <summary>
	/// 幅
	/// </summary>
	public float DimensionsX
	{
		get { return Sprite.dimensions.x; }
		set { Sprite.dimensions = new Vector2(value, Sprite.dimensions.y); }
	}

	/// <summary>
	/// 高さ
	/// </summary>
	public float DimensionsY
	{
		get { return Sprite.dimensions.y; }
		set { Sprite.dimensions = new Vector2(Sprite.dimensions.x, value); }
	}
}
