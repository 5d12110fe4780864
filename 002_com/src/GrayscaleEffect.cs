/*
 * Menu-listed grayscale camera effect: each frame it hands textureRamp and rampOffset to the
 * ImageEffectBase material and renders the source through it.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Color Adjustments/Grayscale")]
[ExecuteInEditMode]
public class GrayscaleEffect : ImageEffectBase
{
    public Texture textureRamp;
    public float rampOffset;

    // Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        material.SetTexture ("_RampTex", textureRamp);
        material.SetFloat ("_RampOffset", rampOffset);

        Graphics.Blit (source, destination, material);
    }
}
