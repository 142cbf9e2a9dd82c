// Stand-in for Photon PUN classic's room and player types: RoomInfo (a lobby list entry), Room
// (the room this client is in, or one of the in-process room list), RoomOptions, TypedLobby,
// PhotonPlayer, and the ConnectionState and DisconnectCause enums.
using System;
using System.Collections.Generic;

public enum ConnectionState
{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting,
}

public enum DisconnectCause
{
	ExceptionOnConnect,
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
	private TypedLobby() { }
}

public class RoomOptions
{
	// 0: no limit.
	public byte MaxPlayers { get; set; }
}

public class PhotonPlayer
{
	internal int m_Id;
	internal string m_NickName;
	internal Room m_Room;

	internal PhotonPlayer( int id, string nickName )
	{
		m_Id = id;
		m_NickName = nickName;
	}

	// The actor number in the room (from 1 in join order); -1 outside a room.
	public int ID { get { return m_Id; } }
	public string NickName { get { return m_NickName; } }
	public bool IsMasterClient { get { return m_Room != null && m_Room.m_MasterId == m_Id; } }
}

// A room as the lobby lists it: a copy taken when the list is read.
public class RoomInfo
{
	internal string m_Name;
	internal int m_PlayerCount;
	internal int m_MaxPlayers;
	internal bool m_IsOpen = true;
	internal bool m_IsVisible = true;

	internal RoomInfo( string name, int maxPlayers )
	{
		m_Name = name;
		m_MaxPlayers = maxPlayers;
	}

	internal RoomInfo Copy()
	{
		RoomInfo info = new RoomInfo( m_Name, m_MaxPlayers );
		info.m_PlayerCount = m_PlayerCount;
		info.m_IsOpen = m_IsOpen;
		info.m_IsVisible = m_IsVisible;
		return info;
	}

	public string Name { get { return m_Name; } }
	public int PlayerCount { get { return m_PlayerCount; } }
	public bool IsOpen { get { return m_IsOpen; } }
	public bool IsVisible { get { return m_IsVisible; } }
}

// A live room of the in-process room list: its players, its master client.
public class Room : RoomInfo
{
	internal readonly List<PhotonPlayer> m_Players = new List<PhotonPlayer>();
	internal int m_MasterId = -1;
	private int m_NextActorId = 1;
	// Players whose join is on its way (Host.PhotonAddPlayer): they count against MaxPlayers.
	internal int m_Joining;

	internal Room( string name, int maxPlayers ) : base( name, maxPlayers ) { }

	// A closed room can't be joined; a hidden one is not listed but can be joined by name.
	public new bool IsOpen { get { return m_IsOpen; } set { m_IsOpen = value; } }
	public new bool IsVisible { get { return m_IsVisible; } set { m_IsVisible = value; } }
	public int MaxPlayers { get { return m_MaxPlayers; } }
	[Obsolete( "Please use PlayerCount (updated case for naming)." )]
	public int playerCount { get { return PlayerCount; } }

	internal bool IsFull( int extra )
	{
		return m_MaxPlayers > 0 && m_Players.Count + extra >= m_MaxPlayers;
	}

	internal int NextActorId() { return m_NextActorId++; }

	// The first player in becomes master.
	internal void Add( PhotonPlayer player )
	{
		player.m_Room = this;
		m_Players.Add( player );
		m_PlayerCount = m_Players.Count;
		if( m_Players.Count == 1 ) m_MasterId = player.m_Id;
	}

	// When the master leaves, the remaining player with the lowest actor number takes over; an
	// empty room is gone from the list.
	internal void Remove( PhotonPlayer player )
	{
		if( !m_Players.Remove( player ) ) return;
		player.m_Room = null;
		m_PlayerCount = m_Players.Count;
		if( m_Players.Count == 0 )
		{
			m_MasterId = -1;
			PhotonNetwork.s_Rooms.Remove( this );
			return;
		}
		if( m_MasterId == player.m_Id )
		{
			int lowest = int.MaxValue;
			foreach( PhotonPlayer p in m_Players ) lowest = Math.Min( lowest, p.m_Id );
			m_MasterId = lowest;
		}
	}

	internal PhotonPlayer[] SortedPlayers( PhotonPlayer except )
	{
		List<PhotonPlayer> list = new List<PhotonPlayer>();
		foreach( PhotonPlayer p in m_Players ) if( p != except ) list.Add( p );
		list.Sort( ( a, b ) => a.m_Id.CompareTo( b.m_Id ) );
		return list.ToArray();
	}
}
