/*
 * Frees material instances when objects are destroyed. The root copy adds itself to each child
 * with a Renderer or ParticleSystem, and each copy destroys its own renderer's materials.
 */
using UnityEngine;

public class AutoDestroyMaterials : MonoBehaviour
{
    /// <summary>
    /// NonSerialized keeps IsRoot out of saved scene data, so an instance not added by this code
    /// starts as root.
    /// </summary>
    [System.NonSerialized]
    public bool IsRoot = true;
    void Start()
    {
        if (IsRoot)
        {
            var renderers = GetComponentsInChildren<Renderer>();
            foreach (var rend in renderers)
            {
                // IsRoot is set before the new copy's Start runs, so children do not spread the
                // component again.
                rend.gameObject.AddComponent<AutoDestroyMaterials>().IsRoot = false;
            }

            var particleSystems = GetComponentsInChildren<ParticleSystem>();
            foreach (var rend in particleSystems)
            {
                rend.gameObject.AddComponent<AutoDestroyMaterials>().IsRoot = false;
            }
        }
    }

    void OnDestroy()
    {
        var rend = GetComponent<Renderer>();
        if (rend != null && rend.materials != null)
        {
            foreach (var m in rend.materials)
            {
                DestroyImmediate(m);
            }
        }
    }

}
