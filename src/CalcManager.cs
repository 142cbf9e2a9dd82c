/*
 * Static helpers for Unity vectors and randomness: distance, percentage rolls, clamping, rotating
 * a point about a centre on one axis, and the start velocity that carries a point to a target in a
 * given time. Each method works only on its arguments.
 */
using UnityEngine;

/// <summary>
/// 計算用の共通処理
/// </summary>
public static class CalcManager
{
	//	回転軸
	public enum AXIS
	{
		X,
		Y,
		Z,
	}

	//	ゼロベクトル(読み取り専用として使う)
	public static Vector3 mVector3Zero = Vector3.zero;
	//	計算用の作業ベクトル
	public static Vector3 mCalcVector3;

	/// <summary>
	/// 2点間の距離
	/// </summary>
	public static float Length( Vector3 _a, Vector3 _b )
	{
		return ( _a - _b ).magnitude;
	}

	/// <summary>
	/// _per％の確率でtrue
	/// </summary>
	public static bool IsPerCheck( float _per )
	{
		// For example, _per 30 passes when the roll lands below 30, about three times in ten; 0 or
		// less never passes.
		return Random.Range( 0.0f, 100.0f ) < _per;
	}

	/// <summary>
	/// 値を範囲内に収める
	/// </summary>
	public static float LimitValue( float _value, float _min, float _max )
	{
		return Mathf.Clamp( _value, _min, _max );
	}

	/// <summary>
	/// _centerを中心に_axis軸で_deg度回転させた位置
	/// </summary>
	public static Vector3 PosRotation2D( Vector3 _pos, Vector3 _center, float _deg, AXIS _axis )
	{
		Vector3 euler = Vector3.zero;
		// X, Y, Z cast to 0, 1, 2, which are Vector3's indexer slots, so the angle goes into only
		// the chosen Euler component.
		euler[(int)_axis] = _deg;
		return Quaternion.Euler( euler ) * ( _pos - _center ) + _center;
	}

	/// <summary>
	/// +1か-1をランダムに返す
	/// </summary>
	public static float RandomPlusOrMinus()
	{
		// The integer Range leaves out its maximum, so it yields 0 or 1, each about half the time.
		return Random.Range( 0, 2 ) == 0 ? 1.0f : -1.0f;
	}

	/// <summary>
	/// _fromから_time秒後に_toへ届く初速(_isGravity: 重力_gravityYを考慮する)
	/// </summary>
	public static Vector3 GetVelocityPositionVec( Vector3 _from, Vector3 _to, float _time, float _gravityY, bool _isGravity )
	{
		Vector3 vec = ( _to - _from ) / _time;
		if( _isGravity )
		{
			// Solves dy = vy·t + ½·g·t² for vy; with _gravityY -9.8, _time 1 and no height change,
			// vy becomes 4.9 upward.
			vec.y -= 0.5f * _gravityY * _time;
		}
		return vec;
	}
}
