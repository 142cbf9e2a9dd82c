// Stand-in for UnityEngine.Object: names, Unity's null rules for destroyed objects, Destroy at
// the end of the frame, Instantiate (a whole tree, references inside it pointed at the clones),
// FindObjectOfType over active scene objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		internal bool m_DestroyQueued;
		private string m_Name;
		private static int s_NextId;
		private readonly int m_Id = ++s_NextId;

		public virtual string name
		{
			get { return m_Name ?? ""; }
			set { m_Name = value; }
		}

		internal static bool IsNull( Object o ) { return ReferenceEquals( o, null ) || o.m_Destroyed; }

		public static bool operator ==( Object a, Object b )
		{
			bool an = IsNull( a ), bn = IsNull( b );
			if( an || bn ) return an && bn;
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public static implicit operator bool( Object o ) { return !IsNull( o ); }
		public override bool Equals( object o ) { return o is Object other ? this == other : ( o == null && IsNull( this ) ); }
		public override int GetHashCode() { return m_Id; }
		/// <summary>
		/// Only the short type name is shown, while Unity's ToString writes the full name, such as
		/// UnityEngine.GameObject.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		//------------------------------------------------------------------
		// Destroy
		//------------------------------------------------------------------
		public static void Destroy( Object obj ) { Destroy( obj, 0f ); }
		public static void Destroy( Object obj, float t )
		{
			if( IsNull( obj ) ) return;
			if( t > 0f ) Engine.DestroyLater( obj, t );
			else Engine.QueueDestroy( obj );
		}
		[Obsolete( "use Destroy" )]
		public static void DestroyObject( Object obj ) { Destroy( obj ); }
		public static void DestroyImmediate( Object obj ) { if( !IsNull( obj ) ) Engine.DestroyNow( obj ); }
		/// <summary>
		/// An empty body: Unity moves the object into a scene that survives scene loads, and here
		/// nothing changes.
		/// </summary>
		public static void DontDestroyOnLoad( Object obj ) { }

		//------------------------------------------------------------------
		// Find
		//------------------------------------------------------------------
		public static Object FindObjectOfType( Type type )
		{
			foreach( Object o in Engine.FindAll( type ) ) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType( typeof( T ) ); }
		// As in Unity, the array is made of the requested type, so it can be cast to T[].
		public static Object[] FindObjectsOfType( Type type )
		{
			List<Object> all = Engine.FindAll( type );
			Object[] array = (Object[])Array.CreateInstance( type, all.Count );
			all.CopyTo( array );
			return array;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll( typeof( T ) ).ConvertAll( o => (T)o ).ToArray(); }

		//------------------------------------------------------------------
		// Instantiate
		//------------------------------------------------------------------
		public static Object Instantiate( Object original ) { return Serialization.Clone( original, null, false, default( Vector3 ), default( Quaternion ) ); }
		public static Object Instantiate( Object original, Transform parent ) { return Serialization.Clone( original, parent, false, default( Vector3 ), default( Quaternion ) ); }
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) { return Serialization.Clone( original, null, true, position, rotation ); }
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation, Transform parent ) { return Serialization.Clone( original, parent, true, position, rotation ); }
		public static T Instantiate<T>( T original ) where T : Object { return (T)Instantiate( (Object)original ); }
		public static T Instantiate<T>( T original, Transform parent ) where T : Object { return (T)Instantiate( (Object)original, parent ); }
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation ) where T : Object { return (T)Instantiate( (Object)original, position, rotation ); }
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation, Transform parent ) where T : Object { return (T)Instantiate( (Object)original, position, rotation, parent ); }
	}
}
