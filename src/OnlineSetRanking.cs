/*
 * Feeds ranking rows to an InfiniteScroll. SetData must supply the user array first,
 * OnPostSetupItems sizes the content for max rows, and OnUpdateItem fills each recycled row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(InfiniteScroll))]
public class OnlineSetRanking : UIBehaviour, IInfiniteScrollSetup
{
	[SerializeField]
	private ScrollRect scrollRect;

	[SerializeField, Range(1, 999)]
	public int max = 30;

	private NiftyNetwork.UserData[] dailyUser;

	public void OnPostSetupItems()
	{
		var infinite = GetComponent<InfiniteScroll> ();
		infinite.onUpdateItem.AddListener (OnUpdateItem);

		scrollRect.movementType = ScrollRect.MovementType.Elastic;

		RectTransform rect = GetComponent<RectTransform> ();
		Vector2 size = rect.sizeDelta;
		// Content height is one item per row; an ItemScale of 100 with max 30 gives 3000.
		size.y = infinite.ItemScale * max;
		rect.sizeDelta = size;
	}

	public void OnUpdateItem(int rankCount, GameObject obj)
	{
		if (rankCount < 0 || rankCount >= max)
		{
			obj.SetActive (false);
			return;
		}
		obj.SetActive (true);

		var rankData = obj.GetComponentInChildren <OnlineRankBase>();
		bool playerDataFlg = false;

		string userId = SingletonCustom<NiftyNetwork>.Instance.GetUserId();

		// The row whose user id matches the one NiftyNetwork returns is flagged, and the rank
		// shown is the row index plus one; dailyUser needs at least max entries.
		if ( dailyUser[rankCount].userId == userId )
		{
			playerDataFlg = true;
		}

		rankData.SetData( rankCount, rankCount + 1, dailyUser[rankCount].userName, playerDataFlg );
	}

	public void SetData( NiftyNetwork.UserData[] value )
	{
		dailyUser = value;
	}
}
