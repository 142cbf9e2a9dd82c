/*
 * Base for components that wrap the tk2d sprite of type T on their own GameObject and expose its
 * sprite name, colour and alpha.
 */
using UnityEngine;

/// <summary>
/// tk2dのスプライトの操作の共通部分(画像は名前で指定)
/// </summary>
public abstract class tk2dControllerBase<T> : MonoBehaviour where T : tk2dBaseSprite
{
	private T sprite;

	protected T Sprite
	{
		get
		{
			// Unity's null check also catches a destroyed sprite, so the lookup runs again until
			// one is found.
			if (sprite == null)
			{
				sprite = GetComponent<T>();
			}
			return sprite;
		}
	}

	/// <summary>
	/// 表示する画像の名前
	/// </summary>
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
		get { return Sprite.color.a; }
		set
		{
			Color c = Sprite.color;
			c.a = value;
			Sprite.color = c;
		}
	}
}
