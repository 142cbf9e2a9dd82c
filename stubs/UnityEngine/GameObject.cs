// Stand-in for UnityEngine.GameObject: its components, tag, layer and active state, with Unity's
// lifecycle (Awake and OnEnable on activation, OnDisable on deactivation, coroutines stopped).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		// A registered resource (prefab) and everything under it: never in the scene.
		internal bool m_IsAsset;
		private Transform m_Transform;

		public GameObject( string name )
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add( m_Transform );
			Engine.Register( this );
		}

		// Unity swaps the Transform for a RectTransform when a UI component needs one.
		internal void UseRectTransform()
		{
			if( m_Transform is RectTransform ) return;
			RectTransform rt = new RectTransform();
			rt.m_GameObject = this;
			rt.CopyLocal( m_Transform );
			rt.m_Parent = m_Transform.m_Parent;
			if( rt.m_Parent != null ) rt.m_Parent.m_Children[rt.m_Parent.m_Children.IndexOf( m_Transform )] = rt;
			foreach( Transform c in m_Transform.m_Children ) { c.m_Parent = rt; rt.m_Children.Add( c ); }
			m_Transform.m_Children.Clear();
			m_Transform.m_Destroyed = true;
			m_Components[m_Components.IndexOf( m_Transform )] = rt;
			m_Transform = rt;
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as the tag here, while Unity throws when the tag is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here; Unity accepts only layers 0 to 31 and logs an error
		/// for any other value.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if( m_Destroyed || IsAsset ) return false;
				for( Transform t = m_Transform; t != null; t = t.m_Parent )
				{
					if( !t.m_GameObject.m_ActiveSelf ) return false;
				}
				return true;
			}
		}
		internal bool IsAsset
		{
			get
			{
				Transform t = m_Transform;
				while( t.m_Parent != null ) t = t.m_Parent;
				return t.m_GameObject.m_IsAsset;
			}
		}

		public void SetActive( bool value )
		{
			if( m_ActiveSelf == value ) return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			bool nowActive = activeInHierarchy;
			if( !wasActive && nowActive ) Engine.Activate( this );
			else if( wasActive && !nowActive ) Engine.Deactivate( this );
		}

		//------------------------------------------------------------------
		// Components
		//------------------------------------------------------------------
		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type )
		{
			if( type == typeof( Transform ) || type == typeof( RectTransform ) )
			{
				if( type == typeof( RectTransform ) ) UseRectTransform();
				return m_Transform;
			}
			Engine.AddRequired( this, type );
			Component c = Engine.CreateComponent( type );
			AttachComponent( c );
			Engine.AfterAdd( c );
			return c;
		}
		internal void AttachComponent( Component c )
		{
			c.m_GameObject = this;
			m_Components.Add( c );
		}

		public T GetComponent<T>() { return (T)(object)GetComponent( typeof( T ) ); }
		public Component GetComponent( Type type )
		{
			foreach( Component c in m_Components )
			{
				if( !c.m_Destroyed && type.IsInstanceOfType( c ) ) return c;
			}
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach( Component c in m_Components ) if( !c.m_Destroyed && c is T t ) list.Add( t );
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>( false ); }
		public T GetComponentInChildren<T>( bool includeInactive )
		{
			foreach( T t in GetComponentsInChildren<T>( includeInactive ) ) return t;
			return default( T );
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>( false ); }
		public T[] GetComponentsInChildren<T>( bool includeInactive )
		{
			List<T> list = new List<T>();
			Collect( this, includeInactive, list );
			return list.ToArray();
		}
		private static void Collect<T>( GameObject go, bool includeInactive, List<T> list )
		{
			if( !includeInactive && !go.m_ActiveSelf ) return;
			foreach( Component c in go.m_Components ) if( !c.m_Destroyed && c is T t ) list.Add( t );
			foreach( Transform child in go.m_Transform.m_Children ) Collect( child.m_GameObject, includeInactive, list );
		}
		public T GetComponentInParent<T>()
		{
			for( Transform t = m_Transform; t != null; t = t.m_Parent )
			{
				if( !t.m_GameObject.activeInHierarchy && !t.m_GameObject.IsAsset ) continue;
				T c = t.m_GameObject.GetComponent<T>();
				if( c != null && !( c is Object o && IsNull( o ) ) ) return c;
			}
			return default( T );
		}
	}
}
