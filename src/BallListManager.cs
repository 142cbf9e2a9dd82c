/*
 * Supplies ball visuals and the order balls are listed in. Meshes and materials set in the
 * inspector are looked up by ball number. The selection order is built once from the material
 * count plus a fixed insertion table. InstantiateObj spawns the ball prefab and configures it
 * through that same number.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallListManager : SingletonCustom<BallListManager>
{
	[SerializeField, Header("メッシュリスト")]
	public List<Mesh> meshList;
	[SerializeField, Header("マテリアルリスト")]
	public List<Material> materialList;
	/// <summary>
	/// Insertion rules: when an entry's orderNo comes up while the order is being built, its
	/// insertNo sequence is placed right after it.
	/// </summary>
	List<OrderInsertData> selectOrderInsertData;
	List<int> selectOrderTemp;

	int[] selectOrderData;
	public struct OrderInsertData
	{
		public int orderNo;
		public int[] insertNo;
		public OrderInsertData(int _orderNo, int[] _insertNo)
		{
			orderNo = _orderNo;
			insertNo = _insertNo;
		}
	}
	public BallListManager()
	{
		List<OrderInsertData> _selectOrderInsert = new List<OrderInsertData>();
		// Only one rule exists: index 0 is followed by this fixed sequence, and the indices it
		// lacks follow afterwards in ascending order.
		_selectOrderInsert.Add(new OrderInsertData(0, new int[] { 1, 2, 3, 4, 5, 7, 37, 6, 8, 9, 21, 15, 18, 17, 53, 11, 12, 10, 14, 36, 41, 46, 47, 50, 45, 19, 52, 13, 16, 31, 56, 34, 42, 43, 32, 48, 49, 51, 44, 33, 35, 54, 20, 40, 39, 38, 55, 22, 23, 24, 25, 26, 27, 28, 29, 30 }));
		selectOrderInsertData = _selectOrderInsert;
		selectOrderTemp = new List<int>();
	}

	public T InstantiateObj<T>(int _no,Vector3 _pos,Quaternion _rot,Transform _parent = null)
	{
		var ball = (GameObject)Instantiate(Resources.Load<Object>("Object/BowlingBall"), _pos, _rot, _parent);
		ball.GetComponent<BallScript>().BallSetting(_no);
		// For T of GameObject the instance itself is returned; any other T is fetched as a
		// component of the new ball.
		if (typeof(T) == typeof(GameObject)) { return (T)System.Convert.ChangeType(ball, typeof(T)); }
		return ball.GetComponent<T>();
	}

	public Material GetMaterial(int _no)
	{
		return materialList[_no];
	}
	
	public Mesh GetMesh(int _no)
	{
		// Indexes meshList by the ball's type rather than its number, so meshList must follow
		// BallType order.
		return meshList[(int)GameDataParams.GetBallData(_no).ballType];
	}
	public Mesh GetMesh(GameDataParams.BallType _type)
	{
		return meshList[(int)_type];
	}

	/// <summary>
	/// Built on the first call and cached. For example, the result begins 0, 1, 2, 3, 4, 5, 7, 37,
	/// 6 from the table, then the remaining material indices in ascending order.
	/// </summary>
	public int[] GetSelectOrder()
	{
		if (selectOrderData == null || selectOrderData.Length == 0)
		{
			selectOrderData = new int[materialList.Count];
			for (int i = 0; i < materialList.Count; i++)
			{
				selectOrderTemp.Add(i);
			}
			int _orderNo = -1;
			for (int i = 0; i < selectOrderData.Length; i++)
			{
				selectOrderData[i] = selectOrderTemp[0];
				selectOrderTemp.RemoveAt(0);
				_orderNo = CheckOrderInsert(selectOrderData[i]);
				if (_orderNo >= 0)
				{
					for (int j = 0; j < selectOrderInsertData[_orderNo].insertNo.Length; j++)
					{
						i++;
						selectOrderData[i] = selectOrderInsertData[_orderNo].insertNo[j];
						selectOrderTemp.Remove(selectOrderInsertData[_orderNo].insertNo[j]);
					}
				}
			}
		}
		return selectOrderData;
	}
	int CheckOrderInsert(int _orderNo)
	{
		for (int i = 0; i < selectOrderInsertData.Count; i++)
		{
			if (selectOrderInsertData[i].orderNo == _orderNo) { return i; }
		}
		return -1;
	}
}
