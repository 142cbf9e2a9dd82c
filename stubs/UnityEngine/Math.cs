// Stand-in for Unity's math value types (UnityEngine.Vector2/3, Quaternion, Matrix4x4, Color,
// Rect, Bounds, Mathf, Random): plain value arithmetic as Unity defines it, nothing rendered.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1})", x, y ); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 down { get { return new Vector3( 0, -1, 0 ); } }
		public static Vector3 left { get { return new Vector3( -1, 0, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
		public static Vector3 back { get { return new Vector3( 0, 0, -1 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? new Vector3( x / m, y / m, z / m ) : zero;
			}
		}
		/// <summary>
		/// An index other than 0 or 1 reads or writes z here, whereas Unity's Vector3 indexer
		/// throws IndexOutOfRangeException for anything outside 0 to 2.
		/// </summary>
		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if( i == 0 ) x = value; else if( i == 1 ) y = value; else z = value; }
		}
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01( t ); return a + ( b - a ) * t; }
		/// <summary>
		/// This is plain Lerp, a straight line between the points; Unity's Slerp turns the
		/// direction along an arc and interpolates the length linearly, so results differ whenever
		/// a and b point different ways.
		/// </summary>
		public static Vector3 Slerp( Vector3 a, Vector3 b, float t ) { return Lerp( a, b, t ); }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static float Angle( Vector3 from, Vector3 to )
		{
			float d = (float)Math.Sqrt( from.sqrMagnitude * to.sqrMagnitude );
			if( d < 1e-15f ) return 0f;
			return (float)Math.Acos( Mathf.Clamp( Dot( from, to ) / d, -1f, 1f ) ) * Mathf.Rad2Deg;
		}
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).sqrMagnitude < 9.99999944e-11f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return x.GetHashCode() ^ ( y.GetHashCode() << 2 ) ^ ( z.GetHashCode() >> 2 ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		// Unity's Euler order: rotate about Z, then X, then Y (q = qy * qx * qz).
		public static Quaternion Euler( float x, float y, float z )
		{
			float d = Mathf.Deg2Rad * 0.5f;
			float cx = (float)Math.Cos( x * d ), sx = (float)Math.Sin( x * d );
			float cy = (float)Math.Cos( y * d ), sy = (float)Math.Sin( y * d );
			float cz = (float)Math.Cos( z * d ), sz = (float)Math.Sin( z * d );
			Quaternion qx = new Quaternion( sx, 0, 0, cx );
			Quaternion qy = new Quaternion( 0, sy, 0, cy );
			Quaternion qz = new Quaternion( 0, 0, sz, cz );
			return qy * qx * qz;
		}
		public static Quaternion Euler( Vector3 e ) { return Euler( e.x, e.y, e.z ); }

		public Vector3 eulerAngles
		{
			get
			{
				// Inverse of Euler(): rotation matrix of q, decomposed in Y-X-Z order.
				float xx = x * x, yy = y * y, zz = z * z;
				float m12 = 2f * ( y * z - w * x );
				float sinX = -m12;
				float ex, ey, ez;
				if( sinX > 0.99999f || sinX < -0.99999f )
				{
					ex = sinX > 0 ? 90f : -90f;
					ey = (float)Math.Atan2( -2f * ( x * z - w * y ), 1f - 2f * ( yy + zz ) ) * Mathf.Rad2Deg;
					ez = 0f;
				}
				else
				{
					ex = (float)Math.Asin( sinX ) * Mathf.Rad2Deg;
					ey = (float)Math.Atan2( 2f * ( x * z + w * y ), 1f - 2f * ( xx + yy ) ) * Mathf.Rad2Deg;
					ez = (float)Math.Atan2( 2f * ( x * y + w * z ), 1f - 2f * ( xx + zz ) ) * Mathf.Rad2Deg;
				}
				return new Vector3( Wrap( ex ), Wrap( ey ), Wrap( ez ) );
			}
			set { this = Euler( value ); }
		}
		private static float Wrap( float a )
		{
			a %= 360f;
			if( a < 0f ) a += 360f;
			if( a >= 359.9995f ) a = 0f;
			return a;
		}

		internal static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }
		public static float Dot( Quaternion a, Quaternion b ) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion LookRotation( Vector3 forward ) { return LookRotation( forward, Vector3.up ); }
		/// <summary>
		/// The up argument is ignored: the result is built from yaw and pitch alone with zero roll,
		/// while Unity turns the rotation so its up axis leans toward the given up vector.
		/// </summary>
		public static Quaternion LookRotation( Vector3 forward, Vector3 up )
		{
			forward = forward.normalized;
			if( forward.sqrMagnitude < 1e-10f ) return identity;
			float yaw = (float)Math.Atan2( forward.x, forward.z ) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Asin( Mathf.Clamp( forward.y, -1f, 1f ) ) * Mathf.Rad2Deg;
			return Euler( pitch, yaw, 0f );
		}
		public static Quaternion Slerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01( t );
			float dot = Dot( a, b );
			if( dot < 0f ) { b = new Quaternion( -b.x, -b.y, -b.z, -b.w ); dot = -dot; }
			if( dot > 0.9995f ) return Normalize( new Quaternion( a.x + ( b.x - a.x ) * t, a.y + ( b.y - a.y ) * t, a.z + ( b.z - a.z ) * t, a.w + ( b.w - a.w ) * t ) );
			float th = (float)Math.Acos( dot ), st = (float)Math.Sin( th );
			float wa = (float)Math.Sin( ( 1 - t ) * th ) / st, wb = (float)Math.Sin( t * th ) / st;
			return new Quaternion( a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb );
		}
		internal static Quaternion Normalize( Quaternion q )
		{
			float m = (float)Math.Sqrt( Dot( q, q ) );
			return m < 1e-8f ? identity : new Quaternion( q.x / m, q.y / m, q.z / m, q.w / m );
		}
		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}
		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2f;
			return v + t * q.w + Vector3.Cross( u, t );
		}
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w ); }
	}

	// Nothing is drawn, so a matrix holds nothing.
	public struct Matrix4x4
	{
		/// <summary>
		/// Returns the default all-zero matrix whatever the arguments, unlike Unity, which builds
		/// the translation, rotation and scale matrix.
		/// </summary>
		public static Matrix4x4 TRS( Vector3 pos, Quaternion q, Vector3 s ) { return new Matrix4x4(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color( float r, float g, float b ) : this( r, g, b, 1f ) { }
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
		public static Color black { get { return new Color( 0, 0, 0, 1 ); } }
		public static Color red { get { return new Color( 1, 0, 0, 1 ); } }
		public static Color green { get { return new Color( 0, 1, 0, 1 ); } }
		public static Color blue { get { return new Color( 0, 0, 1, 1 ); } }
		public static Color cyan { get { return new Color( 0, 1, 1, 1 ); } }
		public static Color magenta { get { return new Color( 1, 0, 1, 1 ); } }
		public static Color yellow { get { return new Color( 1, 0.92156863f, 0.015686275f, 1 ); } }
		public static Color gray { get { return new Color( 0.5f, 0.5f, 0.5f, 1 ); } }
		public static Color Lerp( Color a, Color b, float t )
		{
			t = Mathf.Clamp01( t );
			return new Color( a.r + ( b.r - a.r ) * t, a.g + ( b.g - a.g ) * t, a.b + ( b.b - a.b ) * t, a.a + ( b.a - a.a ) * t );
		}
		public static Color operator +( Color x, Color y ) { return new Color( x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a ); }
		public static Color operator -( Color x, Color y ) { return new Color( x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a ); }
		public static Color operator *( Color x, float d ) { return new Color( x.r * d, x.g * d, x.b * d, x.a * d ); }
		/// <summary>
		/// Channels are compared exactly here; Unity compares colors as Vector4 values, which
		/// counts them equal within a tiny tolerance.
		/// </summary>
		public static bool operator ==( Color x, Color y ) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=( Color x, Color y ) { return !( x == y ); }
		public override bool Equals( object o ) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
		public override string ToString() { return string.Format( "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a ); }
	}

	public struct Rect
	{
		public float width, height;
		/// <summary>
		/// x and y are dropped here; Unity's Rect keeps the position as well as the size.
		/// </summary>
		public Rect( float x, float y, float width, float height ) { this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 size;
		/// <summary>
		/// The center is dropped here; Unity's Bounds keeps it along with the size.
		/// </summary>
		public Bounds( Vector3 center, Vector3 size ) { this.size = size; }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction.normalized; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		internal const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public static float Clamp( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
		public static int Clamp( int v, int min, int max ) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01( float v ) { return Clamp( v, 0f, 1f ); }
		public static float Abs( float v ) { return Math.Abs( v ); }
		public static int Abs( int v ) { return Math.Abs( v ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static int Min( int a, int b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static int Max( int a, int b ) { return a > b ? a : b; }
		public static float Sign( float f ) { return f >= 0f ? 1f : -1f; }
		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Cos( float f ) { return (float)Math.Cos( f ); }
		public static float Atan2( float y, float x ) { return (float)Math.Atan2( y, x ); }
		public static float Pow( float f, float p ) { return (float)Math.Pow( f, p ); }
		public static int CeilToInt( float f ) { return (int)Math.Ceiling( f ); }
		public static float Floor( float f ) { return (float)Math.Floor( f ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static float InverseLerp( float a, float b, float v ) { return a != b ? Clamp01( ( v - a ) / ( b - a ) ) : 0f; }
		internal static float Repeat( float t, float length ) { return Clamp( t - Floor( t / length ) * length, 0f, length ); }
		internal static float DeltaAngle( float current, float target )
		{
			float d = Repeat( target - current, 360f );
			if( d > 180f ) d -= 360f;
			return d;
		}
		public static float LerpAngle( float a, float b, float t )
		{
			return a + DeltaAngle( a, b ) * Clamp01( t );
		}
	}

	public static class Random
	{
		// Seedable from the host so that a test can repeat a run.
		internal static System.Random rng = new System.Random();
		public static int Range( int min, int max ) { return max <= min ? min : rng.Next( min, max ); }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, while Unity documents the
		/// float Range as inclusive of max.
		/// </summary>
		public static float Range( float min, float max ) { return min + (float)rng.NextDouble() * ( max - min ); }
	}
}
