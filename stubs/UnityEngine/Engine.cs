// The engine stand-in's frame loop (internal): the scene's objects, Unity's message order
// (Awake/OnEnable on activation, Start before the first Update, FixedUpdate, Update, coroutines
// and Invoke, LateUpdate, end of frame, then Destroy), and the reset the host asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		private static List<GameObject> s_Objects = new List<GameObject>();
		private static List<Object> s_DestroyQueue = new List<Object>();
		private static List<KeyValuePair<Object, float>> s_DestroyLater = new List<KeyValuePair<Object, float>>();
		private static List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		// Frame work of the other stand-ins (Photon's dispatch); cleared by Reset.
		internal static List<Action> FrameHooks = new List<Action>();
		// Called by Reset so that the other stand-ins drop their state; kept across resets.
		internal static List<Action> ResetHooks = new List<Action>();

		private class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		//------------------------------------------------------------------
		// Registry
		//------------------------------------------------------------------
		internal static void Register( GameObject go ) { s_Objects.Add( go ); }

		// Active scene objects, parents before children, walked from the roots.
		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach( GameObject go in s_Objects.ToArray() )
			{
				if( go.m_Destroyed || go.m_IsAsset || go.transform.m_Parent != null || !go.m_ActiveSelf ) continue;
				Walk( go, list );
			}
			return list;
		}

		internal static List<Object> FindAll( Type type )
		{
			List<Object> list = new List<Object>();
			foreach( GameObject go in ActiveObjects() )
			{
				if( type.IsInstanceOfType( go ) ) { list.Add( go ); continue; }
				foreach( Component c in go.m_Components )
				{
					if( !c.m_Destroyed && type.IsInstanceOfType( c ) ) list.Add( c );
				}
			}
			return list;
		}

		//------------------------------------------------------------------
		// Components
		//------------------------------------------------------------------
		internal static Component CreateComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type, true );
			Serialization.FillDefaults( c );
			return c;
		}

		internal static void AddRequired( GameObject go, Type type )
		{
			foreach( RequireComponent rc in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
			{
				Type t = rc.m_Type0;
				if( t != null && go.GetComponent( t ) == null ) go.AddComponent( t );
			}
		}

		internal static void AfterAdd( Component c )
		{
			if( !c.m_GameObject.activeInHierarchy ) return;
			AwakeAndEnable( c );
		}

		private static void AwakeAndEnable( Component c )
		{
			if( c.m_Destroyed || !c.m_GameObject.activeInHierarchy ) return;
			if( !c.m_Awoken )
			{
				c.m_Awoken = true;
				Messages.Send( c, "Awake" );
			}
			if( c is Behaviour b && b.m_Enabled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy )
			{
				Messages.Send( c, "OnEnable" );
			}
		}

		// Objects of the subtree that follow go's active state (go and children active in themselves).
		private static List<GameObject> Subtree( GameObject go )
		{
			List<GameObject> list = new List<GameObject>();
			Walk( go, list );
			return list;
		}
		private static void Walk( GameObject go, List<GameObject> list )
		{
			list.Add( go );
			foreach( Transform child in go.transform.m_Children.ToArray() )
			{
				if( child.m_GameObject.m_ActiveSelf ) Walk( child.m_GameObject, list );
			}
		}

		internal static void Activate( GameObject go )
		{
			foreach( GameObject o in Subtree( go ) )
			{
				foreach( Component c in o.m_Components.ToArray() ) AwakeAndEnable( c );
			}
		}

		internal static void Deactivate( GameObject go )
		{
			foreach( GameObject o in Subtree( go ) )
			{
				foreach( Component c in o.m_Components.ToArray() )
				{
					if( c.m_Destroyed ) continue;
					if( c is MonoBehaviour mb ) StopAll( mb );
					if( c.m_Awoken && c is Behaviour b && b.m_Enabled ) Messages.Send( c, "OnDisable" );
				}
			}
		}

		private static void StopAll( MonoBehaviour mb )
		{
			StopCoroutines( mb, x => true );
			CancelInvokes( mb, null );
		}

		//------------------------------------------------------------------
		// Destroy
		//------------------------------------------------------------------
		internal static void QueueDestroy( Object obj )
		{
			if( obj.m_DestroyQueued ) return;
			obj.m_DestroyQueued = true;
			s_DestroyQueue.Add( obj );
		}

		internal static void DestroyLater( Object obj, float t )
		{
			s_DestroyLater.Add( new KeyValuePair<Object, float>( obj, Time.time + t ) );
		}

		internal static void DestroyNow( Object obj )
		{
			if( obj.m_Destroyed ) return;
			if( obj is GameObject go )
			{
				if( go.activeInHierarchy ) Deactivate( go );
				List<GameObject> all = new List<GameObject>();
				AllDescendants( go, all );
				foreach( GameObject o in all )
				{
					foreach( Component c in o.m_Components.ToArray() )
					{
						if( c is MonoBehaviour mb ) StopAll( mb );
						if( c.m_Awoken && !c.m_Destroyed ) Messages.Send( c, "OnDestroy" );
					}
				}
				Transform parent = go.transform.m_Parent;
				if( parent != null ) parent.m_Children.Remove( go.transform );
				go.transform.m_Parent = null;
				foreach( GameObject o in all )
				{
					foreach( Component c in o.m_Components ) c.m_Destroyed = true;
					o.m_Destroyed = true;
				}
			}
			else if( obj is Component c )
			{
				if( c is Transform ) { Debug.LogError( "Can't destroy Transform component" ); return; }
				if( c is MonoBehaviour mb ) StopAll( mb );
				if( c.m_Awoken && c is Behaviour b && b.m_Enabled && c.m_GameObject.activeInHierarchy ) Messages.Send( c, "OnDisable" );
				if( c.m_Awoken ) Messages.Send( c, "OnDestroy" );
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove( c );
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		private static void AllDescendants( GameObject go, List<GameObject> list )
		{
			list.Add( go );
			foreach( Transform child in go.transform.m_Children.ToArray() ) AllDescendants( child.m_GameObject, list );
		}

		private static void ProcessDestroys()
		{
			for( int i = s_DestroyLater.Count - 1; i >= 0; --i )
			{
				if( s_DestroyLater[i].Value <= Time.time )
				{
					QueueDestroy( s_DestroyLater[i].Key );
					s_DestroyLater.RemoveAt( i );
				}
			}
			while( s_DestroyQueue.Count > 0 )
			{
				Object[] list = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach( Object o in list ) DestroyNow( o );
			}
			s_Objects.RemoveAll( g => g.m_Destroyed );
		}

		//------------------------------------------------------------------
		// Coroutines
		//------------------------------------------------------------------
		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine, string methodName )
		{
			if( routine == null ) return null;
			if( owner.m_Destroyed || !owner.gameObject.activeInHierarchy )
			{
				Debug.LogWarning( "Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!" );
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			s_Coroutines.Add( co );
			Advance( co );
			return co;
		}

		internal static void StopCoroutines( MonoBehaviour owner, Predicate<Coroutine> match )
		{
			foreach( Coroutine co in s_Coroutines.ToArray() )
			{
				if( co.owner == (object)owner && !co.done && match( co ) ) co.done = true;
			}
			s_Coroutines.RemoveAll( co => co.done );
		}

		// Runs the routine to its next yield and records what it waits for.
		private static void Advance( Coroutine co )
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch( Exception e )
			{
				Debug.LogException( e );
				more = false;
			}
			if( !more || co.done )
			{
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.wait = y;
			co.resumeFrame = Time.frameCount + 1;
			if( y is WaitForSeconds ws ) co.resumeTime = Time.time + ws.m_Seconds;
			else if( y is IEnumerator nested && !( y is CustomYieldInstruction ) ) co.wait = StartCoroutine( co.owner, nested, null );
		}

		private static bool Ready( Coroutine co, bool endOfFrame )
		{
			object y = co.wait;
			if( y is WaitForEndOfFrame ) return endOfFrame;
			if( endOfFrame ) return false;
			if( Time.frameCount < co.resumeFrame ) return false;
			if( y == null ) return true;
			if( y is WaitForSeconds ) return Time.time >= co.resumeTime;
			if( y is CustomYieldInstruction cy ) return !cy.keepWaiting;
			if( y is Coroutine nested ) return nested.done;
			if( y is AsyncOperation op ) return op.isDone;
			return true;
		}

		private static void RunCoroutines( bool endOfFrame )
		{
			foreach( Coroutine co in s_Coroutines.ToArray() )
			{
				if( co.done ) continue;
				bool ready;
				try { ready = Ready( co, endOfFrame ); }
				catch( Exception e ) { Debug.LogException( e ); co.done = true; continue; }
				if( ready ) Advance( co );
			}
			s_Coroutines.RemoveAll( co => co.done );
		}

		//------------------------------------------------------------------
		// Invoke
		//------------------------------------------------------------------
		internal static void AddInvoke( MonoBehaviour owner, string method, float time )
		{
			s_Invokes.Add( new InvokeEntry { owner = owner, method = method, due = Time.time + time } );
		}
		internal static void CancelInvokes( MonoBehaviour owner, string method )
		{
			s_Invokes.RemoveAll( e => e.owner == (object)owner && ( method == null || e.method == method ) );
		}
		private static void RunInvokes()
		{
			foreach( InvokeEntry e in s_Invokes.ToArray() )
			{
				if( e.due > Time.time || !s_Invokes.Contains( e ) ) continue;
				s_Invokes.Remove( e );
				if( !e.owner.m_Destroyed ) Messages.Send( e.owner, e.method );
			}
		}

		//------------------------------------------------------------------
		// Frame
		//------------------------------------------------------------------
		private static List<MonoBehaviour> ActiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach( GameObject go in ActiveObjects() )
			{
				foreach( Component c in go.m_Components )
				{
					if( c is MonoBehaviour mb && mb.m_Enabled && mb.m_Awoken && !mb.m_Destroyed ) list.Add( mb );
				}
			}
			return list;
		}

		private static bool Live( MonoBehaviour mb )
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}

		// The scripts of this frame, gathered as it begins (objects made during it start next frame).
		private static List<MonoBehaviour> s_FrameScripts = new List<MonoBehaviour>();

		private static void RunStarts()
		{
			foreach( MonoBehaviour mb in s_FrameScripts )
			{
				if( mb.m_Started || !Live( mb ) ) continue;
				mb.m_Started = true;
				Messages.Send( mb, "Start" );
			}
		}

		private static void Broadcast( string message )
		{
			foreach( MonoBehaviour mb in s_FrameScripts )
			{
				if( !Live( mb ) ) continue;
				if( !mb.m_Started )
				{
					mb.m_Started = true;
					Messages.Send( mb, "Start" );
					if( !Live( mb ) ) continue;
				}
				Messages.Send( mb, message );
			}
		}

		internal static void Step( float dt )
		{
			try
			{
				Time.Advance( dt );
				s_FrameScripts = ActiveScripts();
				RunStarts();
				// FixedUpdate runs exactly once per Step here, on the same variable time step as
				// Update; Unity runs it zero or more times per frame on a fixed time step.
				Broadcast( "FixedUpdate" );
				Broadcast( "Update" );
				RunInvokes();
				RunCoroutines( false );
				foreach( Action hook in FrameHooks.ToArray() )
				{
					try { hook(); }
					catch( Exception e ) { Debug.LogException( e ); }
				}
				Broadcast( "LateUpdate" );
				RunCoroutines( true );
				ProcessDestroys();
			}
			finally
			{
				Input.EndFrame();
			}
		}

		internal static void Reset()
		{
			foreach( GameObject go in s_Objects )
			{
				go.m_Destroyed = true;
				foreach( Component c in go.m_Components ) c.m_Destroyed = true;
			}
			s_Objects = new List<GameObject>();
			s_DestroyQueue.Clear();
			s_DestroyLater.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			FrameHooks.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Resources.Clear();
			Debug.Errors.Clear();
			foreach( Action hook in ResetHooks.ToArray() ) hook();
		}
	}
}
