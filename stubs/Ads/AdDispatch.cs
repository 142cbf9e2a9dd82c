// Shared by the ad SDK stand-ins (internal): an SDK reports back on a later frame, as a network
// answer would, and a reset drops what is still pending (the engine clears its frame hooks).
using System;

namespace UnityEngine.StandIn
{
	internal static class AdDispatch
	{
		// Runs the action once, on the next frame.
		internal static void NextFrame( Action action )
		{
			Action hook = null;
			hook = () =>
			{
				Engine.FrameHooks.Remove( hook );
				action();
			};
			Engine.FrameHooks.Add( hook );
		}

		// What UnitySendMessage does: the method by name on the first active object of that name.
		internal static void SendToObject( string objectName, string method, string value )
		{
			if( string.IsNullOrEmpty( objectName ) ) return;
			foreach( Object o in Engine.FindAll( typeof( GameObject ) ) )
			{
				GameObject go = (GameObject)o;
				if( go.name != objectName ) continue;
				Messages.SendToAll( go, method, new object[] { value } );
				return;
			}
		}
	}
}
