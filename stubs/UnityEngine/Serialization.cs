// Unity's serialization rules as far as the stand-in needs them (internal): which fields a
// component carries into a clone, empty lists and arrays for serialized fields, and Instantiate's
// copy of a whole tree with references inside it pointed at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The stand-ins' own components carry all their state; the game's carry what Unity serializes.
		private static bool IsStandIn( Type t ) { return t.Assembly == typeof( Engine ).Assembly; }

		internal static IEnumerable<FieldInfo> Fields( Type type )
		{
			for( Type t = type; t != null && t != typeof( MonoBehaviour ) && t != typeof( Behaviour ) && t != typeof( Component ) && t != typeof( Object ) && t != typeof( object ); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( FLAGS ) )
				{
					if( f.IsLiteral || f.IsInitOnly ) continue;
					if( IsStandIn( t ) ) { yield return f; continue; }
					if( f.IsNotSerialized ) continue;
					if( !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) continue;
					if( !Serializable( f.FieldType ) ) continue;
					yield return f;
				}
			}
		}

		internal static bool Serializable( Type t )
		{
			if( t.IsPrimitive || t.IsEnum || t == typeof( string ) ) return true;
			if( typeof( Object ).IsAssignableFrom( t ) ) return true;
			if( t.IsArray ) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable( t.GetElementType() );
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) ) return Serializable( t.GetGenericArguments()[0] );
			if( t.IsGenericType || t.IsInterface || t.IsAbstract || typeof( Delegate ).IsAssignableFrom( t ) ) return false;
			if( IsStandIn( t ) && t.IsValueType ) return true;
			return t.IsSerializable && t.Namespace != "System" && !t.FullName.StartsWith( "System." );
		}

		// Unity never leaves a serialized string, list, array or plain class null.
		internal static void FillDefaults( object obj ) { FillDefaults( obj, 0 ); }
		private static void FillDefaults( object obj, int depth )
		{
			// Filling stops after seven levels of nested plain classes; Unity's serializer goes
			// down ten levels.
			if( depth > 7 || IsStandIn( obj.GetType() ) ) return;
			foreach( FieldInfo f in Fields( obj.GetType() ) )
			{
				if( f.GetValue( obj ) != null ) continue;
				Type t = f.FieldType;
				if( t == typeof( string ) ) f.SetValue( obj, "" );
				else if( t.IsArray ) f.SetValue( obj, Array.CreateInstance( t.GetElementType(), 0 ) );
				else if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) ) f.SetValue( obj, Activator.CreateInstance( t ) );
				else if( t.IsClass && !typeof( Object ).IsAssignableFrom( t ) && t.GetConstructor( Type.EmptyTypes ) != null )
				{
					object v = Activator.CreateInstance( t );
					FillDefaults( v, depth + 1 );
					f.SetValue( obj, v );
				}
			}
		}

		//------------------------------------------------------------------
		// Instantiate
		//------------------------------------------------------------------
		internal static Object Clone( Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot )
		{
			if( Object.IsNull( original ) ) throw new ArgumentException( "The Object you want to instantiate is null." );
			GameObject srcRoot = original as GameObject ?? ( original as Component )?.gameObject;
			if( srcRoot == null )
			{
				// An asset (material, clip...): a copy of its fields.
				Object copy = (Object)RuntimeHelpers.GetUninitializedObject( original.GetType() );
				// Each field is copied as it stands, so reference fields are shared: a cloned
				// Material uses the same property dictionary as its original, and a color set on
				// either shows on both, unlike Unity, where the copy is independent.
				foreach( FieldInfo f in AllFields( original.GetType() ) ) f.SetValue( copy, f.GetValue( original ) );
				copy.m_Destroyed = false;
				copy.m_DestroyQueued = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>( ReferenceEqualityComparer.Instance );
			GameObject root = CopyTree( srcRoot, map );
			root.name = srcRoot.name + "(Clone)";
			foreach( KeyValuePair<Object, Object> pair in map )
			{
				if( pair.Key is Component src && !( src is Transform ) )
				{
					foreach( FieldInfo f in Fields( src.GetType() ) ) f.SetValue( pair.Value, Map( f.GetValue( src ), map, 0 ) );
					if( src is Behaviour b ) ( (Behaviour)pair.Value ).m_Enabled = b.m_Enabled;
				}
			}

			Transform rt = root.transform;
			if( !setPose )
			{
				pos = srcRoot.transform.position;
				rot = srcRoot.transform.rotation;
			}
			if( parent != null )
			{
				rt.m_Parent = parent;
				parent.m_Children.Add( rt );
				if( setPose ) { rt.position = pos; rt.rotation = rot; }
			}
			else
			{
				rt.localPosition = pos;
				rt.localRotation = rot;
			}
			if( root.activeInHierarchy ) Engine.Activate( root );
			return map[original];
		}

		private static GameObject CopyTree( GameObject src, Dictionary<Object, Object> map )
		{
			GameObject go = new GameObject( src.name );
			if( src.transform is RectTransform srt )
			{
				go.UseRectTransform();
				( (RectTransform)go.transform ).sizeDelta = srt.sizeDelta;
			}
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			go.transform.CopyLocal( src.transform );
			map[src] = go;
			map[src.transform] = go.transform;
			foreach( Component c in src.m_Components )
			{
				if( c is Transform || c.m_Destroyed ) continue;
				Component copy = (Component)Activator.CreateInstance( c.GetType(), true );
				go.AttachComponent( copy );
				map[c] = copy;
			}
			foreach( Transform child in src.transform.m_Children )
			{
				GameObject cgo = CopyTree( child.m_GameObject, map );
				cgo.transform.m_Parent = go.transform;
				go.transform.m_Children.Add( cgo.transform );
			}
			return go;
		}

		private static object Map( object v, Dictionary<Object, Object> map, int depth )
		{
			if( v == null ) return null;
			if( v is Object o )
			{
				Object mapped;
				return map.TryGetValue( o, out mapped ) ? mapped : o;
			}
			Type t = v.GetType();
			// Past seven levels of nesting, the value is shared with the original rather than
			// copied; Unity copies down to ten levels.
			if( t.IsPrimitive || t.IsEnum || v is string || depth > 7 ) return v;
			if( v is Array a )
			{
				Array copy = Array.CreateInstance( t.GetElementType(), a.Length );
				for( int i = 0; i < a.Length; ++i ) copy.SetValue( Map( a.GetValue( i ), map, depth + 1 ), i );
				return copy;
			}
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) )
			{
				IList copy = (IList)Activator.CreateInstance( t );
				foreach( object e in (IList)v ) copy.Add( Map( e, map, depth + 1 ) );
				return copy;
			}
			if( v is Delegate || t.Namespace == "System" || t.FullName.StartsWith( "System." ) ) return v;
			// A plain serializable class or struct: a copy with its own references mapped.
			object obj = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject( t );
			if( t.IsValueType ) obj = RuntimeHelpers.GetObjectValue( v );
			foreach( FieldInfo f in AllFields( t ) ) f.SetValue( obj, Map( f.GetValue( v ), map, depth + 1 ) );
			return obj;
		}

		private static IEnumerable<FieldInfo> AllFields( Type type )
		{
			for( Type t = type; t != null && t != typeof( object ); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( FLAGS ) ) if( !f.IsLiteral ) yield return f;
			}
		}
	}
}
