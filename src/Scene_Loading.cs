/*
 * Requests Scene_Main as soon as this object awakes.
 */
using UnityEngine;

public class Scene_Loading : MonoBehaviour 
{
	//---------------------------------------------------
	// アウェイク
	//---------------------------------------------------
	void Awake()
	{
		Application.LoadLevel("Scene_Main");
	}
}
