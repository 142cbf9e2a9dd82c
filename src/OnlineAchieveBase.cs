/*
 * Fills one row of a title picker from the caller's data and forwards taps to the owning list.
 * SetData sets the frame color and the open flag, and Click reads that flag, so SetData has to run
 * before a row reacts.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineAchieveBase : MonoBehaviour
{
	[SerializeField]
	private OnlineAchieveList onlineAchieveList;

	[SerializeField]
	private Image imageFrame;

	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text requireText;
	[SerializeField]
	private Text newText;

	private int index;

	[SerializeField]
	private bool open = true;

	public void SetData(OnlineAchieveList.ACHIEVE_TYPE type ,int ind, string name, string require, bool selectFlg, bool newFlg)
	{
		// Only an empty string is replaced with the placeholder; a null name passes through
		// unchanged.
		if(name == string.Empty)
		{
			name = "なし";
		}

		index = ind;
		nameText.text = name;
		requireText.text = require;

		if(newFlg == true)
		{
			newText.text = "New";
		}
		else
		{
			newText.text = string.Empty;
		}

		// Row 0 is locked in one slot while the other slot's profile value is 0, so the two slots
		// can't both hold 0; ProfileColor[2] marks locked rows.
		if((ind == 0) && (type == OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE1)
			&& (onlineAchieveList.onlineProfileUser.achieve2 == 0))
		{
			imageFrame.color = onlineAchieveList.ProfileColor[2];
			open = false;
		}
		else if((ind == 0) && (type == OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE2)
			&& (onlineAchieveList.onlineProfileUser.achieve1 == 0))
		{
			imageFrame.color = onlineAchieveList.ProfileColor[2];
			open = false;
		}
		else if(OnlineUserData.CheckOpenAchieve(ind))
		{
			open = true;

			if(selectFlg)
			{
				imageFrame.color = onlineAchieveList.ProfileColor[0];
			}
			else
			{
				imageFrame.color = onlineAchieveList.ProfileColor[1];
			}
		}
		else
		{
			imageFrame.color = onlineAchieveList.ProfileColor[2];
			open = false;
		}
	}

	public void Click()
	{
		// Locked rows ignore taps; open rows pass their stored index to the list.
		if(!open)
		{
			return;
		}

		onlineAchieveList.ClickList(index);
	}
}
