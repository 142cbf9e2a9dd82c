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

	// A human's throw by touch: a finger put down on the straight panel once the panels have
	// opened (for the player's turn), pulled back 100 pixels (and aside to the left by `aside`
	// pixels, aiming right), and released.
	public static void Throw( float aside = 0f )
	{
		Assert.True( Pull( aside, 100f ), "the touch threw nothing" );
	}

	// The same touch pulled back `pull` pixels; true when the ball rolls.
	public static bool Pull( float aside, float pull )
	{
		BallThrowUI ui = SingletonCustom<BallThrowUI>.Instance;
		GameObject panel = ( (BallThrowUI.ThrowUiObj[])Wiring.Get( ui, "throwUiObj" ) )[(int)GameDataParams.ThrowType.STRAIGHT].typeObj;
		GameObject shown = (GameObject)Wiring.Get( ui, "throwBase" );
		Assert.True( Host.StepUntil( () => shown.activeSelf && (bool)Wiring.Get( ui, "isCanTouch" ), 600 ), "the throw panels did not open" );
		Vector3 p = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera<Camera>().WorldToScreenPoint( panel.transform.position );
		Host.TouchDown( p.x, p.y );
		Host.Step();
		Host.TouchMove( p.x - aside, p.y - pull );
		Host.Step();
		Host.TouchUp( p.x - aside, p.y - pull );
		Host.Step();
		return Ball.CheckBallState( MainBallManager.BallState.ROLL );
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
