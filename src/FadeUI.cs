/*
 * Drives a cutout mask. Setting Range writes the value to the material's _Range, blits texture
 * through that material into rt, and then re-enables the Mask.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.RawImage))]	// スクリプトに必須とするコンポーネントを指定
[RequireComponent(typeof(UnityEngine.UI.Mask))]
public class FadeUI : MonoBehaviour, IFade
{
    [SerializeField]
    [Range(0, 1)]
    private float cutoutRange;

    [SerializeField]
    private Material mat;
    [SerializeField]
    private RenderTexture rt;
    [SerializeField]
    private Texture texture;

    public float Range
    {
        set { cutoutRange = value; UpdateMaskCutout(cutoutRange); }
        get { return cutoutRange; }
    }

    private void UpdateMaskCutout(float range)
    {
        mat.SetFloat("_Range", range);
        Graphics.Blit(texture, rt, mat);
        UnityEngine.UI.Mask mask = GetComponent<UnityEngine.UI.Mask>();
        // Turning the Mask off and on again makes it re-register its material, so the newly
        // rendered texture is used.
        mask.enabled = false;
        mask.enabled = true;
    }
}
