// Unity's messages by name (internal): a method is looked up on the most-derived type first,
// private ones included, and only then on its bases; exceptions are logged, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find( Type type, string name, int argCount )
		{
			var key = ( type, name, argCount );
			MethodInfo found;
			if( s_Cache.TryGetValue( key, out found ) ) return found;
			for( Type t = type; t != null && t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				foreach( MethodInfo m in t.GetMethods( FLAGS ) )
				{
					if( m.Name == name && m.GetParameters().Length == argCount ) { found = m; break; }
				}
				if( found != null ) break;
			}
			s_Cache[key] = found;
			return found;
		}

		internal static bool Send( Component c, string name, params object[] args )
		{
			if( !( c is MonoBehaviour ) || c.m_Destroyed ) return false;
			MethodInfo m = Find( c.GetType(), name, args.Length );
			if( m == null && args.Length > 0 )
			{
				m = Find( c.GetType(), name, 0 );
				if( m != null ) args = new object[0];
			}
			if( m == null ) return false;
			Invoke( m, c, args );
			return true;
		}

		internal static void Invoke( MethodInfo m, object target, object[] args )
		{
			try
			{
				object r = m.Invoke( target, args );
				// A message written as a coroutine (IEnumerator Start) runs as one.
				if( r is System.Collections.IEnumerator e && target is MonoBehaviour mb ) Engine.StartCoroutine( mb, e, m.Name );
			}
			catch( TargetInvocationException e )
			{
				Debug.LogException( e.InnerException );
			}
		}

		internal static bool SendToAll( GameObject go, string name, object[] args )
		{
			bool found = false;
			foreach( Component c in go.m_Components.ToArray() )
			{
				if( Send( c, name, args ) ) found = true;
			}
			return found;
		}
	}
}
