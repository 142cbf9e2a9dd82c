// The host's side of the iTween stand-in: how many tweens an object carries.
namespace UnityEngine.StandIn
{
	public static partial class Host
	{
		// Tweens on the object that are running or waiting out their delay; type "move", "scale",
		// "rotate", "color", "value" or "shake", or null for all.
		public static int TweenCount( GameObject target, string type = null ) { return iTween.Count( target, type ); }
	}
}
