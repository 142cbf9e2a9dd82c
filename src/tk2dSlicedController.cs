using UnityEngine;

/// <summary>
/// tk2dSlicedSpriteの操作(画像は名前で指定)
/// </summary>
[RequireComponent(typeof(tk2dSlicedSprite))]
public class tk2dSlicedController : MonoBehaviour
{
	private tk2dSlicedSprite sprite;

	private tk2dSlicedSprite Sprite
	{
		get
		{
			if (sprite == null)
			{
				sprite = GetComponent<tk2dSlicedSprite>();
			}
			return sprite;
		}
	}

	public string TextureName
	{
		get { return Sprite.CurrentSprite.name; }
		set { Sprite.SetSprite(value); }
	}

	public Color Color
	{
		get { return Sprite.color; }
		set { Sprite.color = value; }
	}

	/// <summary>
	/// 透明度だけ変える
	/// </summary>
	public float ColorA
	{
		set
		{
			Color c = Sprite.color;
			c.a = value;
			Sprite.color = c;
		}
	}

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
