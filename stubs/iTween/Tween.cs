// Stand-in for iTween's tween component: added to its target by the static calls, it waits its
// delay, then takes its value from where it is to the end over its time with its ease (scaled
// time unless "ignoretimescale"), sets the exact end, calls "oncomplete" and removes itself.
// "loop" and "pingPong" tweens run until stopped. Callbacks are a method name, called on every
// component of their target object (default: the tween's object), or a delegate.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class iTween
{
	internal sealed class Tween : MonoBehaviour
	{
		internal string m_Type;
		internal string m_Method;
		internal bool m_Stopped;
		private Hashtable m_Args;
		private float m_Time;
		private float m_Delay;
		private EaseType? m_Ease;
		private LoopType m_Loop;
		private bool m_IgnoreTimeScale;
		private bool m_IsLocal;
		private bool m_Running;
		private float m_Waited;
		private float m_Run;

		// Set when the tween begins: the value at an eased share of the way, and the exact end.
		private System.Action<float> m_Apply;
		private System.Action m_Finish;
		// A *From tween's end (where the object was when it was called) and start.
		private Vector3 m_FromEnd;
		private Vector3 m_FromStart;
		// ValueTo's current value, handed to "onupdate".
		private object m_Value;

		// Shake offsets; reseeded on the host's reset.
		private static System.Random s_Rng = new System.Random( 1 );

		static Tween()
		{
			Engine.ResetHooks.Add( () => s_Rng = new System.Random( 1 ) );
		}

		//------------------------------------------------------------------
		// Setup
		//------------------------------------------------------------------
		internal void Setup( string type, string method, Hashtable args )
		{
			m_Type = type;
			m_Method = method;
			m_Args = args;
			m_Time = Mathf.Max( 0f, Float( args, PARAM_LIST.TIME, 1f ) );
			m_Delay = Float( args, PARAM_LIST.DELAY, 0f );
			m_Ease = iTween.Ease( args );
			m_Loop = Loop( args );
			m_IgnoreTimeScale = Flag( args, PARAM_LIST.IGNORE_TIME_SCLAE, false );
			m_IsLocal = Flag( args, PARAM_LIST.IS_LOCAL, false );

			// A *From tween puts the object at its start at once and goes back to where it was.
			if( method == "from" )
			{
				if( type == "move" )
				{
					m_FromEnd = Position();
					m_FromStart = TargetVector( m_FromEnd, POSITION, PositionOf );
					SetPosition( m_FromStart );
				}
				else if( type == "rotate" )
				{
					m_FromEnd = Euler();
					m_FromStart = TargetVector( m_FromEnd, ROTATION, EulerOf );
					SetEuler( m_FromStart );
				}
			}
		}

		// A copy made by Instantiate starts over on its own object (its start and end were the
		// original's).
		private void Awake()
		{
			if( m_Args == null ) return;
			if( m_Stopped )
			{
				Destroy( this );
				return;
			}
			m_Running = false;
			m_Waited = 0f;
			m_Run = 0f;
			m_Apply = null;
			m_Finish = null;
		}

		internal void Kill()
		{
			m_Stopped = true;
			Destroy( this );
		}

		//------------------------------------------------------------------
		// Frame
		//------------------------------------------------------------------
		private void Update()
		{
			if( m_Stopped ) return;
			float dt = m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			if( !m_Running )
			{
				m_Waited += dt;
				if( m_Waited < m_Delay ) return;
				dt = m_Waited - m_Delay;
				Begin();
				if( m_Stopped ) return;
			}
			m_Run += dt;
			float t;
			switch( m_Loop )
			{
			case LoopType.loop:
				t = m_Time > 0f ? ( m_Run % m_Time ) / m_Time : 1f;
				break;
			case LoopType.pingPong:
				if( m_Time > 0f )
				{
					float p = m_Run % ( 2f * m_Time );
					t = p <= m_Time ? p / m_Time : 2f - p / m_Time;
				}
				else t = 1f;
				break;
			default:
				if( m_Run >= m_Time - 1e-5f )
				{
					Complete();
					return;
				}
				t = m_Run / m_Time;
				break;
			}
			m_Apply( m_Type == "shake" ? t : iTween.Ease( m_Ease, t ) );
			CallUpdate();
		}

		// The delay is over: the tween replaces a running one of its kind on the object, takes its
		// start and end, and calls "onstart".
		private void Begin()
		{
			m_Running = true;
			foreach( Tween other in GetComponents<Tween>() )
			{
				if( ReferenceEquals( other, this ) || !other.m_Running || other.m_Stopped ) continue;
				if( other.m_Type == m_Type && ( m_Type != "shake" || other.m_Method == m_Method ) ) other.Kill();
			}
			switch( m_Type )
			{
			case "move": BeginMove(); break;
			case "scale": BeginScale(); break;
			case "rotate": BeginRotate(); break;
			case "color": BeginColor(); break;
			case "value": BeginValue(); break;
			case "shake": BeginShake(); break;
			}
			Call( ON_START, ON_START_TARGET, ON_START_PARAMS );
		}

		private void Complete()
		{
			m_Finish();
			CallUpdate();
			Kill();
			Call( PARAM_LIST.CALL_END_METHOD, PARAM_LIST.CALL_END_METHOD_TARGET, ON_COMPLETE_PARAMS );
		}

		//------------------------------------------------------------------
		// Move, scale, rotate
		//------------------------------------------------------------------
		private void BeginMove()
		{
			Vector3 start = Position();
			if( m_Method == "path" )
			{
				BeginPath( start );
				return;
			}
			Vector3 end;
			if( m_Method == "from" )
			{
				start = m_FromStart;
				end = m_FromEnd;
			}
			else if( m_Method == "add" ) end = start + Amount();
			else end = TargetVector( start, POSITION, PositionOf );
			m_Apply = e => SetPosition( Lerp( start, end, e ) );
			m_Finish = () => SetPosition( end );
		}

		// Along the path's nodes (a Catmull-Rom curve through each of them), from where the object
		// is if that is not the first node.
		private void BeginPath( Vector3 start )
		{
			List<Vector3> points = new List<Vector3>();
			object path = m_Args[PARAM_LIST.PATH];
			if( path is IEnumerable list )
			{
				foreach( object node in list )
				{
					if( node is Vector3 v ) points.Add( v );
					else if( node is Transform tr ) points.Add( PositionOf( tr ) );
				}
			}
			if( points.Count == 0 )
			{
				m_Apply = e => { };
				m_Finish = () => { };
				return;
			}
			if( ( points[0] - start ).sqrMagnitude > 1e-8f ) points.Insert( 0, start );
			Vector3[] p = points.ToArray();
			m_Apply = e => SetPosition( PathPoint( p, e ) );
			m_Finish = () => SetPosition( p[p.Length - 1] );
		}

		private static Vector3 PathPoint( Vector3[] p, float t )
		{
			if( p.Length == 1 ) return p[0];
			int segments = p.Length - 1;
			float u = Mathf.Clamp01( t ) * segments;
			int i = Mathf.Min( (int)u, segments - 1 );
			float f = u - i;
			Vector3 p0 = p[Mathf.Max( i - 1, 0 )], p1 = p[i], p2 = p[i + 1], p3 = p[Mathf.Min( i + 2, p.Length - 1 )];
			return 0.5f * ( 2f * p1 + ( p2 - p0 ) * f + ( 2f * p0 - 5f * p1 + 4f * p2 - p3 ) * ( f * f ) + ( 3f * p1 - p0 - 3f * p2 + p3 ) * ( f * f * f ) );
		}

		private void BeginScale()
		{
			Vector3 start = transform.localScale;
			Vector3 end = TargetVector( start, SCALE, tr => tr.localScale );
			m_Apply = e => transform.localScale = Lerp( start, end, e );
			m_Finish = () => transform.localScale = end;
		}

		private void BeginRotate()
		{
			if( m_Method == "add" )
			{
				// About the object's own axes.
				Quaternion from = transform.localRotation;
				Vector3 amount = Amount();
				m_Apply = e => transform.localRotation = from * Quaternion.Euler( amount * e );
				m_Finish = () => transform.localRotation = from * Quaternion.Euler( amount );
				return;
			}
			Vector3 start, end;
			if( m_Method == "from" )
			{
				start = m_FromStart;
				end = m_FromEnd;
			}
			else
			{
				start = Euler();
				end = TargetVector( start, ROTATION, EulerOf );
			}
			// Each angle goes the short way round, unless the end is beyond a full turn (1800 is
			// five turns).
			Vector3 delta = end - start;
			for( int i = 0; i < 3; ++i )
			{
				if( Mathf.Abs( end[i] ) <= 360f ) delta[i] = Mathf.DeltaAngle( start[i], end[i] );
			}
			m_Apply = e => SetEuler( start + delta * e );
			m_Finish = () => SetEuler( end );
		}

		private void BeginShake()
		{
			Vector3 amount = Amount();
			if( m_Method == "rotation" )
			{
				Vector3 startEuler = Euler();
				m_Apply = t => SetEuler( startEuler + ShakeOffset( amount, t ) );
				m_Finish = () => SetEuler( startEuler );
			}
			else
			{
				Vector3 startPos = Position();
				m_Apply = t => SetPosition( startPos + ShakeOffset( amount, t ) );
				m_Finish = () => SetPosition( startPos );
			}
		}

		// A random offset within the amount, dying down over the time.
		private static Vector3 ShakeOffset( Vector3 amount, float t )
		{
			float k = 1f - t;
			return new Vector3( Shake( amount.x ) * k, Shake( amount.y ) * k, Shake( amount.z ) * k );
		}
		private static float Shake( float amount ) { return ( (float)s_Rng.NextDouble() * 2f - 1f ) * amount; }

		//------------------------------------------------------------------
		// Colour
		//------------------------------------------------------------------
		internal class ColorSlot
		{
			public System.Func<Color> get;
			public System.Action<Color> set;
		}

		// What carries the object's colour: each component with a public settable Color named
		// "color" (sprites, text meshes, UI graphics, tk2d sprites); if none, its renderers'
		// materials.
		internal static List<ColorSlot> ColorSlots( GameObject go )
		{
			List<ColorSlot> slots = new List<ColorSlot>();
			foreach( Component c in go.GetComponents<Component>() )
			{
				if( c is Tween || c is Transform ) continue;
				Component target = c;
				FieldInfo field = ColorField( c.GetType() );
				if( field != null )
				{
					slots.Add( new ColorSlot { get = () => (Color)field.GetValue( target ), set = v => field.SetValue( target, v ) } );
					continue;
				}
				PropertyInfo prop = ColorProperty( c.GetType() );
				if( prop != null )
				{
					slots.Add( new ColorSlot { get = () => (Color)prop.GetValue( target ), set = v => prop.SetValue( target, v ) } );
				}
			}
			if( slots.Count == 0 )
			{
				foreach( Renderer r in go.GetComponents<Renderer>() )
				{
					Material m = r.material;
					slots.Add( new ColorSlot { get = () => m.color, set = v => m.color = v } );
				}
			}
			return slots;
		}

		private static FieldInfo ColorField( System.Type type )
		{
			foreach( FieldInfo f in type.GetFields( BindingFlags.Public | BindingFlags.Instance ) )
			{
				if( f.Name == "color" && f.FieldType == typeof( Color ) && !f.IsInitOnly ) return f;
			}
			return null;
		}

		private static PropertyInfo ColorProperty( System.Type type )
		{
			for( System.Type t = type; t != null; t = t.BaseType )
			{
				foreach( PropertyInfo p in t.GetProperties( BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly ) )
				{
					if( p.Name == "color" && p.PropertyType == typeof( Color ) && p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetSetMethod() != null ) return p;
				}
			}
			return null;
		}

		private void BeginColor()
		{
			List<ColorSlot> slots = ColorSlots( gameObject );
			int n = slots.Count;
			Color[] start = new Color[n];
			Color[] end = new Color[n];
			for( int i = 0; i < n; ++i )
			{
				start[i] = slots[i].get();
				end[i] = Has( m_Args, PARAM_LIST.COLOR ) ? (Color)m_Args[PARAM_LIST.COLOR] : start[i];
				if( Has( m_Args, ALPHA ) ) end[i].a = Float( m_Args[ALPHA] );
			}
			m_Apply = e =>
			{
				for( int i = 0; i < n; ++i ) slots[i].set( Lerp( start[i], end[i], e ) );
			};
			m_Finish = () =>
			{
				for( int i = 0; i < n; ++i ) slots[i].set( end[i] );
			};
		}

		//------------------------------------------------------------------
		// Value
		//------------------------------------------------------------------
		private void BeginValue()
		{
			object from = m_Args[PARAM_LIST.FROM];
			object to = m_Args[PARAM_LIST.TO];
			System.Func<float, object> value;
			object last;
			if( from is Vector3 || to is Vector3 )
			{
				Vector3 a = (Vector3)from, b = (Vector3)to;
				value = e => Lerp( a, b, e );
				last = b;
			}
			else if( from is Vector2 || to is Vector2 )
			{
				Vector2 a = (Vector2)from, b = (Vector2)to;
				value = e => (Vector2)Lerp( a, b, e );
				last = b;
			}
			else if( from is Color || to is Color )
			{
				Color a = (Color)from, b = (Color)to;
				value = e => Lerp( a, b, e );
				last = b;
			}
			else
			{
				float a = Float( from ), b = Float( to );
				value = e => a + ( b - a ) * e;
				last = b;
			}
			m_Value = from;
			m_Apply = e => m_Value = value( e );
			m_Finish = () => m_Value = last;
		}

		//------------------------------------------------------------------
		// Callbacks
		//------------------------------------------------------------------
		private void CallUpdate()
		{
			if( m_Type == "value" )
			{
				CallWith( PARAM_LIST.CALL_UPDATE_METHOD, PARAM_LIST.TARGET_UPDATE_METHOD, m_Value, true );
			}
			else
			{
				Call( PARAM_LIST.CALL_UPDATE_METHOD, PARAM_LIST.TARGET_UPDATE_METHOD, ON_UPDATE_PARAMS );
			}
		}

		private void Call( string key, string targetKey, string paramsKey )
		{
			CallWith( key, targetKey, m_Args[paramsKey], m_Args.ContainsKey( paramsKey ) );
		}

		private void CallWith( string key, string targetKey, object arg, bool hasArg )
		{
			object callback = m_Args[key];
			if( callback == null ) return;
			if( callback is System.Delegate d )
			{
				Invoke( d, arg, hasArg );
				return;
			}
			string method = callback.ToString();
			if( method.Length == 0 ) return;
			GameObject target = gameObject;
			object t = m_Args[targetKey];
			if( t is GameObject go ) target = go;
			else if( t is Component c ) target = c.gameObject;
			if( target == null ) return;
			Messages.SendToAll( target, method, hasArg ? new object[] { arg } : new object[0] );
		}

		private static void Invoke( System.Delegate d, object arg, bool hasArg )
		{
			ParameterInfo[] ps = d.GetType().GetMethod( "Invoke" ).GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new object[] { hasArg ? arg : null };
			try
			{
				d.DynamicInvoke( args );
			}
			catch( TargetInvocationException e )
			{
				Debug.LogException( e.InnerException );
			}
			catch( System.ArgumentException e )
			{
				Debug.LogException( e );
			}
		}

		//------------------------------------------------------------------
		// Values
		//------------------------------------------------------------------
		private Vector3 Position() { return m_IsLocal ? transform.localPosition : transform.position; }
		private void SetPosition( Vector3 v )
		{
			if( m_IsLocal ) transform.localPosition = v;
			else transform.position = v;
		}
		private Vector3 PositionOf( Transform tr ) { return m_IsLocal ? tr.localPosition : tr.position; }

		private Vector3 Euler() { return m_IsLocal ? transform.localEulerAngles : transform.eulerAngles; }
		private void SetEuler( Vector3 v )
		{
			if( m_IsLocal ) transform.localEulerAngles = v;
			else transform.eulerAngles = v;
		}
		private Vector3 EulerOf( Transform tr ) { return m_IsLocal ? tr.localEulerAngles : tr.eulerAngles; }

		// The end: the key's vector (or Transform) if given, else the current value, with the
		// x, y and z keys over it.
		private Vector3 TargetVector( Vector3 current, string key, System.Func<Transform, Vector3> ofTransform )
		{
			Vector3 v = current;
			if( Has( m_Args, key ) )
			{
				object o = m_Args[key];
				if( o is Transform tr ) v = ofTransform( tr );
				else if( o is Vector3 v3 ) v = v3;
				else if( o is Vector2 v2 ) v = new Vector3( v2.x, v2.y, current.z );
			}
			if( Has( m_Args, PARAM_LIST.X ) ) v.x = Float( m_Args[PARAM_LIST.X] );
			if( Has( m_Args, PARAM_LIST.Y ) ) v.y = Float( m_Args[PARAM_LIST.Y] );
			if( Has( m_Args, PARAM_LIST.Z ) ) v.z = Float( m_Args[PARAM_LIST.Z] );
			return v;
		}

		// How far an *Add or Shake goes: "amount", else x, y and z.
		private Vector3 Amount()
		{
			if( Has( m_Args, AMOUNT ) ) return (Vector3)m_Args[AMOUNT];
			return new Vector3( Float( m_Args, PARAM_LIST.X, 0f ), Float( m_Args, PARAM_LIST.Y, 0f ), Float( m_Args, PARAM_LIST.Z, 0f ) );
		}

		// Unclamped, so that back and elastic eases overshoot.
		private static Vector3 Lerp( Vector3 a, Vector3 b, float e ) { return a + ( b - a ) * e; }
		private static Color Lerp( Color a, Color b, float e ) { return a + ( b - a ) * e; }
	}
}
