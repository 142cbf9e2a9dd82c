// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the component's object,
// enabled with OnEnable/OnDisable, coroutines and Invoke on the engine's frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }
		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set { if( m_GameObject != null ) m_GameObject.name = value; else base.name = value; }
		}
		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		/// <summary>
		/// Only the overload taking includeInactive exists here; Unity also has
		/// GetComponentInChildren&lt;T&gt;() without it.
		/// </summary>
		public T GetComponentInChildren<T>( bool includeInactive ) { return m_GameObject.GetComponentInChildren<T>( includeInactive ); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive ) { return m_GameObject.GetComponentsInChildren<T>( includeInactive ); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if( m_Enabled == value ) return;
				m_Enabled = value;
				if( m_GameObject == null || !m_GameObject.activeInHierarchy || !m_Awoken ) return;
				Messages.Send( this, value ? "OnEnable" : "OnDisable" );
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		//------------------------------------------------------------------
		// Coroutines
		//------------------------------------------------------------------
		public Coroutine StartCoroutine( IEnumerator routine )
		{
			return Engine.StartCoroutine( this, routine, null );
		}
		public Coroutine StartCoroutine( string methodName ) { return StartCoroutine( methodName, null ); }
		public Coroutine StartCoroutine( string methodName, object value )
		{
			object[] args = value == null ? new object[0] : new object[] { value };
			System.Reflection.MethodInfo m = Messages.Find( GetType(), methodName, args.Length );
			if( m == null )
			{
				Debug.LogError( "Coroutine '" + methodName + "' couldn't be started!" );
				return null;
			}
			return Engine.StartCoroutine( this, (IEnumerator)m.Invoke( this, args ), methodName );
		}
		public void StopCoroutine( IEnumerator routine ) { Engine.StopCoroutines( this, c => c.routine == routine ); }
		public void StopCoroutine( Coroutine routine ) { if( routine != null ) Engine.StopCoroutines( this, c => c == routine ); }
		public void StopCoroutine( string methodName ) { Engine.StopCoroutines( this, c => c.methodName == methodName ); }
		public void StopAllCoroutines() { Engine.StopCoroutines( this, c => true ); }

		//------------------------------------------------------------------
		// Invoke
		//------------------------------------------------------------------
		public void Invoke( string methodName, float time ) { Engine.AddInvoke( this, methodName, time ); }
		public void CancelInvoke() { Engine.CancelInvokes( this, null ); }
		public void CancelInvoke( string methodName ) { Engine.CancelInvokes( this, methodName ); }
	}
}
