/*
 * Loops a short ball-and-pin animation while a wait screen is shown. Init puts the ball and pin
 * back at their anchors, and StartAnimation arms the loop. FixedUpdate then counts intervalTime
 * down and calls PlayAnimation, which resets the scene, starts iTween move, spin and shrink tweens
 * on the ball, and rearms the wait. EndAnimation only clears startFlg, so positions stay where
 * they are until the next Init or PlayAnimation. The pin's Rigidbody is frozen again on every
 * reset.
 */
using UnityEngine;
using DG.Tweening;

public class AccessAnimation : MonoBehaviour {

	const float INTERVAL_TIME = 3;

	[SerializeField]
	private GameObject ball;

	/// <summary>
	/// True between StartAnimation and EndAnimation; while it is set, Init and StartAnimation both
	/// return without doing anything.
	/// </summary>
	private bool startFlg = false;

	[SerializeField]
	private Rigidbody pinObj;

	[SerializeField]
	private Transform ballMoveAnchor;

	[SerializeField]
	private Transform ballInitAnchor;

	[SerializeField]
	private Transform pinInitAnchor;

	private float randX;

	private Vector3 velocity = Vector3.zero;

	// 一定時間、画面を更新しないためのインターバル
	private float intervalTime = INTERVAL_TIME;

	/// 初動作を行います.
	private void Start()
	{
		velocity = Vector3.zero;
	}

	// 物理演算を更新するのに使います.
	private void FixedUpdate()
	{
		if(startFlg)
		{
			// 指定秒数は画面に映さない
			if(intervalTime > 0)
			{
				// Inside FixedUpdate, Time.deltaTime returns the fixed step, so this countdown
				// follows physics time.
				intervalTime -= Time.deltaTime;
			}
			else
			{
				// アニメーション開始
				PlayAnimation();
			}
		}
	}

	public void Init()
	{
		if(startFlg){
			return;
		}

		iTween.Stop(ball.gameObject);
		intervalTime = INTERVAL_TIME;
		ball.transform.position = ballInitAnchor.position;
		ball.transform.SetLocalScale(5f, 5f, 1);		

		pinObj.transform.position = pinInitAnchor.position;
		pinObj.transform.rotation = Quaternion.identity;
		// FreezeAll keeps the pin still until a collision changes its constraints.
		pinObj.constraints = RigidbodyConstraints.FreezeAll;
	}

	public void StartAnimation()
	{
		if(startFlg){
			return;
		}		

		// A short first delay, so the first play starts about 0.1 s after arming instead of after
		// the full INTERVAL_TIME.
		intervalTime = 0.1f;
		startFlg = true;
	}

	private void PlayAnimation()
	{
		iTween.Stop(ball.gameObject);
		// Rearming to 3 s gives the 2.5 s tweens plus about 0.5 s of pause: the tweens end at
		// t=2.5 and the scene resets at t=3.
		intervalTime = INTERVAL_TIME;
		ball.transform.position = ballInitAnchor.position;
		ball.transform.SetLocalScale(6f, 6f, 1);		

		pinObj.transform.position = pinInitAnchor.position;
		pinObj.transform.rotation = Quaternion.identity;
		pinObj.constraints = RigidbodyConstraints.FreezeAll;
		// Only x and y are tweened, so the ball keeps its z depth; the 1800 z rotation is five
		// full turns over 2.5 s.
		iTween.MoveTo(ball.gameObject, iTween.Hash(
			"x" ,ballMoveAnchor.position.x,			
			"y", ballMoveAnchor.position.y,
			"time", 2.5f, 
			"easetype", iTween.EaseType.easeInOutQuad));

		iTween.RotateTo(ball.gameObject, iTween.Hash(
	        "z", 1800f,
	        "time", 2.5f,
	        "easetype", iTween.EaseType.linear));		

		iTween.ScaleTo(ball.gameObject, iTween.Hash(
			"x", 1f,
			"y", 1f,
	        "time", 2.0f,
	        "easetype", iTween.EaseType.easeInOutQuad));
	}

	private void ReboundBall()
	{
		iTween.ScaleTo(ball.gameObject, iTween.Hash(
			"x", 3f,
			"y", 3f,
	        "time", 2.0f,
	        "easetype", iTween.EaseType.linear));
	}

	public void EndAnimation()
	{
		startFlg = false;
	}	

	private void OnDisable()
	{
		CancelInvoke();
	}
}
