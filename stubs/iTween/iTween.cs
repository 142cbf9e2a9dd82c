// Stand-in for iTween as the game's changed build has it: the static calls that start and stop
// tweens (Hash, MoveTo/MoveAdd/MoveFrom, ScaleTo, RotateTo/RotateAdd/RotateFrom, ColorTo,
// ValueTo, ShakePosition/ShakeRotation, Stop, Init), the Hash keys as PARAM_LIST, the ease and
// loop types (easeOutBackPowerful included) and the public easeOutExpo. Each tween is a component
// on its target (iTween.Tween, in Tween.cs) run by the engine's frame loop.
using System.Collections;
using System.Globalization;
using UnityEngine;

public static partial class iTween
{
	public enum EaseType
	{
		linear,
		easeOutQuad,
		easeInOutQuad,
		easeInOutSine,
		easeInQuart,
		easeOutQuart,
		easeOutCubic,
		easeInBack,
		easeOutBack,
		easeOutBackPowerful,
		easeOutBounce,
		easeOutElastic,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	// The Hash keys by name; each one is the plain string key it stands for, so both kinds mix in
	// one Hash.
	public static class PARAM_LIST
	{
		public const string X = "x";
		public const string Y = "y";
		public const string Z = "z";
		public const string TIME = "time";
		public const string DELAY = "delay";
		public const string EASE_TYPE = "easetype";
		public const string LOOP_TYPE = "looptype";
		public const string IS_LOCAL = "islocal";
		public const string COLOR = "color";
		public const string FROM = "from";
		public const string TO = "to";
		public const string PATH = "path";
		public const string CALL_END_METHOD = "oncomplete";
		public const string CALL_END_METHOD_TARGET = "oncompletetarget";
		public const string CALL_UPDATE_METHOD = "onupdate";
		public const string TARGET_UPDATE_METHOD = "onupdatetarget";
		public const string IGNORE_TIME_SCLAE = "ignoretimescale";
	}

	// Keys that the callers write only as strings.
	internal const string POSITION = "position";
	internal const string ROTATION = "rotation";
	internal const string SCALE = "scale";
	internal const string AMOUNT = "amount";
	internal const string ALPHA = "alpha";
	internal const string INCLUDE_CHILDREN = "includechildren";
	internal const string ON_START = "onstart";
	internal const string ON_START_TARGET = "onstarttarget";
	internal const string ON_START_PARAMS = "onstartparams";
	internal const string ON_UPDATE_PARAMS = "onupdateparams";
	internal const string ON_COMPLETE_PARAMS = "oncompleteparams";

	//------------------------------------------------------------------
	// Hash
	//------------------------------------------------------------------
	public static Hashtable Hash( params object[] args )
	{
		Hashtable table = new Hashtable();
		if( args == null ) return table;
		if( args.Length % 2 != 0 ) Debug.LogError( "iTween.Hash: an odd number of arguments; the last one has no value" );
		for( int i = 0; i + 1 < args.Length; i += 2 )
		{
			if( args[i] == null )
			{
				Debug.LogError( "iTween.Hash: a null key" );
				continue;
			}
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	//------------------------------------------------------------------
	// Tweens
	//------------------------------------------------------------------
	public static void MoveTo( GameObject target, Hashtable args )
	{
		Hashtable a = Clean( args );
		Launch( target, a, "move", a.ContainsKey( PARAM_LIST.PATH ) ? "path" : "to" );
	}
	public static void MoveAdd( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "move", "add" ); }
	public static void MoveFrom( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "move", "from" ); }
	public static void ScaleTo( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "scale", "to" ); }
	public static void RotateTo( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "rotate", "to" ); }
	public static void RotateAdd( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "rotate", "add" ); }
	public static void RotateFrom( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "rotate", "from" ); }
	public static void ValueTo( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "value", "to" ); }
	public static void ShakePosition( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "shake", "position" ); }
	public static void ShakeRotation( GameObject target, Hashtable args ) { Launch( target, Clean( args ), "shake", "rotation" ); }

	public static void ColorTo( GameObject target, Color color, float time )
	{
		ColorTo( target, Hash( PARAM_LIST.COLOR, color, PARAM_LIST.TIME, time ) );
	}
	// The object's colour and, unless "includechildren" is false, that of every child below it,
	// each child by a tween of its own (without the callbacks, which the object's tween makes).
	public static void ColorTo( GameObject target, Hashtable args )
	{
		Hashtable a = Clean( args );
		CheckTarget( target );
		if( Flag( a, INCLUDE_CHILDREN, true ) )
		{
			Hashtable childArgs = (Hashtable)a.Clone();
			foreach( string key in new string[] { ON_START, ON_START_TARGET, ON_START_PARAMS, PARAM_LIST.CALL_UPDATE_METHOD, PARAM_LIST.TARGET_UPDATE_METHOD, ON_UPDATE_PARAMS, PARAM_LIST.CALL_END_METHOD, PARAM_LIST.CALL_END_METHOD_TARGET, ON_COMPLETE_PARAMS } )
			{
				childArgs.Remove( key );
			}
			foreach( Transform child in target.transform ) ColorChildren( child.gameObject, childArgs );
		}
		Launch( target, a, "color", "to" );
	}
	private static void ColorChildren( GameObject go, Hashtable args )
	{
		if( Tween.ColorSlots( go ).Count > 0 ) Launch( go, args, "color", "to" );
		foreach( Transform child in go.transform ) ColorChildren( child.gameObject, args );
	}

	// Stops every tween on the object (not on its children), where its values are now.
	public static void Stop( GameObject target )
	{
		Stop( target, null );
	}
	// Stops the object's tweens of one type: "move", "scale", "rotate", "color", "value" or
	// "shake" (or type and method together, as "moveto").
	public static void Stop( GameObject target, string type )
	{
		CheckTarget( target );
		string t = type == null ? null : type.ToLowerInvariant();
		foreach( Tween tween in target.GetComponents<Tween>() )
		{
			if( tween.m_Stopped ) continue;
			if( t == null || tween.m_Type == t || tween.m_Type + tween.m_Method == t ) tween.Kill();
		}
	}

	// Prepares the object for tweens; nothing to see.
	public static void Init( GameObject target )
	{
		CheckTarget( target );
	}

	private static void Launch( GameObject target, Hashtable args, string type, string method )
	{
		CheckTarget( target );
		Tween tween = target.AddComponent<Tween>();
		tween.Setup( type, method, args );
	}

	// A tween needs its object, as AddComponent does.
	private static void CheckTarget( GameObject target )
	{
		if( ReferenceEquals( target, null ) ) throw new System.NullReferenceException( "iTween: the target GameObject is null" );
		if( target == null ) throw new System.NullReferenceException( "iTween: the target GameObject has been destroyed" );
	}

	// Keys are matched without case ("onComplete", "EaseType", "loopType").
	private static Hashtable Clean( Hashtable args )
	{
		Hashtable a = new Hashtable();
		if( args == null ) return a;
		foreach( DictionaryEntry e in args )
		{
			a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		return a;
	}

	//------------------------------------------------------------------
	// Values of the Hash
	//------------------------------------------------------------------
	internal static bool Has( Hashtable a, string key ) { return a.ContainsKey( key ) && a[key] != null; }

	internal static float Float( object v )
	{
		if( v is float f ) return f;
		return System.Convert.ToSingle( v, CultureInfo.InvariantCulture );
	}

	internal static float Float( Hashtable a, string key, float def ) { return Has( a, key ) ? Float( a[key] ) : def; }

	internal static bool Flag( Hashtable a, string key, bool def )
	{
		if( !Has( a, key ) ) return def;
		object v = a[key];
		if( v is bool b ) return b;
		bool parsed;
		return bool.TryParse( v.ToString(), out parsed ) ? parsed : def;
	}

	internal static EaseType? Ease( Hashtable a )
	{
		if( !Has( a, PARAM_LIST.EASE_TYPE ) ) return null;
		object v = a[PARAM_LIST.EASE_TYPE];
		if( v is EaseType e ) return e;
		EaseType parsed;
		if( System.Enum.TryParse( v.ToString(), true, out parsed ) ) return parsed;
		Debug.LogError( "iTween: unknown ease type " + v );
		return null;
	}

	internal static LoopType Loop( Hashtable a )
	{
		if( !Has( a, PARAM_LIST.LOOP_TYPE ) ) return LoopType.none;
		object v = a[PARAM_LIST.LOOP_TYPE];
		if( v is LoopType l ) return l;
		LoopType parsed;
		if( System.Enum.TryParse( v.ToString(), true, out parsed ) ) return parsed;
		Debug.LogError( "iTween: unknown loop type " + v );
		return LoopType.none;
	}

	//------------------------------------------------------------------
	// Eases: the share of the way at a share of the time (0..1); back and elastic overshoot.
	//------------------------------------------------------------------
	public static float easeOutExpo( float start, float end, float value )
	{
		return ( end - start ) * ( 1f - Mathf.Pow( 2f, -10f * value ) ) + start;
	}

	private const float BACK = 1.70158f;
	private const float BACK_POWERFUL = BACK * 2f;

	internal static float Ease( EaseType? type, float t )
	{
		// Without an ease type a tween eases out exponentially.
		if( type == null ) return t >= 1f ? 1f : easeOutExpo( 0f, 1f, t );
		switch( type.Value )
		{
		case EaseType.linear: return t;
		case EaseType.easeOutQuad: return 1f - ( 1f - t ) * ( 1f - t );
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * ( 1f - t ) * ( 1f - t );
		case EaseType.easeInOutSine: return 0.5f * ( 1f - Mathf.Cos( Mathf.PI * t ) );
		case EaseType.easeInQuart: return t * t * t * t;
		case EaseType.easeOutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
		case EaseType.easeOutCubic: { float u = 1f - t; return 1f - u * u * u; }
		case EaseType.easeInBack: return t * t * ( ( BACK + 1f ) * t - BACK );
		case EaseType.easeOutBack: return OutBack( t, BACK );
		case EaseType.easeOutBackPowerful: return OutBack( t, BACK_POWERFUL );
		case EaseType.easeOutBounce: return OutBounce( t );
		case EaseType.easeOutElastic: return OutElastic( t );
		}
		return t;
	}

	private static float OutBack( float t, float s )
	{
		float u = t - 1f;
		return u * u * ( ( s + 1f ) * u + s ) + 1f;
	}

	private static float OutBounce( float t )
	{
		const float K = 7.5625f;
		if( t < 1f / 2.75f ) return K * t * t;
		if( t < 2f / 2.75f ) { t -= 1.5f / 2.75f; return K * t * t + 0.75f; }
		if( t < 2.5f / 2.75f ) { t -= 2.25f / 2.75f; return K * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return K * t * t + 0.984375f;
	}

	private static float OutElastic( float t )
	{
		if( t <= 0f ) return 0f;
		if( t >= 1f ) return 1f;
		const float PERIOD = 0.3f;
		return Mathf.Pow( 2f, -10f * t ) * Mathf.Sin( ( t - PERIOD / 4f ) * ( 2f * Mathf.PI ) / PERIOD ) + 1f;
	}
}
