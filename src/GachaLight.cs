/*
 * Switches on one of four light objects at Start, chosen by the local hour, and records which one
 * through a flag that the Check methods return.
 */
using UnityEngine;
using System;


public class GachaLight : MonoBehaviour
{
    public bool debugFlg;
    public int debugHour;

    public GameObject morningLight;
    public GameObject noonLight;
    public GameObject eveningLight;
    public GameObject nightLight;

    private bool morningFlg = false;
    private bool noonFlg = false;
    private bool eveningFlg = false;
    private bool nightFlg = false;


    // Use this for initialization
    void Start()
    {
        //時間取得
        float now = DateTime.Now.Hour;

        // When debugFlg is set, debugHour replaces the clock hour. Hours 5 to 10 give morning, 11
        // to 15 noon, 16 to 18 evening, and all others night, including 0 to 4 and any
        // out-of-range debugHour.
        if (debugFlg)
            now = debugHour;

        //時間帯別判定
        if (now >= 5 && now < 11)
        {
            //朝
            morningLight.SetActive(true);
            noonLight.SetActive(false);
            eveningLight.SetActive(false);
            nightLight.SetActive(false);
            morningFlg = true;
        }
        else if (now >= 11 && now < 16)
        {
            //昼
            morningLight.SetActive(false);
            noonLight.SetActive(true);
            eveningLight.SetActive(false);
            noonFlg = true;
            nightLight.SetActive(false);
        }
        else if (now >= 16 && now < 19)
        {
            //夕
            morningLight.SetActive(false);
            noonLight.SetActive(false);
            eveningLight.SetActive(true);
            nightLight.SetActive(false);
            eveningFlg = true;
        }
        else
        {
            //夜
            morningLight.SetActive(false);
            noonLight.SetActive(false);
            eveningLight.SetActive(false);
            nightLight.SetActive(true);
            nightFlg = true;
        }
    }

    /// <summary>
    /// All four flags stay false until Start has run; after it exactly one is true.
    /// </summary>
    public bool CheckMorning()
    {
        return morningFlg;
    }
    public bool CheckNoon()
    {
        return noonFlg;
    }
    public bool CheckEvening()
    {
        return eveningFlg;
    }
    public bool CheckNight()
    {
        return nightFlg;
    }

}
