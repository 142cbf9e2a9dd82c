/*
 * Passes animated values on to tk2d components that need an explicit rebuild, and also runs in
 * edit mode. On each LateUpdate, a sprite whose colour or scale changed since the last check is
 * rebuilt. The public textColor and textScale, seeded from the text mesh in Start, are pushed into
 * the text mesh and committed whenever they differ.
 */
using UnityEngine;

[ExecuteInEditMode]
/// <summary>
/// tk2dカラー制御用Adapter
/// </summary>
public class tk2dAnimationAdapter:MonoBehaviour
{
	public Color textColor = Color.white;
	public Vector3 textScale = Vector3.one;

	private tk2dBaseSprite sprite;
	private tk2dTextMesh textMesh;
	private Color color = Color.white;
	private Vector3 scale = Vector3.one;

	// 初期化処理
	void Start () 
	{
		sprite = GetComponent< tk2dBaseSprite > ();
		textMesh = GetComponent< tk2dTextMesh > ();
		if( sprite != null )
		{
			color = sprite.color;
			scale = sprite.scale;
		}
		if( textMesh != null )
		{
			textColor = textMesh.color;
			textScale = textMesh.scale;
		}
	}

	// 描画後の更新
	void LateUpdate () 
	{
		DoUpdate ();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	private void DoUpdate() 
	{
		if (sprite != null) 
		{
			// color and scale hold the last values seen, so Build runs only on frames where the
			// sprite's values changed.
			if( sprite.color != color || sprite.scale != scale )
			{
				color = sprite.color;
				scale = sprite.scale;
				sprite.Build ();
			}
		}
		if (textMesh != null) 
		{
			if( textMesh.color != textColor || textMesh.scale != textScale )
			{
				textMesh.color = textColor;
				textMesh.scale = textScale;
				textMesh.Commit ();
			}
		}
	}
}
