using UnityEngine;

/// <summary>
/// 押せるスプライトのボタン(押されるとボタンのUIからOnClickが届く)
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class tk2dButtonController : MonoBehaviour
{
	private tk2dSprite sprite;

	//	押された時の処理
	private System.Action clickEvent;

	private tk2dSprite Sprite
	{
		get
		{
			if (sprite == null)
			{
				sprite = GetComponent<tk2dSprite>();
			}
			return sprite;
		}
	}

	/// <summary>
	/// 押された時の処理を登録する
	/// </summary>
	public void AddClickEvent(System.Action _event)
	{
		clickEvent += _event;
	}

	/// <summary>
	/// ボタンが押された
	/// </summary>
	private void OnClick()
	{
		if (clickEvent != null)
		{
			clickEvent();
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
