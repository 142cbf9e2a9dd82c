/*
 * Lays up to three tk2d graffiti sprites onto the surface, using one preset picked at random. Each
 * SETTING row holds three slots of sprite number, local position and Y rotation, and SetGrafifiti
 * applies slot n to graffitiList[n]. A negative sprite number leaves that slot empty and moves its
 * sprite out of view. graffitiList must hold at least three sprites.
 */
using UnityEngine;

public class GachaGraffiti : MonoBehaviour
{
	[SerializeField] private tk2dSprite[] graffitiList;
	/// <summary>
	/// Three slots of sprite number, local position and rotation; a number of -1 marks a slot as
	/// unused.
	/// </summary>
	public struct SETTING
	{
		public int index_0;
		public Vector3 vec_0;
		public float rotate_0;

		public int index_1;
		public Vector3 vec_1;
		public float rotate_1;

		public int index_2;
		public Vector3 vec_2;
		public float rotate_2;

		public SETTING(int index_0, Vector3 vec_0, float rotate_0, int index_1, Vector3 vec_1, float rotate_1, int index_2, Vector3 vec_2, float rotate_2)
		{
			this.index_0 = index_0;
			this.vec_0 = vec_0;
			this.rotate_0 = rotate_0;
			this.index_1 = index_1;
			this.vec_1 = vec_1;
			this.rotate_1 = rotate_1;
			this.index_2 = index_2;
			this.vec_2 = vec_2;
			this.rotate_2 = rotate_2;
		}
	}

	/// <summary>
	/// Seven presets, each picked with equal chance; rows whose third slot is -1 show only two
	/// graffiti.
	/// </summary>
	public static SETTING[] SettingTable = new SETTING[]
	{
		//ガチャ
		new SETTING(
			0, new Vector3(-2.2f, 0, 1f), 0f,    
			11, new Vector3(1.4f, 0, 0), 140f,   
			4, new Vector3(-1.3f,0,-1.1f), 63f
			),
		new SETTING(
			9, new Vector3(-1.62f,0,0), -30, 
			12, new Vector3(2.2f, 0, 1.4f), 140f, 
			-1, new Vector3(0,0,0), 0f
			),
		new SETTING(
			1, new Vector3(-2.3f, 0, 1.2f), 25f, 
			3, new Vector3(-0.2f, 0, -1f ), 140f, 
			6, new Vector3(2.5f,0,1.12f), 60f
			),
		new SETTING(
			8, new Vector3(2f, 0, -0.5f), 0f, 
			13, new Vector3(-1.4f,0,0.8f), 0f, 
			-1, new Vector3(0,0,0), 0f
			),
		new SETTING(
			10, new Vector3(2f,0,-1.2f), -60, 
			7, new Vector3(0.2f,0,0.8f), 0f, 
			-1, new Vector3(0,0,0), 0f
			),
		new SETTING(
			5, new Vector3(-1.5f,0,-0.6f), 55, 
			2, new Vector3(1.9f,0,0.8f), 0f, 
			-1, new Vector3(0,0,0), 0f
			),
		new SETTING(
			11, new Vector3(-1.5f,0,1f), 55f,   
			6, new Vector3(1.9f,0,1.4f), 0, 
			3, new Vector3(-0.8f,0,-1.3f), -25f
		),

		

	};

	// Start is called before the first frame update
	void Start()
	{

	}

	public void SetGrafifiti()
    {
		// The upper bound of the int overload is exclusive, so with seven rows rand falls in 0 to
		// 6.
		int rand = Random.Range(0, SettingTable.Length);

		if (SettingTable[rand].index_0 >= 0)
		{
			graffitiList[0].transform.localPosition = SettingTable[rand].vec_0;
			// Setting eulerAngles sets world rotation: 90 on X lays the sprite flat, and the
			// second value turns it about Y, for example 140 degrees for the second slot of the
			// first row.
			graffitiList[0].transform.eulerAngles = new Vector3(90, SettingTable[rand].rotate_0, 0);
			// The sprite name is built from the number, so index 11 selects "graffiti_11", which
			// must exist in the sprite collection.
			graffitiList[0].SetSprite("graffiti_" + SettingTable[rand].index_0.ToString());
		}
		else
        {
			// An empty slot is only moved 100 units below; it keeps its earlier sprite and
			// rotation.
			graffitiList[0].transform.localPosition = new Vector3(0, -100, 0);
		}

		if (SettingTable[rand].index_1 >= 0)
		{
			graffitiList[1].transform.localPosition = SettingTable[rand].vec_1;
			graffitiList[1].transform.eulerAngles = new Vector3(90, SettingTable[rand].rotate_1, 0);
			graffitiList[1].SetSprite("graffiti_" + SettingTable[rand].index_1.ToString());
		}
		else
		{
			graffitiList[1].transform.localPosition = new Vector3(0, -100, 0);
		}

		if (SettingTable[rand].index_2 >= 0)
		{
			graffitiList[2].transform.localPosition = SettingTable[rand].vec_2;
			graffitiList[2].transform.eulerAngles = new Vector3(90, SettingTable[rand].rotate_2, 0);
			graffitiList[2].SetSprite("graffiti_" + SettingTable[rand].index_2.ToString());
		}
		else
		{
			graffitiList[2].transform.localPosition = new Vector3(0, -100, 0);
		}


	}

}
