/*
 * Shows the saved point total with number sprites. After UpdateDisplay changes the target, the
 * shown figure counts toward it one step per frame.
 */
using UnityEngine;

public class HavePointDisplay : MonoBehaviour
{
	[SerializeField, Header("所持ポイント")]
	NumberSpriteManager havePoint;
	int havePointNum;
	int showHavePoint;

	float UPDATE_INTERVAL;
	float updateInterval;

	bool IS_UN_TIMESCALE;

	void OnEnable()
	{
		showHavePoint = havePointNum = GameSaveData.GetHavePoint();
		havePoint.SetNumber(showHavePoint.ToString(), font:NumberSpriteManager.FONT_TYPE.MAX);
	}

	void Update()
	{
		if (showHavePoint != havePointNum)
		{
			if (IS_UN_TIMESCALE)
			{
				updateInterval -= Time.unscaledDeltaTime;
			}
			else
			{
				updateInterval -= Time.deltaTime;
			}
			if (showHavePoint < havePointNum)
			{
				// Steps by 9 while the gap is at least 9, then by 1; for example, 100 moving
				// toward 120 shows 109, 118, 119, then 120.
				if (havePointNum - showHavePoint >= 9)
				{
					showHavePoint += 9;
				}
				else
				{
					showHavePoint++;
				}
			}
			else
			{
				if (showHavePoint - havePointNum >= 9)
				{
					showHavePoint -= 9;
				}
				else
				{
					showHavePoint--;
				}
			}
			havePoint.SetNumber(showHavePoint.ToString(), font: NumberSpriteManager.FONT_TYPE.MAX);
		}
	}

	public void UpdateDisplay()
	{
		havePointNum = GameSaveData.GetHavePoint();
	}

	public void ClickDebug()
	{
		// Adds 100000 points, opens a dialog, then sets the new target so the display counts up.
		GameSaveData.AddHavePoint(100000, true);
		DM.Instance.OpenDialog(DM.PARAM_LIST.DIALOG_TEXT, "100000Pを" + System.Environment.NewLine + "獲得しました");
		UpdateDisplay();
	}
}
