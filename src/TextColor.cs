/*
 * Sets this object's renderer material color to mColor once, in Awake.
 */
using UnityEngine;

public class TextColor : MonoBehaviour {

	public Color mColor;

	void Awake () {

		// 色設定
		gameObject.GetComponent<Renderer>().material.color = mColor;
	}
} // class TextColor
