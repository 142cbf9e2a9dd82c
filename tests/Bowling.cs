using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The test does what physics would: after a throw it knocks pins over and stops the ball.
public static class Bowling
{
	public static MainBallManager Ball { get { return SingletonPhoton<MainBallManager>.Instance; } }
	public static MainPlayerManager Players { get { return SingletonCustom<MainPlayerManager>.Instance; } }
	public static ScoreManager Score { get { return SingletonCustom<ScoreManager>.Instance; } }
	public static MainStageManager Stage { get { return SingletonCustom<MainStageManager>.Instance; } }

	// A human's throw as the throw UI makes it on release.
	public static void Throw()
	{
		Ball.NowTurnBallThrow( Vector3.forward, 1f, GameDataParams.ThrowType.STRAIGHT );
	}

	// Knocks down the given pins (indices of the standard 1..10 order) and lets the ball run off.
	public static void Knock( params int[] pins )
	{
		foreach( int i in pins ) Stage.PinList[i].transform.SetLocalEulerAngles( 90f, 0f, 0f );
		Ball.GetNowTurnBall().transform.position = new Vector3( 0f, 0f, 1000f );
	}

	// Knocks the first n pins that still stand.
	public static void KnockCount( int n )
	{
		System.Collections.Generic.List<int> down = new System.Collections.Generic.List<int>();
		for( int i = 0; i < Stage.PinList.Length && down.Count < n; ++i )
		{
			if( !Stage.PinList[i].IsFall && Stage.PinList[i].gameObject.activeSelf ) down.Add( i );
		}
		Knock( down.ToArray() );
	}

	// Waits for the next throw (the player's own, or the CPU's): the ball back on the approach, then
	// rolling.
	public static bool WaitForRoll( int maxFrames = 2400 )
	{
		return WaitForThrowWait( maxFrames ) && Host.StepUntil( () => Ball.CheckBallState( MainBallManager.BallState.ROLL ), maxFrames );
	}

	// Waits until the game is waiting for a throw again.
	public static bool WaitForThrowWait( int maxFrames = 2400 )
	{
		return Host.StepUntil( () => Ball.CheckBallState( MainBallManager.BallState.THROW_WAIT ), maxFrames );
	}
}
