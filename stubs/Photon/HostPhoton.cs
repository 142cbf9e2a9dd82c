// The host's side of the Photon stand-in: other players (not real clients) who join and leave
// rooms, a room made by another player, the RPCs this client sent, and what another player's
// client would send to this one (an RPC, an instantiated object, serialized values).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static partial class Host
	{
		// One RPC this client sent: its method, targets and arguments.
		public class PhotonRpc
		{
			public readonly string method;
			public readonly PhotonTargets target;
			public readonly object[] args;

			internal PhotonRpc( string method, PhotonTargets target, object[] args )
			{
				this.method = method;
				this.target = target;
				this.args = args;
			}

			public override string ToString() { return method + "(" + string.Join( ", ", args ) + ") -> " + target; }
		}

		// Every RPC sent since the reset, in order (Others included).
		public static IList<PhotonRpc> PhotonSentRpcs { get { return PhotonNetwork.s_SentRpcs; } }

		// Another player joins the room this client is in (or the named room): the room counts them
		// and its members get OnPhotonPlayerConnected on the next frame. Null when the room is full
		// or closed.
		public static PhotonPlayer PhotonAddPlayer( string nickName, string roomName = null )
		{
			Room r = roomName == null ? PhotonNetwork.s_Room : PhotonNetwork.FindRoom( roomName );
			if( r == null ) throw new InvalidOperationException( roomName == null ? "The client is not in a room." : "No room '" + roomName + "'." );
			return PhotonNetwork.AddRemotePlayer( r, nickName );
		}

		// Another player leaves their room on the next frame: OnPhotonPlayerDisconnected for the
		// room's members, the master passes to the lowest actor number, and with
		// autoCleanUpPlayerObjects their instantiated objects are destroyed.
		public static void PhotonRemovePlayer( PhotonPlayer player )
		{
			if( PhotonNetwork.IsLocal( player ) ) throw new ArgumentException( "The local player leaves by PhotonNetwork.Disconnect." );
			PhotonNetwork.RemoveRemotePlayer( player );
		}

		// A room made by another player (its master, actor 1), open and visible, that this client
		// can find in the lobby and join; maxPlayers 0 is no limit.
		public static Room PhotonCreateRemoteRoom( string roomName, int maxPlayers, string ownerName )
		{
			if( PhotonNetwork.FindRoom( roomName ) != null ) throw new InvalidOperationException( "A room '" + roomName + "' exists." );
			return PhotonNetwork.CreateRemoteRoom( roomName, maxPlayers, ownerName );
		}

		// An RPC from another player's client to the view (as their All or Others reaches this
		// one): the [PunRPC] method is called on the next frame.
		public static void PhotonReceiveRpc( PhotonView view, string method, params object[] args )
		{
			PhotonNetwork.ReceiveRpc( view, method, args ?? new object[0] );
		}

		// Another player's PhotonNetwork.Instantiate, as it appears on this client: the prefab from
		// Resources, its PhotonView owned by that player.
		public static GameObject PhotonInstantiateFor( PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation )
		{
			if( owner == null || owner.m_Room == null || owner.m_Room != PhotonNetwork.s_Room ) throw new InvalidOperationException( "The owner is not in this client's room." );
			return PhotonNetwork.Spawn( prefabName, position, rotation, owner.ID );
		}

		// Values that the owner's client serialized for this observed component: its
		// OnPhotonSerializeView reads them from a stream.
		public static void PhotonDeserialize( Component observed, params object[] values )
		{
			MethodInfo m = Messages.Find( observed.GetType(), "OnPhotonSerializeView", 2 );
			if( m == null ) throw new ArgumentException( observed.GetType().Name + " has no OnPhotonSerializeView." );
			Messages.Invoke( m, observed, new object[] { new PhotonStream( false, values ), new PhotonMessageInfo() } );
		}
	}
}
