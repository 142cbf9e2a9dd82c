/*
 * Score display with one layout root per game mode. Init hides every root and refreshes the
 * sprites. SetEffect spawns a PointEffect particle prefab at the current racket's point sprite for
 * the selected mode, adding a mirrored copy in MULTI, and removes each copy after 1.3 seconds.
 * CallAnimUpdateSprite refreshes the sprites and plays the point sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreDisplay : MonoBehaviourExtension 
{
	//モード別レイアウト
	[SerializeField, Header("モード別レイアウトルート")]
	private GameObject[] arrayRoot;

	//一人用
	[SerializeField, Header("一人用ポイント")]
	private ScoreSprite[] arraySinglePoint;
	//対戦用
	[SerializeField, Header("対戦用、手前側プレイヤー表示ポイント")]
	private ScoreSprite[] arrayMultiFrontPoint;
	[SerializeField, Header("対戦用、奥側プレイヤー表示ポイント")]
	private ScoreSprite[] arrayMultiBackPoint;
	//通信対戦
	[SerializeField, Header("通信対戦用ポイント")]
	private ScoreSprite[] arrayNetworkPoint;

	[SerializeField, Header("ポイントアニメーション")]
	private Animation animPoint;
	
	[SerializeField, Header("マッチ数テキスト")]
	private TextMesh[] arrayMatchText;

	[SerializeField, Header("スコア時のキャラ表示位置")]
	private Transform charAnchor;

	/// <summary>
	/// Index into each mode's point sprite array, used by SetEffect; it starts at 0.
	/// </summary>
	int racketNo = 0;

	public void Init()
	{
		for(int i = 0; i < this.arrayRoot.Length; ++i)
		{
			this.arrayRoot[i].SetActive(false);
		}
		
		this.UpdateSprite();
	}
	

	public void Show(int _racket_no)
	{
	}

	
	IEnumerator _ShowExec()
	{
		yield return new WaitForEndOfFrame();
	}
	
	public void SetEffect()
	{
		GameSaveData.MainGameMode eSelect = GameSaveData.GetSelectGameMode();

		// Loaded from Resources on every call. The prefab needs a ParticleSystem on its root for
		// the next line.
		GameObject ef_obj = Instantiate(Resources.Load("PointEffect")) as GameObject;

		ef_obj.GetComponent<ParticleSystem>().Play();
		
		switch(eSelect)
		{
			case GameSaveData.MainGameMode.SINGLE:
				// Parents the effect to the point sprite and places it at PosDefault, the first
				// digit's local position captured in ScoreSprite.Awake.
				ef_obj.transform.parent = this.arraySinglePoint[this.racketNo].transform;
				ef_obj.transform.localPosition = this.arraySinglePoint[this.racketNo].PosDefault;
				break;
			case GameSaveData.MainGameMode.MULTI:
				ef_obj.transform.parent = this.arrayMultiFrontPoint[this.racketNo].transform;
				ef_obj.transform.localPosition = this.arrayMultiFrontPoint[this.racketNo].PosDefault;

				// MULTI adds a second copy on the back player's sprite at the same index, with its
				// own 1.3 s removal timer.
				GameObject ef_obj_opponent = Instantiate(Resources.Load("PointEffect")) as GameObject;
				
				ef_obj_opponent.GetComponent<ParticleSystem>().Play();
				
				ef_obj_opponent.transform.parent = this.arrayMultiBackPoint[this.racketNo].transform;
				ef_obj_opponent.transform.localPosition = this.arrayMultiBackPoint[this.racketNo].PosDefault;

				WaitAfterExec(1.3f, () => 
				{
					Destroy(ef_obj_opponent);
				});

				break;
			case GameSaveData.MainGameMode.NETWORK:
				ef_obj.transform.parent = this.arrayNetworkPoint[this.racketNo].transform;
				ef_obj.transform.localPosition = this.arrayNetworkPoint[this.racketNo].PosDefault;
				break;

		}
		
		// Removes the main effect in every mode, including a mode with no case above, where the
		// effect stays unparented.
		WaitAfterExec( 1.3f, () => {
			Destroy( ef_obj );
		});
	}
	
	public void UpdateSprite()
	{

	}

	public void CallAnimUpdateSprite()
	{
		UpdateSprite();
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.POINT_GET);
	}
}
