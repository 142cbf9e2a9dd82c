using System;
using UnityEngine.StandIn;
using Xunit;

// The engine stand-in is static: tests run one at a time, each from a reset engine.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test starts the program as the player does: the main scene's root objects, then the
// title fades in.
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		World.Build();
		Settle();
		Assert.True( Scene.CheckNowScene( SceneManager.SceneType.TITLE ) );
	}

	protected static SceneManager Scene { get { return SingletonCustom<SceneManager>.Instance; } }

	// Steps until the scene change (fade, load, fade in) is over.
	protected static void Settle()
	{
		Host.Step();
		Assert.True( Host.StepUntil( () => !Scene.GetFadeFlg(), 1200 ), "scene change did not finish" + System.Environment.NewLine + string.Join( System.Environment.NewLine, Host.Errors ) );
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		T found = UnityEngine.Object.FindObjectOfType<T>();
		Assert.True( found != null, typeof( T ).Name + " is not in the scene" );
		return found;
	}

	// Goes to a scene through the game's own NextScene and waits for it.
	// The scene is the one asked for, with no error on the way.
	protected static void AssertScene( SceneManager.SceneType scene )
	{
		NoErrors();
		Assert.True( Scene.CheckNowScene( scene ), "in " + Scene.GetNowScene() );
	}

	protected static void GoTo( SceneManager.SceneType scene )
	{
		Scene.NextScene( scene );
		Settle();
		Assert.True( Scene.CheckNowScene( scene ) );
	}

	protected static void NoErrors()
	{
		Assert.True( Host.Errors.Count == 0, string.Join( Environment.NewLine, Host.Errors ) );
	}
}
