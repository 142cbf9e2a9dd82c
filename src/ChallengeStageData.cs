/*
 * Loads challenge stage prefabs from Resources by area and stage index and caches each in a 2D
 * array sized from the serialized stage list.
 */
using UnityEngine;

public class ChallengeStageData : SingletonCustom<ChallengeStageData>
{
	#region 固有データ

	[System.Serializable]
	public struct AreaList
	{
		[Header("ステージデータ名")]
		public string[] stagePrefabName;
	}

	[Header("チャレンジステージデータ")]
	public AreaList[] stageList;

	#endregion

	private ChallengeStage[,] stagePrefab;

	public void Awake()
	{
		if (stagePrefab == null ||
			stagePrefab.Length > 0)
		{
			// The second dimension comes from area 0's name count, so every area is indexed as if
			// it had that many stages, and an empty stageList throws here.
			stagePrefab = new ChallengeStage[
			stageList.Length, stageList[0].stagePrefabName.Length];
		}
	}

	/// <summary>
	/// ステージプレハブ取得
	/// </summary>
	public ChallengeStage GetStagePrefab(int _areaNo, int _stageNo)
	{
		if (stagePrefab[_areaNo, _stageNo] == null)
		{
			// The path is Stage/Area, the area number, a slash and the stage name; a failed load
			// stays null and is retried on the next call.
			stagePrefab[_areaNo, _stageNo] = Resources.Load<ChallengeStage>(
							   "Stage/Area" + _areaNo + "/" + stageList[_areaNo].stagePrefabName[_stageNo]);

			if (stagePrefab[_areaNo, _stageNo] == null)
			{
				Debug.Log("null ");
			}
		}
		return stagePrefab[_areaNo, _stageNo];
	}

	/// <summary>
	/// インスタンス生成
	/// </summary>
	public T InstantiateObj<T>(int _areaNo, int _stageNo,
		Vector3 _pos, Quaternion _rot, Transform _parent = null)
	{
		Object _obj =
			Instantiate(
				GetStagePrefab(_areaNo, _stageNo),
				_pos, _rot, _parent).gameObject;

		// For GameObject the instance's object is returned; for any other T, the component of that
		// type on it, which may be null.
		if (typeof(T) == typeof(GameObject))
		{
			return (T)System.Convert.ChangeType(_obj, typeof(T));
		}
		else
		{
			return ((GameObject)_obj).GetComponent<T>();
		}
	}

	public int GetAreaNum()
	{
		return stageList.Length;
	}

	public int GetStageNum()
	{
		// One stage count shared by all areas.
		return stagePrefab.GetLength(1);
	}
}
