/*
 * Sets this camera's background color, either from the language setting through UpdateColor or
 * directly through SetBackColor.
 */
using UnityEngine;

/// <summary>
/// 背景色 言語によって変化 コンポーネント
/// 関数を呼んで色を変えてもらう
/// </summary>
public class CameraLocalizer : MonoBehaviour {

	private Camera m_Camera;
	[SerializeField]
	private Color m_JapaneseColor;
	[SerializeField]
	private Color m_EnglishColor;

	private void Start () {
		// The camera is fetched only in Start, so calling either setter before Start has run finds
		// m_Camera null.
		m_Camera = GetComponent<Camera>();
	}

	public void UpdateColor() {
		m_Camera.backgroundColor = Define.IsEnglishLanguage() ? m_EnglishColor : m_JapaneseColor;
	}

	public void SetBackColor( Color _col )
	{
		m_Camera.backgroundColor = _col;
	}
}
