/*
 * Pauses the particle system 0.2 seconds before its duration ends; for example, a 1.0 second
 * duration pauses at 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

public class AutoStopParticleSystem : MonoBehaviour
{
    ParticleSystem particleSystem;

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(particleSystem.duration-0.2f);
        particleSystem.Pause();
    }

    void Start()
    {
        particleSystem = GetComponent<ParticleSystem>();
        StartCoroutine(Stop());
    }
}
