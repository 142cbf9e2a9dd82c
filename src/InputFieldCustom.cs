using UnityEngine;

/// <summary>
/// 入力欄(UIのInputFieldを包む): 文字と、入力を始めた時の通知
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.InputField))]
public class InputFieldCustom : MonoBehaviour
{
	//	入力を始めた時に呼ぶ
	public System.Action OnInputStart;

	private UnityEngine.UI.InputField field;

	private UnityEngine.UI.InputField Field
	{
		get
		{
			if (field == null)
			{
				field = GetComponent<UnityEngine.UI.InputField>();
			}
			return field;
		}
	}

	public string Text
	{
		get { return Field.text; }
		set { Field.text = value; }
	}

	/// <summary>
	/// 入力欄が押された(入力開始)
	/// </summary>
	public void OnSelect()
	{
		if (OnInputStart != null)
		{
			OnInputStart();
		}
	}
}
