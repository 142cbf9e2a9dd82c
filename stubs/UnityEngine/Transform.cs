// Stand-in for UnityEngine.Transform and RectTransform: a real parent/child tree with local and
// world position, rotation and scale kept consistent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Vector3 m_LocalPosition;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		internal void CopyLocal( Transform from )
		{
			m_LocalPosition = from.m_LocalPosition;
			m_LocalRotation = from.m_LocalRotation;
			m_LocalScale = from.m_LocalScale;
		}

		//------------------------------------------------------------------
		// Hierarchy
		//------------------------------------------------------------------
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent( value, true ); }
		}
		public void SetParent( Transform p ) { SetParent( p, true ); }
		public void SetParent( Transform p, bool worldPositionStays )
		{
			if( IsNull( p ) ) p = null;
			if( p == m_Parent ) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = m_GameObject.activeInHierarchy;
			if( m_Parent != null ) m_Parent.m_Children.Remove( this );
			m_Parent = p;
			if( p != null ) p.m_Children.Add( this );
			if( worldPositionStays )
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				m_LocalScale = new Vector3( Div( scale.x, ps.x ), Div( scale.y, ps.y ), Div( scale.z, ps.z ) );
			}
			bool nowActive = m_GameObject.activeInHierarchy;
			if( !wasActive && nowActive ) Engine.Activate( m_GameObject );
			else if( wasActive && !nowActive ) Engine.Deactivate( m_GameObject );
		}
		public Transform root
		{
			get
			{
				Transform t = this;
				while( t.m_Parent != null ) t = t.m_Parent;
				return t;
			}
		}
		public Transform Find( string n )
		{
			Transform t = this;
			foreach( string part in n.Split( '/' ) )
			{
				Transform found = null;
				foreach( Transform c in t.m_Children )
				{
					if( !c.m_Destroyed && c.m_GameObject.name == part ) { found = c; break; }
				}
				if( found == null ) return null;
				t = found;
			}
			return t;
		}
		/// <summary>
		/// The loop walks a copy of the child list taken when it starts, so children added, removed
		/// or moved during it don't change it; Unity's enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return new List<Transform>( m_Children ).GetEnumerator(); }

		//------------------------------------------------------------------
		// Local values
		//------------------------------------------------------------------
		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = Quaternion.Normalize( value ); } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler( value ); }
		}

		//------------------------------------------------------------------
		// World values
		//------------------------------------------------------------------
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint( m_LocalPosition ); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint( value ); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse( m_Parent.rotation ) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler( value ); }
		}
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale( m_Parent.lossyScale, m_LocalScale ); }
		}
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation( value ); }
		}

		internal Vector3 TransformPoint( Vector3 p )
		{
			// The point is scaled by the whole lossy scale, then rotated and offset; this matches
			// Unity's matrix chain only while no rotated ancestor has non-uniform scale.
			return position + rotation * Vector3.Scale( lossyScale, p );
		}
		public Vector3 InverseTransformPoint( Vector3 p )
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse( rotation ) * ( p - position );
			return new Vector3( Div( v.x, s.x ), Div( v.y, s.y ), Div( v.z, s.z ) );
		}
		private static float Div( float a, float b ) { return b == 0f ? 0f : a / b; }

		//------------------------------------------------------------------
		// Moves
		//------------------------------------------------------------------
		public void Rotate( Vector3 eulers ) { Rotate( eulers, Space.Self ); }
		public void Rotate( Vector3 eulers, Space relativeTo )
		{
			Quaternion q = Quaternion.Euler( eulers );
			if( relativeTo == Space.Self ) localRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate( float x, float y, float z ) { Rotate( new Vector3( x, y, z ), Space.Self ); }
		public void Translate( Vector3 t ) { Translate( t, Space.Self ); }
		public void Translate( Vector3 t, Space relativeTo )
		{
			position = position + ( relativeTo == Space.Self ? rotation * t : t );
		}
		public void Translate( float x, float y, float z ) { Translate( new Vector3( x, y, z ), Space.Self ); }
	}

	public class RectTransform : Transform
	{
		internal RectTransform() { }
		public Vector2 sizeDelta { get; set; } = new Vector2( 100, 100 );
		/// <summary>
		/// The rect is always centred, as with a pivot of (0.5, 0.5) and no anchor stretch; in
		/// Unity it starts at minus pivot times size.
		/// </summary>
		public Rect rect { get { return new Rect( -sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y ); } }
	}
}
