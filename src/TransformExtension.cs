/*
 * Extension methods that write one or all axes of a Transform's local position, world position,
 * local scale and local or world Euler angles, or add an offset to them; each single-axis setter
 * reads the current vector, changes one component and writes the whole vector back.
 */
using UnityEngine;

/// <summary>
/// Transformの拡張メソッド(拡張形式でも静的呼び出しでも使える)
/// </summary>
public static class TransformExtension
{
	//	ローカル座標
	public static void SetLocalPosition( this Transform _t, float _x, float _y, float _z )
	{
		_t.localPosition = new Vector3( _x, _y, _z );
	}
	public static void SetLocalPositionX( this Transform _t, float _x )
	{
		// Vector3 is a struct, so the component is changed on a copy and the whole vector
		// assigned; setting _t.localPosition.x alone would not compile.
		Vector3 v = _t.localPosition; v.x = _x; _t.localPosition = v;
	}
	public static void SetLocalPositionY( this Transform _t, float _y )
	{
		Vector3 v = _t.localPosition; v.y = _y; _t.localPosition = v;
	}
	public static void SetLocalPositionZ( this Transform _t, float _z )
	{
		Vector3 v = _t.localPosition; v.z = _z; _t.localPosition = v;
	}
	public static void AddLocalPosition( this Transform _t, float _x, float _y, float _z )
	{
		// The offset is in the parent's space, as localPosition is.
		_t.localPosition += new Vector3( _x, _y, _z );
	}
	public static void AddLocalPositionX( this Transform _t, float _x )
	{
		_t.AddLocalPosition( _x, 0.0f, 0.0f );
	}
	public static void AddLocalPositionY( this Transform _t, float _y )
	{
		_t.AddLocalPosition( 0.0f, _y, 0.0f );
	}

	//	ワールド座標
	public static void SetPosition( this Transform _t, float _x, float _y, float _z )
	{
		_t.position = new Vector3( _x, _y, _z );
	}
	public static void SetPositionX( this Transform _t, float _x )
	{
		Vector3 v = _t.position; v.x = _x; _t.position = v;
	}
	public static void SetPositionY( this Transform _t, float _y )
	{
		Vector3 v = _t.position; v.y = _y; _t.position = v;
	}

	//	スケール
	public static void SetLocalScale( this Transform _t, float _x, float _y, float _z )
	{
		_t.localScale = new Vector3( _x, _y, _z );
	}
	public static void SetLocalScaleX( this Transform _t, float _x )
	{
		Vector3 v = _t.localScale; v.x = _x; _t.localScale = v;
	}
	public static void SetLocalScaleY( this Transform _t, float _y )
	{
		Vector3 v = _t.localScale; v.y = _y; _t.localScale = v;
	}

	//	回転
	public static void SetLocalEulerAngles( this Transform _t, float _x, float _y, float _z )
	{
		_t.localEulerAngles = new Vector3( _x, _y, _z );
	}
	public static void SetLocalEulerAnglesX( this Transform _t, float _x )
	{
		// Unity reads Euler angles back in 0 to 360 from the stored rotation, so the untouched
		// axes may come back as different but equivalent values, such as a -90 set earlier reading
		// as 270.
		Vector3 v = _t.localEulerAngles; v.x = _x; _t.localEulerAngles = v;
	}
	public static void SetLocalEulerAnglesZ( this Transform _t, float _z )
	{
		Vector3 v = _t.localEulerAngles; v.z = _z; _t.localEulerAngles = v;
	}
	public static void AddLocalEulerAngles( this Transform _t, float _x, float _y, float _z )
	{
		// The sum may pass 360: 350 plus 20 gives 370, which Unity applies as a 10 degree turn.
		_t.localEulerAngles += new Vector3( _x, _y, _z );
	}
	public static void SetEulerAngles( this Transform _t, float _x, float _y, float _z )
	{
		_t.eulerAngles = new Vector3( _x, _y, _z );
	}
	public static void SetEulerAnglesY( this Transform _t, float _y )
	{
		Vector3 v = _t.eulerAngles; v.y = _y; _t.eulerAngles = v;
	}
	public static void SetEulerAnglesZ( this Transform _t, float _z )
	{
		Vector3 v = _t.eulerAngles; v.z = _z; _t.eulerAngles = v;
	}

	/// <summary>
	/// 回転角を0～360で返す(負の角度は+360)
	/// </summary>
	public static Vector3 GetNegativeNumberRotation( this Transform _t )
	{
		Vector3 v = _t.localEulerAngles;
		// Adds 360 only once: -30 becomes 330, but -400 becomes -40.
		if( v.x < 0.0f ) v.x += 360.0f;
		if( v.y < 0.0f ) v.y += 360.0f;
		if( v.z < 0.0f ) v.z += 360.0f;
		return v;
	}
}
