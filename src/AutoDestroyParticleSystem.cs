/*
 * Destroys the object once its particle system's duration has passed after Start.
 */
using UnityEngine;

public class AutoDestroyParticleSystem : MonoBehaviour
{

    void Start()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();
        Destroy(gameObject, ps.duration);
    }

}
