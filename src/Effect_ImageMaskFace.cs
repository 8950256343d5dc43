/*
 * Every frame copies MaskOffset into the _MaskMap texture offset of the Image's material, fetched
 * once in Awake, whenever its shader has that property.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class Effect_ImageMaskFace : MonoBehaviour
{
    private Material m;
    public Vector2 MaskOffset = new Vector2(1f, 0f);

    private void Awake()
    {
        m = GetComponent<Image>().material;
    }

    private void Update()
    {
        if (m.HasProperty("_MaskMap")){
            m.SetTextureOffset("_MaskMap", MaskOffset);
        }
    }
}
