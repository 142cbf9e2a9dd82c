/*
 * Reverses the sideways motion of the ball returned by GetNowTurnBall when a collider tagged
 * "Ball" touches this trigger. Enter and stay run the same steps, so a ball that is already
 * overlapping is still handled. The bound flag is set after the first flip, so later contacts on
 * this bumper leave the velocity alone.
 */
using UnityEngine;

/// <summary>
/// バンパークラス
/// </summary>
public class Bumper : MonoBehaviour
{
	/// <summary>
	/// バウンド判定
	/// </summary>
	private bool bound;

	/// <summary>
	/// トリガー衝突
	/// </summary>
	/// <param name="_col">コライダー</param>
	private void OnTriggerEnter( Collider _col )
	{
		if( _col.tag == "Ball" )
		{
			if( !bound )
			{
				Debug.Log( "反転 : " + SingletonPhoton< MainBallManager >.Instance.GetNowTurnBall().Rigid.velocity.x );
				// Rigidbody.velocity returns a copy of the struct. The x sign is therefore flipped
				// in the shared scratch vector, and the whole vector is written back.
				CalcManager.mCalcVector3 = SingletonPhoton< MainBallManager >.Instance.GetNowTurnBall().Rigid.velocity;
				CalcManager.mCalcVector3.x *= -1.0f;
				SingletonPhoton< MainBallManager >.Instance.GetNowTurnBall().Rigid.velocity = CalcManager.mCalcVector3;
				bound = true;
			}
		}
	}

	/// <summary>
	/// トリガー接触中
	/// </summary>
	/// <param name="_col">コライダー</param>
	private void OnTriggerStay( Collider _col )
	{
		if( _col.tag == "Ball" )
		{
			if( !bound )
			{
				Debug.Log( "反転 : " + SingletonPhoton< MainBallManager >.Instance.GetNowTurnBall().Rigid.velocity.x );
				CalcManager.mCalcVector3 = SingletonPhoton< MainBallManager >.Instance.GetNowTurnBall().Rigid.velocity;
				CalcManager.mCalcVector3.x *= -1.0f;
				SingletonPhoton< MainBallManager >.Instance.GetNowTurnBall().Rigid.velocity = CalcManager.mCalcVector3;
				bound = true;
			}
		}
	}
}
