// The host example: boots the main scene's root objects, fades in to the title, makes one scene
// change through the title's own handler, and prints each scene change.
using System;
using UnityEngine.StandIn;

public static class Program
{
	public static int Main( string[] args )
	{
		Host.Reset();
		World.Build();
		SceneManager scene = SingletonCustom<SceneManager>.Instance;
		SceneManager.SceneType shown = (SceneManager.SceneType)( -1 );
		Func<bool> settled = () => !scene.GetFadeFlg();

		Host.StepUntil( () => Time() > 0 && settled(), 600 );
		Report( scene, ref shown );

		Scene_Title title = UnityEngine.Object.FindObjectOfType<Scene_Title>();
		Console.WriteLine( "title: ClickSingle" );
		title.ClickSingle();
		Host.StepUntil( () => settled(), 600 );
		Report( scene, ref shown );

		foreach( string e in Host.Errors ) Console.WriteLine( "error: " + e );
		return Host.Errors.Count == 0 && scene.CheckNowScene( SceneManager.SceneType.GAME_SELECT ) ? 0 : 1;
	}

	private static float Time() { return UnityEngine.Time.time; }

	private static void Report( SceneManager scene, ref SceneManager.SceneType shown )
	{
		if( scene.GetNowScene() == shown ) return;
		shown = scene.GetNowScene();
		Console.WriteLine( "scene: " + shown );
	}
}
