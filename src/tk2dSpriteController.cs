using UnityEngine;

/// <summary>
/// tk2dSpriteの操作(画像は名前で指定)
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class tk2dSpriteController : tk2dControllerBase<tk2dSprite>
{
	/// <summary>
	/// スプライトの色(tk2dSpriteの色そのもの)
	/// </summary>
	public Color SpriteColor
	{
		get { return Sprite.color; }
	}

	/// <summary>
	/// 縦横同じ倍率にする
	/// </summary>
	public void SetScale(float _scale)
	{
		Sprite.scale = new Vector3(_scale, _scale, 1.0f);
	}

	/// <summary>
	/// 表示の大きさ
	/// </summary>
	public Vector2 Size
	{
		get { return GetSize(); }
	}

	public Vector2 GetSize()
	{
		Vector3 size = Sprite.GetBounds().size;
		return new Vector2(size.x, size.y);
	}
}
