/*
 * Keeps the stage prefabs in inspector order, so an index picks a stage. InstantiateObj clones one
 * and returns a component of type T from its root.
 */
using UnityEngine;

/// <summary>
/// ステージ(レーン)の一覧
/// </summary>
public class StageListManager : SingletonCustom<StageListManager>
{
	[SerializeField, Header("ステージのプレハブ")]
	private StageData[] stageList;

	/// <summary>
	/// ステージ数(この番号はランダムのボタン)
	/// </summary>
	public int GetStageNum()
	{
		// The number equal to the count stands for the random button, so only 0 to count-1 index
		// stageList.
		return stageList.Length;
	}

	public StageData GetStageData(int _no)
	{
		return stageList[_no];
	}

	/// <summary>
	/// ステージを作り、その部品を返す
	/// </summary>
	public T InstantiateObj<T>(int _no, Vector3 _pos, Quaternion _rot, Transform _parent = null)
	{
		GameObject obj = Instantiate(stageList[_no].gameObject, _pos, _rot, _parent);
		// GetComponent only looks at the clone's root object.
		return obj.GetComponent<T>();
	}
}
