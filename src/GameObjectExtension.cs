/*
 * Adds GameObject helpers for checking an object's own active state and listing its direct
 * children.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObjectの拡張メソッド
/// </summary>
public static class GameObjectExtension
{
	/// <summary>
	/// アクティブか
	/// </summary>
	public static bool GetActive( this GameObject _obj )
	{
		// activeSelf ignores parents, so a child of an inactive parent still reports true.
		return _obj.activeSelf;
	}

	/// <summary>
	/// 子のオブジェクト一覧(_includeInactive: 非アクティブな子も含める)
	/// </summary>
	public static IEnumerable<GameObject> GetChildren( this GameObject _obj, bool _includeInactive )
	{
		// Copies the children into a new list, so callers may reparent or destroy children while
		// looping.
		List<GameObject> list = new List<GameObject>();
		foreach( Transform child in _obj.transform )
		{
			if( _includeInactive || child.gameObject.activeSelf )
			{
				list.Add( child.gameObject );
			}
		}
		return list;
	}
}
