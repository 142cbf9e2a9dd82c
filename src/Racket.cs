/*
 * Base racket: Awake stores the local position and rotation, and Init restores them, so every Init
 * after Awake gives the same starting pose.
 */
using UnityEngine;

/// <summary>
/// ラケットの基底
/// </summary>
public class Racket : MonoBehaviourExtension {

	// トスしたボールを打てる高さの上限
	public static readonly float BALL_HEIGHT_MAX = 9.0f;

	[SerializeField, Header("サーブ位置")]
	protected Transform servePoint;

	// 初期位置
	private Vector3 defaultLocalPos;
	private Quaternion defaultLocalRot;

	private void Awake()
	{
		defaultLocalPos = transform.localPosition;
		defaultLocalRot = transform.localRotation;
	}

	/// <summary>
	/// 初期化(初期位置へ戻す)
	/// </summary>
	public void Init()
	{
		transform.localPosition = defaultLocalPos;
		transform.localRotation = defaultLocalRot;
	}
}
