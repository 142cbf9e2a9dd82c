// What the Unity editor's inspector holds for a prefab: every serialized reference a script
// leaves empty is filled with a blank child object carrying the component it asks for (or a blank
// asset), recursively, so that the game's scripts find their parts. Lengths of arrays that the
// code indexes come from Lengths; the rest get DefaultLength entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

public static class Wiring
{
	public const int DefaultLength = 3;
	private const int MaxDepth = 6;
	private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	// "Type.field" -> how many entries the scene gives that array or list.
	public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>();
	// "Type.field": objects the scene holds hidden until the game shows them.
	public static readonly HashSet<string> Hidden = new HashSet<string>();

	// Parts that are always new objects, even where one of their type exists already.
	private static readonly HashSet<string> PartTypes = new HashSet<string> { "NumberSpriteManager", "ScrollBarManager", "SoundManager" };

	// Adds the component and fills what it leaves empty.
	public static T Add<T>( GameObject go ) where T : Component
	{
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		Fill( c, 0 );
		return c;
	}

	public static Component Add( GameObject go, Type type )
	{
		Component c = go.GetComponent( type ) ?? go.AddComponent( type );
		Fill( c, 0 );
		return c;
	}

	// Sets a field (private or not) by name, as the inspector would.
	public static void Set( object target, string field, object value )
	{
		for( Type t = target.GetType(); t != null; t = t.BaseType )
		{
			FieldInfo f = t.GetField( field, FLAGS );
			if( f != null ) { f.SetValue( target, value ); return; }
		}
		throw new ArgumentException( target.GetType().Name + " has no field " + field );
	}

	public static object Get( object target, string field )
	{
		for( Type t = target.GetType(); t != null; t = t.BaseType )
		{
			FieldInfo f = t.GetField( field, FLAGS );
			if( f != null ) return f.GetValue( target );
		}
		throw new ArgumentException( target.GetType().Name + " has no field " + field );
	}

	public static void Fill( Component c, int depth )
	{
		FillObject( c, c, depth );
	}

	private static bool IsGameType( Type t )
	{
		return t.Assembly.GetName().Name == "Assembly-CSharp";
	}

	private static IEnumerable<FieldInfo> SerializedFields( Type type )
	{
		for( Type t = type; t != null && IsGameType( t ); t = t.BaseType )
		{
			foreach( FieldInfo f in t.GetFields( FLAGS ) )
			{
				if( f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized ) continue;
				if( !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) continue;
				yield return f;
			}
		}
	}

	private static void FillObject( object target, Component owner, int depth )
	{
		Type type = target.GetType();
		foreach( FieldInfo f in SerializedFields( type ) )
		{
			object value = f.GetValue( target );
			string key = type.Name + "." + f.Name;
			object made = Complete( f.FieldType, value, key, f.Name, owner, depth );
			if( !ReferenceEquals( made, value ) || f.FieldType.IsValueType ) f.SetValue( target, made );
		}
	}

	// The value a field should hold: what it holds if that is complete, else a made one.
	private static object Complete( Type t, object value, string key, string name, Component owner, int depth )
	{
		if( t.IsArray )
		{
			Array a = value as Array;
			int n;
			if( a == null || a.Length == 0 ) a = Array.CreateInstance( t.GetElementType(), Lengths.TryGetValue( key, out n ) ? n : DefaultLength );
			for( int i = 0; i < a.Length; ++i ) a.SetValue( Complete( t.GetElementType(), a.GetValue( i ), key, name + i, owner, depth ), i );
			return a;
		}
		if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) )
		{
			IList list = value as IList;
			int n;
			if( list == null ) list = (IList)Activator.CreateInstance( t );
			Type e = t.GetGenericArguments()[0];
			if( list.Count == 0 ) for( int i = 0, len = Lengths.TryGetValue( key, out n ) ? n : DefaultLength; i < len; ++i ) list.Add( e.IsValueType ? Activator.CreateInstance( e ) : null );
			for( int i = 0; i < list.Count; ++i ) list[i] = Complete( e, list[i], key, name + i, owner, depth );
			return list;
		}
		if( typeof( Object ).IsAssignableFrom( t ) )
		{
			if( value is Object o && o ) return value;
			Object made = depth < MaxDepth ? Make( t, name, owner, depth ) : null;
			if( made != null && Hidden.Contains( key ) ) ( made as GameObject ?? ( (Component)made ).gameObject ).SetActive( false );
			return made;
		}
		// A serializable class the inspector shows (the game's, or an engine one such as AnimationCurve)
		if( ( t.IsValueType && !t.IsPrimitive && !t.IsEnum && IsGameType( t ) ) || ( t.IsClass && t.IsSerializable && t != typeof( string ) && !t.FullName.StartsWith( "System." ) && ( IsGameType( t ) || t.Assembly == typeof( Object ).Assembly ) ) )
		{
			object v = value ?? ( t.GetConstructor( Type.EmptyTypes ) != null || t.IsValueType ? Activator.CreateInstance( t ) : null );
			if( v == null ) return null;
			FillObject( v, owner, depth );
			return v;
		}
		return value;
	}

	private static Object Make( Type t, string name, Component owner, int depth )
	{
		if( t == typeof( GameObject ) ) return Child( owner, name );
		if( typeof( Transform ).IsAssignableFrom( t ) )
		{
			GameObject g = Child( owner, name );
			if( t == typeof( RectTransform ) ) g.AddComponent<RectTransform>();
			return g.transform;
		}
		if( typeof( Component ).IsAssignableFrom( t ) )
		{
			Type concrete = Concrete( t );
			if( concrete == null ) return null;
			if( Reusable( t ) )
			{
				Component existing = FindInTree( owner.transform.root, t ) ?? (Component)Object.FindObjectOfType( t );
				if( existing != null ) return existing;
			}
			GameObject g = Child( owner, name );
			Component c = g.GetComponent( concrete ) ?? g.AddComponent( concrete );
			if( IsGameType( concrete ) ) Fill( c, depth + 1 );
			// Blank art: a sprite named after its field, ending in the digit that names swap.
			tk2dBaseSprite sprite = g.GetComponent<tk2dBaseSprite>();
			if( sprite != null && sprite.CurrentSprite.name == "" ) sprite.SetSprite( name + "_0" );
			return c;
		}
		if( t == typeof( Material ) ) return new Material { name = name };
		if( t == typeof( Mesh ) ) return new Mesh { name = name };
		if( t == typeof( Texture ) || t == typeof( Texture2D ) ) return new Texture2D( 1, 1 ) { name = name };
		if( t == typeof( RenderTexture ) ) return new RenderTexture { name = name };
		if( t == typeof( Sprite ) ) return new Sprite { name = name };
		if( t == typeof( AudioClip ) ) return new AudioClip { name = name };
		if( t == typeof( PhysicMaterial ) ) return new PhysicMaterial { name = name };
		return null;
	}

	private static Type Concrete( Type t )
	{
		if( !t.IsAbstract ) return t;
		if( t == typeof( Renderer ) ) return typeof( MeshRenderer );
		if( t == typeof( Collider ) ) return typeof( BoxCollider );
		return null;
	}

	// The scene's managers and scene scripts are one object each: a field of such a type points at
	// the one in the same prefab, or else the one in the running scene.
	private static bool Reusable( Type t )
	{
		if( !IsGameType( t ) || PartTypes.Contains( t.Name ) ) return false;
		for( Type b = t; b != null; b = b.BaseType )
		{
			if( b.IsGenericType && ( b.GetGenericTypeDefinition().Name.StartsWith( "SingletonCustom" ) || b.GetGenericTypeDefinition().Name.StartsWith( "SingletonPhoton" ) ) ) return true;
		}
		return t.Name.StartsWith( "Scene_" ) || t.Name.EndsWith( "Manager" );
	}

	public static Component FindInTree( Transform root, Type t )
	{
		foreach( Component c in root.GetComponentsInChildren<Component>( true ) )
		{
			if( t.IsInstanceOfType( c ) ) return c;
		}
		return null;
	}

	public static GameObject Child( Component owner, string name )
	{
		return Host.NewChild( owner.gameObject, name );
	}
}
