using UnityEngine;

/// <summary>
/// 押せるスプライトのボタン(押されるとボタンのUIからOnClickが届く)
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class tk2dButtonController : tk2dControllerBase<tk2dSprite>
{
	//	押された時の処理
	private System.Action clickEvent;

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
}
