/*
 * Gives other code access to the shared camera's components and to the screen width.
 */
using UnityEngine;

/// <summary>
/// 全シーン共通のカメラ(UIカメラ)
/// </summary>
public class GlobalCameraManager : SingletonCustom<GlobalCameraManager>
{
	[SerializeField, Header("メインカメラ")]
	private Camera mainCamera;

	public T GetMainCamera<T>() where T : Component
	{
		// Returns null when the camera has no component of type T.
		return mainCamera.GetComponent<T>();
	}

	/// <summary>
	/// 画面の幅(タッチ座標と同じ単位)
	/// </summary>
	public float GetWidth()
	{
		return Screen.width;
	}
}
