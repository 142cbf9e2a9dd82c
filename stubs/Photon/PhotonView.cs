// Stand-in for Photon PUN classic's network object parts: PhotonView (owner and RPC), the
// [PunRPC] attribute, PhotonTargets, PhotonStream and PhotonMessageInfo (the arguments of
// OnPhotonSerializeView) and PhotonTransformView (a component that is only switched on and off).
using System;
using System.Collections.Generic;
using UnityEngine;

[AttributeUsage( AttributeTargets.Method )]
public class PunRPC : Attribute { }

public enum PhotonTargets
{
	All,
	Others,
	AllViaServer,
	AllBufferedViaServer,
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	// The actor number of the player who instantiated the object; 0 for an object of the scene.
	public int ownerId;

	// Calls the [PunRPC] method of that name, whose parameters take the arguments, on every
	// component of this object, on the targets this client is one of: All runs it here at once,
	// AllViaServer and AllBufferedViaServer come back from the server on the next frame, Others
	// never run here. The other players are not real clients, so nothing reaches them; every
	// call is recorded for the host (Host.PhotonSentRpcs).
	public void RPC( string methodName, PhotonTargets target, params object[] parameters )
	{
		PhotonNetwork.SendRpc( this, methodName, target, parameters ?? new object[0] );
	}
}

public class PhotonTransformView : UnityEngine.MonoBehaviour
{
}

// Values of one serialization, in order: written by the owner, read in the same order by the
// others.
public class PhotonStream
{
	private readonly bool m_Write;
	private readonly Queue<object> m_Data = new Queue<object>();

	internal PhotonStream( bool write, object[] incoming )
	{
		m_Write = write;
		if( incoming != null ) foreach( object o in incoming ) m_Data.Enqueue( o );
	}

	public bool isWriting { get { return m_Write; } }

	public void SendNext( object obj )
	{
		if( !m_Write )
		{
			Debug.LogError( "PhotonStream: SendNext on a stream that is being read." );
			return;
		}
		m_Data.Enqueue( obj );
	}

	public object ReceiveNext()
	{
		if( m_Write )
		{
			Debug.LogError( "PhotonStream: ReceiveNext on a stream that is being written." );
			return null;
		}
		if( m_Data.Count == 0 )
		{
			Debug.LogError( "PhotonStream: ReceiveNext read past the values sent." );
			return null;
		}
		return m_Data.Dequeue();
	}
}

public struct PhotonMessageInfo
{
}
