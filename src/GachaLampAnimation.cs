/*
 * Drives the lamp light show with coroutines. On Start an endless neutral pattern switches off one
 * moving pair of lamps every 0.35 seconds while the rest glow and emit particles.
 * StartHitAnimation stops that pattern and blinks every lamp in colorList[_no], ending lit.
 * lampList and lampEffect are read with the same index, so lampList needs at least as many entries
 * as lampEffect. Nothing here restarts the neutral pattern after a hit, so the lamps stay in the
 * hit colour.
 */
using System.Collections;
using UnityEngine;

public class GachaLampAnimation : MonoBehaviour
{
    //アニメの種類
    private enum ANIMATION_TYPE
    {
        NEUTRAL,         //立ち
        HIT,     //打つ
    }

    [SerializeField][Header("ランプリスト")]
    private MeshRenderer[] lampList;

    [SerializeField][Header("ランプエフェクト")]
    private ParticleSystem[] lampEffect;

    [SerializeField][Header("色リスト")]
    private Color[] colorList = new Color[3];

    [SerializeField][Header("標準色")]
    private Color neutralColor;

    [SerializeField][Header("消灯色")]
    private Color offColor;

    private int lampNo;

    ANIMATION_TYPE animationType = ANIMATION_TYPE.NEUTRAL;
    private IEnumerator neutralAnimation = null;
    private IEnumerator hitAnimation = null;


    private void Start()
    {
        StartNeutralAnimation();
    }

    private void StartNeutralAnimation()
    {
        lampNo = 0;
        // The enumerator is kept so StartHitAnimation can stop this exact coroutine.
        neutralAnimation = _NeutralAnimation();
        StartCoroutine(neutralAnimation);
    }
    private IEnumerator _NeutralAnimation()
    {
        while (true)
        {
            for (int i = 0; i < lampEffect.Length; i++)
            {
                // With lampNo 0 lamps 0 and 3 go dark, with 1 lamps 1 and 4, with 2 lamps 2 and 5;
                // any lamp past index 5 is always on.
                if (lampNo == i || lampNo + 3 == i)
                {
                    lampEffect[i].Stop();
                    // Clearing removes particles already emitted, so the dark lamp stops glowing
                    // at once.
                    lampEffect[i].Clear();
                    lampList[i].material.color = offColor;
                    continue;
                }
                else
                {
                    lampEffect[i].Play();
                    lampList[i].material.color = neutralColor;
                    continue;
                }

            }

            ++lampNo;
            if (lampNo >= 3)
            {
                lampNo = 0;
            }


            // Each step lasts 0.35 seconds, so the three-step cycle takes 1.05 seconds.
            yield return new WaitForSeconds(0.35f);
        }
    }

    public void StartHitAnimation(int _no)
    {
        StopCoroutine(neutralAnimation);
        neutralAnimation = null;
        hitAnimation = _HitAnimation(_no);
        StartCoroutine(hitAnimation);
    }


    /// <summary>
    /// Sequence is on, off, on, off, on, 0.1 seconds apart, about 0.4 seconds in all; _no must be a
    /// valid index into colorList.
    /// </summary>
    private IEnumerator _HitAnimation(int _no)
    {
        //めちゃくちゃパターン(2回ずつ)
        for (int i = 0; i < lampEffect.Length; i++)
        {
            lampEffect[i].Clear();
            var data = lampEffect[i].main;
            // The main module is a struct that writes through to its particle system, so setting
            // startColor on this copy changes the effect.
            data.startColor = colorList[_no];
            lampEffect[i].Play();
        }
        for (int i = 0; i < lampList.Length; i++)
        {
            // Colour addition is per component, so ColorPalet.gray lifts each channel of the hit
            // colour.
            lampList[i].material.color = colorList[_no] + ColorPalet.gray;
        }
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < lampEffect.Length; i++)
        {
            lampEffect[i].Stop();
            lampEffect[i].Clear();
            
        }
        for (int i = 0; i < lampList.Length; i++)
        {
            lampList[i].material.color = offColor;
        }
        yield return new WaitForSeconds(0.1f);


        for (int i = 0; i < lampEffect.Length; i++)
        {
            // Replaying uses the startColor already set in the first loop.
            lampEffect[i].Play();
        }
        for (int i = 0; i < lampList.Length; i++)
        {
            lampList[i].material.color = colorList[_no] + ColorPalet.gray;
        }
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < lampEffect.Length; i++)
        {
            lampEffect[i].Stop();
            lampEffect[i].Clear();
        }
        for (int i = 0; i < lampList.Length; i++)
        {
            lampList[i].material.color = offColor;
        }
        yield return new WaitForSeconds(0.1f);


        // This final lit state is where the lamps remain.
        for (int i = 0; i < lampEffect.Length; i++)
        {
            lampEffect[i].Play();
        }
        for (int i = 0; i < lampList.Length; i++)
        {
            lampList[i].material.color = colorList[_no] + ColorPalet.gray;
        }
    }
}
