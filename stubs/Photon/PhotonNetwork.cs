// Stand-in for Photon PUN classic's PhotonNetwork: one local client and an in-process room list
// (no server is rebuilt). Connecting joins the lobby; creating and joining rooms, players coming
// and going, and RPCs that go through the server are answered on the next frame, and the
// callbacks are sent by name to every active script that has them (private ones included). The
// other players of a room are the host's (Host.PhotonAddPlayer): they are not real clients.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public static class PhotonNetwork
{
	// Photon's error codes for a failed create or join.
	internal const short ERROR_GAME_DOES_NOT_EXIST = 32758;
	internal const short ERROR_GAME_CLOSED = 32764;
	internal const short ERROR_GAME_FULL = 32765;
	internal const short ERROR_GAME_ID_ALREADY_EXISTS = 32766;

	private class Pending
	{
		public int frame;
		public Action action;
	}

	private static readonly List<Pending> s_Pending = new List<Pending>();
	private static readonly Action s_Hook = RunPending;
	internal static readonly List<Room> s_Rooms = new List<Room>();
	internal static readonly List<Host.PhotonRpc> s_SentRpcs = new List<Host.PhotonRpc>();
	// Views made by Instantiate (this client's and the host's remote players'), for the clean-up.
	private static readonly List<PhotonView> s_Instantiated = new List<PhotonView>();
	internal static Room s_Room;
	private static PhotonPlayer s_Player;
	private static ConnectionState s_State;
	private static bool s_InLobby;
	private static bool s_RoomOpPending;
	// Bumped by Disconnect: answers to an earlier connection are dropped.
	private static int s_Session;

	private static int s_SendRate;
	private static int s_SendRateOnSerialize;
	private static bool s_AutoCleanUpPlayerObjects;
	public static float BackgroundTimeout;

	static PhotonNetwork()
	{
		Reset();
		Engine.ResetHooks.Add( Reset );
	}

	private static void Reset()
	{
		s_Pending.Clear();
		s_Rooms.Clear();
		s_SentRpcs.Clear();
		s_Instantiated.Clear();
		s_Room = null;
		s_Player = new PhotonPlayer( -1, string.Empty );
		s_State = ConnectionState.Disconnected;
		s_InLobby = false;
		s_RoomOpPending = false;
		s_Session++;
		s_SendRate = 20;
		s_SendRateOnSerialize = 10;
		s_AutoCleanUpPlayerObjects = true;
		BackgroundTimeout = 60f;
	}

	//------------------------------------------------------------------
	// Settings
	//------------------------------------------------------------------
	public static int sendRate { get { return s_SendRate; } set { s_SendRate = value; } }
	public static int sendRateOnSerialize { get { return s_SendRateOnSerialize; } set { s_SendRateOnSerialize = value; } }
	// True: a player's instantiated objects are destroyed when they leave the room, and all of
	// them when this client leaves.
	public static bool autoCleanUpPlayerObjects { get { return s_AutoCleanUpPlayerObjects; } set { s_AutoCleanUpPlayerObjects = value; } }
	public static string playerName { get { return s_Player.m_NickName; } set { s_Player.m_NickName = value; } }

	//------------------------------------------------------------------
	// State
	//------------------------------------------------------------------
	public static ConnectionState connectionState { get { return s_State; } }
	public static Room room { get { return s_Room; } }
	public static PhotonPlayer player { get { return s_Player; } }
	// The players of the room by actor number; outside a room, this client alone.
	public static PhotonPlayer[] playerList { get { return s_Room != null ? s_Room.SortedPlayers( null ) : new PhotonPlayer[] { s_Player }; } }
	public static PhotonPlayer[] otherPlayers { get { return s_Room != null ? s_Room.SortedPlayers( s_Player ) : new PhotonPlayer[0]; } }
	public static bool isMasterClient { get { return s_Room != null && s_Player.IsMasterClient; } }
	// The server's clock in seconds, shared by all players: the engine's unscaled time.
	public static double time { get { return Time.unscaledTime; } }

	// The lobby's list: the open, visible rooms (empty outside the lobby).
	public static RoomInfo[] GetRoomList()
	{
		List<RoomInfo> list = new List<RoomInfo>();
		if( !s_InLobby ) return list.ToArray();
		foreach( Room r in s_Rooms )
		{
			if( r.IsOpen && r.IsVisible ) list.Add( r.Copy() );
		}
		return list.ToArray();
	}

	//------------------------------------------------------------------
	// Connection
	//------------------------------------------------------------------
	// Connects and joins the lobby on the next frame (OnJoinedLobby, then the room list on the
	// frame after); without a network, OnFailedToConnectToPhoton instead.
	public static bool ConnectUsingSettings( string gameVersion )
	{
		if( s_State != ConnectionState.Disconnected )
		{
			Debug.LogWarning( "ConnectUsingSettings: only possible while disconnected; state is " + s_State );
			return false;
		}
		s_State = ConnectionState.Connecting;
		int session = s_Session;
		Queue( () =>
		{
			if( session != s_Session || s_State != ConnectionState.Connecting ) return;
			if( Application.internetReachability == NetworkReachability.NotReachable )
			{
				s_State = ConnectionState.Disconnected;
				Broadcast( "OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect );
				return;
			}
			s_State = ConnectionState.Connected;
			s_InLobby = true;
			Broadcast( "OnJoinedLobby" );
			QueueRoomListUpdate();
		} );
		return true;
	}

	// Leaves the room at once (room becomes null) and is Disconnected from the next frame on;
	// answers still on their way are dropped.
	public static void Disconnect()
	{
		if( s_State == ConnectionState.Disconnected || s_State == ConnectionState.Disconnecting ) return;
		LeaveRoomLocal();
		s_InLobby = false;
		s_RoomOpPending = false;
		s_Session++;
		s_State = ConnectionState.Disconnecting;
		int session = s_Session;
		Queue( () =>
		{
			if( session == s_Session && s_State == ConnectionState.Disconnecting ) s_State = ConnectionState.Disconnected;
		} );
	}

	//------------------------------------------------------------------
	// Rooms
	//------------------------------------------------------------------
	// On the next frame: OnCreatedRoom and OnJoinedRoom (this client is the master), or
	// OnPhotonCreateRoomFailed(object[]{ code, message }) when a room of that name exists.
	public static bool CreateRoom( string roomName, RoomOptions roomOptions, TypedLobby typedLobby )
	{
		if( !ReadyForRoomOp( "CreateRoom" ) ) return false;
		if( roomName == null ) roomName = Guid.NewGuid().ToString();
		int maxPlayers = roomOptions != null ? roomOptions.MaxPlayers : 0;
		int session = s_Session;
		s_RoomOpPending = true;
		Queue( () =>
		{
			if( session != s_Session ) return;
			s_RoomOpPending = false;
			if( FindRoom( roomName ) != null )
			{
				Broadcast( "OnPhotonCreateRoomFailed", (object)new object[] { ERROR_GAME_ID_ALREADY_EXISTS, "A game with the specified id already exist." } );
				return;
			}
			Room r = new Room( roomName, maxPlayers );
			s_Rooms.Add( r );
			EnterRoom( r );
			Broadcast( "OnCreatedRoom" );
			Broadcast( "OnJoinedRoom" );
		} );
		return true;
	}

	// On the next frame: OnJoinedRoom, or OnPhotonJoinRoomFailed(object[]{ code, message }) when
	// the room does not exist (32758), is full (32765) or closed (32764).
	public static bool JoinRoom( string roomName )
	{
		if( !ReadyForRoomOp( "JoinRoom" ) ) return false;
		int session = s_Session;
		s_RoomOpPending = true;
		Queue( () =>
		{
			if( session != s_Session ) return;
			s_RoomOpPending = false;
			Room r = FindRoom( roomName );
			object[] error = null;
			if( r == null ) error = new object[] { ERROR_GAME_DOES_NOT_EXIST, "Game does not exist" };
			else if( r.IsFull( r.m_Joining ) ) error = new object[] { ERROR_GAME_FULL, "Game full" };
			else if( !r.IsOpen ) error = new object[] { ERROR_GAME_CLOSED, "Game closed" };
			if( error != null )
			{
				Broadcast( "OnPhotonJoinRoomFailed", (object)error );
				return;
			}
			EnterRoom( r );
			Broadcast( "OnJoinedRoom" );
		} );
		return true;
	}

	private static bool ReadyForRoomOp( string op )
	{
		if( s_State == ConnectionState.Connected && s_Room == null && !s_RoomOpPending ) return true;
		Debug.LogError( op + " failed: the client is not connected to the master server or is in (or entering) a room. Wait for OnJoinedLobby." );
		return false;
	}

	internal static Room FindRoom( string roomName )
	{
		foreach( Room r in s_Rooms ) if( r.Name == roomName ) return r;
		return null;
	}

	private static void EnterRoom( Room r )
	{
		s_InLobby = false;
		s_Player.m_Id = r.NextActorId();
		r.Add( s_Player );
		s_Room = r;
	}

	private static void LeaveRoomLocal()
	{
		Room r = s_Room;
		if( r == null ) return;
		s_Room = null;
		r.Remove( s_Player );
		s_Player.m_Id = -1;
		if( s_AutoCleanUpPlayerObjects ) DestroyInstantiated( v => true );
	}

	//------------------------------------------------------------------
	// Objects
	//------------------------------------------------------------------
	// Loads the prefab from Resources (it must carry a PhotonView) and instantiates it, owned by
	// this client. Only in a room.
	public static GameObject Instantiate( string prefabName, Vector3 position, Quaternion rotation, byte group )
	{
		if( s_Room == null )
		{
			Debug.LogError( "PhotonNetwork.Instantiate(" + prefabName + ") failed: the client is not in a room." );
			return null;
		}
		return Spawn( prefabName, position, rotation, s_Player.m_Id );
	}

	internal static GameObject Spawn( string prefabName, Vector3 position, Quaternion rotation, int ownerId )
	{
		GameObject prefab = Resources.Load( prefabName ) as GameObject;
		if( prefab == null )
		{
			Debug.LogError( "PhotonNetwork.Instantiate: no prefab [" + prefabName + "] in Resources." );
			return null;
		}
		if( prefab.GetComponent<PhotonView>() == null )
		{
			Debug.LogError( "PhotonNetwork.Instantiate: the prefab [" + prefabName + "] has no PhotonView." );
			return null;
		}
		GameObject go = (GameObject)UnityEngine.Object.Instantiate( prefab, position, rotation );
		foreach( PhotonView v in go.GetComponentsInChildren<PhotonView>( true ) )
		{
			v.ownerId = ownerId;
			s_Instantiated.Add( v );
		}
		return go;
	}

	private static void DestroyInstantiated( Predicate<PhotonView> match )
	{
		foreach( PhotonView v in s_Instantiated.ToArray() )
		{
			if( v == null ) { s_Instantiated.Remove( v ); continue; }
			if( !match( v ) ) continue;
			s_Instantiated.Remove( v );
			UnityEngine.Object.Destroy( v.gameObject );
		}
	}

	//------------------------------------------------------------------
	// RPC
	//------------------------------------------------------------------
	internal static void SendRpc( PhotonView view, string method, PhotonTargets target, object[] args )
	{
		if( s_Room == null )
		{
			Debug.LogWarning( "RPC \"" + method + "\" not sent: the client is not in a room." );
			return;
		}
		s_SentRpcs.Add( new Host.PhotonRpc( method, target, (object[])args.Clone() ) );
		switch( target )
		{
			case PhotonTargets.All:
				ExecuteRpc( view, method, args );
				break;
			case PhotonTargets.AllViaServer:
			case PhotonTargets.AllBufferedViaServer:
				Room r = s_Room;
				Queue( () =>
				{
					if( s_Room == r && view != null ) ExecuteRpc( view, method, args );
				} );
				break;
		}
	}

	// Calls the [PunRPC] method on every component of the view's object that has one taking the
	// arguments; an error when none has.
	internal static void ExecuteRpc( PhotonView view, string method, object[] args )
	{
		bool found = false;
		foreach( Component c in view.gameObject.m_Components.ToArray() )
		{
			if( c.m_Destroyed || !( c is UnityEngine.MonoBehaviour ) ) continue;
			MethodInfo m = FindRpc( c.GetType(), method, args );
			if( m == null ) continue;
			found = true;
			Messages.Invoke( m, c, args );
		}
		if( !found )
		{
			Debug.LogError( "PhotonView on '" + view.name + "' has no method \"" + method + "\" marked [PunRPC] that takes " + args.Length + " argument(s)." );
		}
	}

	private static MethodInfo FindRpc( Type type, string name, object[] args )
	{
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for( Type t = type; t != null && t != typeof( UnityEngine.MonoBehaviour ); t = t.BaseType )
		{
			foreach( MethodInfo m in t.GetMethods( FLAGS ) )
			{
				if( m.Name != name || !m.IsDefined( typeof( PunRPC ), false ) ) continue;
				ParameterInfo[] ps = m.GetParameters();
				if( ps.Length != args.Length ) continue;
				bool ok = true;
				for( int i = 0; i < ps.Length && ok; ++i )
				{
					Type pt = ps[i].ParameterType;
					ok = args[i] == null ? ( !pt.IsValueType || Nullable.GetUnderlyingType( pt ) != null ) : pt.IsInstanceOfType( args[i] );
				}
				if( ok ) return m;
			}
		}
		return null;
	}

	//------------------------------------------------------------------
	// Delivery on the next frame
	//------------------------------------------------------------------
	internal static void Queue( Action action )
	{
		s_Pending.Add( new Pending { frame = Time.frameCount, action = action } );
		if( !Engine.FrameHooks.Contains( s_Hook ) ) Engine.FrameHooks.Add( s_Hook );
	}

	// Runs what was queued before this frame, in order; what those queue waits for the next one.
	private static void RunPending()
	{
		foreach( Pending p in s_Pending.FindAll( x => x.frame < Time.frameCount ) )
		{
			if( !s_Pending.Remove( p ) ) continue;
			try { p.action(); }
			catch( Exception e ) { Debug.LogException( e ); }
		}
	}

	// A callback by name to every script of the active objects that has it.
	internal static void Broadcast( string method, params object[] args )
	{
		foreach( UnityEngine.Object o in Engine.FindAll( typeof( UnityEngine.MonoBehaviour ) ) )
		{
			Component c = (Component)o;
			if( c.m_Destroyed || !c.gameObject.activeInHierarchy ) continue;
			Messages.Send( c, method, args );
		}
	}

	private static void QueueRoomListUpdate()
	{
		int session = s_Session;
		Queue( () =>
		{
			if( session == s_Session && s_InLobby && s_Room == null ) Broadcast( "OnReceivedRoomListUpdate" );
		} );
	}

	//------------------------------------------------------------------
	// The host's other players (Host.Photon*)
	//------------------------------------------------------------------
	internal static PhotonPlayer AddRemotePlayer( Room r, string nickName )
	{
		if( r.IsFull( r.m_Joining ) || !r.IsOpen ) return null;
		PhotonPlayer p = new PhotonPlayer( r.NextActorId(), nickName );
		r.m_Joining++;
		Queue( () =>
		{
			r.m_Joining--;
			r.Add( p );
			if( s_Room == r ) Broadcast( "OnPhotonPlayerConnected", p );
		} );
		return p;
	}

	internal static void RemoveRemotePlayer( PhotonPlayer p )
	{
		Queue( () =>
		{
			Room r = p.m_Room;
			if( r == null ) return;
			r.Remove( p );
			if( s_Room != r ) return;
			if( s_AutoCleanUpPlayerObjects ) DestroyInstantiated( v => v.ownerId == p.m_Id );
			Broadcast( "OnPhotonPlayerDisconnected", p );
		} );
	}

	internal static Room CreateRemoteRoom( string roomName, int maxPlayers, string ownerName )
	{
		Room r = new Room( roomName, maxPlayers );
		r.Add( new PhotonPlayer( r.NextActorId(), ownerName ) );
		s_Rooms.Add( r );
		if( s_InLobby ) QueueRoomListUpdate();
		return r;
	}

	internal static void ReceiveRpc( PhotonView view, string method, object[] args )
	{
		Queue( () =>
		{
			if( view != null ) ExecuteRpc( view, method, args );
		} );
	}

	internal static bool IsLocal( PhotonPlayer p ) { return p == s_Player; }
}
