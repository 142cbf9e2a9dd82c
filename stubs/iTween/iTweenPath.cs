// Stand-in for iTweenPath (the path component of the game's iTween build): a named list of nodes
// placed in the scene; GetPath finds an active one by name and hands back its nodes moved by an
// offset, ready for a "path" MoveTo.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath( string requestedName, Vector3 offset )
	{
		foreach( UnityEngine.Object o in Engine.FindAll( typeof( iTweenPath ) ) )
		{
			iTweenPath path = (iTweenPath)o;
			if( !path.enabled || !string.Equals( path.pathName, requestedName, StringComparison.OrdinalIgnoreCase ) ) continue;
			Vector3[] points = new Vector3[path.nodes.Count];
			for( int i = 0; i < points.Length; ++i ) points[i] = path.nodes[i] + offset;
			return points;
		}
		Debug.LogError( "iTweenPath: no path named '" + requestedName + "'" );
		return null;
	}
}
