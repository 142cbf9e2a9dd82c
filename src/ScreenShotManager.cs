/*
 * Captures a screen rectangle into a texture and previews it. ScreenShot stores the close callback
 * and starts a coroutine. The coroutine calls _beforeAfter(true), waits for the frame to finish
 * drawing, reads the pixels into shotTexture and calls _beforeAfter(false). ShowScreenShot(true)
 * shows whatever texture was captured last, so it belongs after the capture has finished.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// スクリーンショット(撮影してプレビューを出す)
/// </summary>
public class ScreenShotManager : SingletonCustom<ScreenShotManager>
{
	//	画像の形式
	public enum IMAGE_FORMAT_TYPE
	{
		JPEG,
		PNG,
	}

	[SerializeField, Header("プレビューダイアログ")]
	private SimpleDialogBase previewDialog;
	[SerializeField, Header("プレビュー画像")]
	private UnityEngine.UI.RawImage previewImage;

	private Texture2D shotTexture;
	private System.Action closeCallBack;

	/// <summary>
	/// 撮影(_beforeAfter: 撮影前にtrue・後にfalseで呼ぶ, _onClose: プレビューを閉じた時)
	/// </summary>
	public void ScreenShot(System.Action<bool> _beforeAfter, System.Action _onClose, int _x, int _y, int _w, int _h, string _fileName, IMAGE_FORMAT_TYPE _format)
	{
		closeCallBack = _onClose;
		// "[time]" becomes a 14-digit local timestamp; any format other than JPEG gets ".png".
		StartCoroutine(_ScreenShot(_beforeAfter, new Rect(_x, _y, _w, _h), _fileName.Replace("[time]", System.DateTime.Now.ToString("yyyyMMddHHmmss")) + (_format == IMAGE_FORMAT_TYPE.JPEG ? ".jpg" : ".png")));
	}

	private IEnumerator _ScreenShot(System.Action<bool> _beforeAfter, Rect _rect, string _fileName)
	{
		_beforeAfter(true);
		//	描画が終わってから画面を読む
		yield return new WaitForEndOfFrame();
		shotTexture = new Texture2D((int)_rect.width, (int)_rect.height);
		// Rect is in screen pixels and is copied to the texture's origin.
		shotTexture.ReadPixels(_rect, 0, 0);
		// Apply uploads the pixels so the RawImage can show them.
		shotTexture.Apply();
		shotTexture.name = _fileName;
		_beforeAfter(false);
	}

	/// <summary>
	/// プレビューの表示
	/// </summary>
	public void ShowScreenShot(bool _show)
	{
		if (!_show)
		{
			previewDialog.Close();
			return;
		}
		previewImage.texture = shotTexture;
		// Reassigned on every show, and closeCallBack is read only when closing completes, so a
		// later ScreenShot call replaces it.
		previewDialog.OnCloseComplete = () =>
		{
			if (closeCallBack != null)
			{
				closeCallBack();
			}
		};
		previewDialog.Open();
	}
}
