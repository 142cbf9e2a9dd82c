/*
 * Shows a 7.5-second throw countdown as a number rounded up and capped at 7, yellow above 3 and
 * red with a pulsing scale at 3 or below. CountStart and CountEnd show, reset and hide it, and
 * TimeOut reports expiry only while counting.
 */
using UnityEngine;

/// <summary>
/// 投げるまで
/// </summary>
public class TimeManager : SingletonCustom<TimeManager>
{
    [SerializeField]
    GameObject active;

    [SerializeField]
    tk2dSprite text;

    [SerializeField]
    tk2dSprite number;

    float time;
    int dispTime;

    bool countFlg = false;
    bool scaleFlg = false;

    void Start()
    {
        countFlg = false;
        time = 7.5f;
        dispTime = 0;
        scaleFlg = false;
        ChangeNumber();
    }

    // Update is called once per frame
    void Update()
    {
        if (countFlg == false)
        {
            return;
        }

        if (time > 0f)
        {
            time -= Time.deltaTime;

            ChangeNumber();
        }
        else
        {
            time = 0f;
        }

    }

    void ChangeNumber()
    {
        // For example, 7.5 rounds up to 8 and is capped to 7, 3.2 shows 4 in yellow, and 2.9 shows
        // 3 in red.
        int currentNumber = Mathf.CeilToInt(time);
        if (currentNumber > 7) { currentNumber = 7; }

        if (dispTime != currentNumber)
        {
            dispTime = currentNumber;
            number.SetSprite("" + dispTime);
        }

        if (dispTime > 3)
        {
            text.color
                = new Color(1, 1, 0);
            number.color
                = new Color(1, 1, 0);
        }
        else
        {
            // scaleFlg starts the pulse once per count; it ping-pongs the scale between 1 and 0.9.
            if(!scaleFlg)
            {
                active.transform.localScale = Vector3.one;
                iTween.ScaleTo(active, iTween.Hash(
                    "x", 0.9f,
                    "y", 0.9f,
                    "time", 0.3f,
                    "delay", 0.01f,
                    "loopType", iTween.LoopType.pingPong,
                    "easeType", iTween.EaseType.easeOutQuart));
                    scaleFlg = true;
            }

            text.color
                = new Color(1f, 0.3f, 0.3f);
            number.color
                = new Color(1, 0.3f, 0.3f);
        }
    }

    public void CountStart()
    {
        active.SetActive(true);
        time = 7.5f;
        countFlg = true;
        scaleFlg = false;
        // Stops any pulse left over from the previous count.
        iTween.Stop(active, "scale");
    }

    public void CountEnd()
    {
        active.SetActive(false);
        countFlg = false;
        scaleFlg = false;
        iTween.Stop(active, "scale");
    }

    public bool TimeOut()
    {
        if (!countFlg)
        {
            return false;
        }

        // Update clamps time at 0, so this turns true once the count runs out.
        return time <= 0f;
    }
}
