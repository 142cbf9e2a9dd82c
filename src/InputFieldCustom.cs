/*
 * Wraps the InputField on the same object and exposes its text.
 */
using UnityEngine;

/// <summary>
/// 入力欄(UIのInputFieldを包む): 文字と、入力を始めた時の通知
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.InputField))]
public class InputFieldCustom : MonoBehaviour
{
	//	入力を始めた時に呼ぶ
	public System.Action OnInputStart;

	private UnityEngine.UI.InputField inputField;

	private UnityEngine.UI.InputField InputField
	{
		get
		{
			// Cached on first access; RequireComponent ensures the lookup finds one.
			if (inputField == null)
			{
				inputField = GetComponent<UnityEngine.UI.InputField>();
			}
			return inputField;
		}
	}

	public string Text
	{
		get { return InputField.text; }
		set { InputField.text = value; }
	}
}
