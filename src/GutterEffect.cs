/*
 * Keeps three particle systems that are started one at a time through public methods, plus a
 * method that destroys this effect's GameObject; the voice and SE1 methods are empty.
 */
using UnityEngine;

/// <summary>
/// ガーターエフェクト.
/// </summary>
public class GutterEffect : ThrowResultEffect 
{
    public ParticleSystem hitEffect;
    public ParticleSystem hitEffect2;
    public ParticleSystem circleEffect;

    public void PlayHitEffect()
    {
        hitEffect.Play();
    }

    public void PlayHitEffect2()
    {
        hitEffect2.Play();
    }

    public void PlayCircleEffect()
    {
        circleEffect.Play();
    }

    public void EndEffect()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void PlayVoiceSound()
    {

    }

    public void PlaySE1Sound()
    {
        
    }
}
