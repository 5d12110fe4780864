/*
 * Base for camera image effects. Start disables the component when the platform has no
 * image-effect support or the shader is missing or unsupported. The material property builds one
 * hidden, unsaved Material from shader on first access. OnDisable destroys that material, so the
 * next access after re-enabling builds a new one.
 */
using UnityEngine;

[AddComponentMenu("")] // Hide in menu
[RequireComponent (typeof(Camera))]
public class FXMakerImageEffectBase : MonoBehaviour
{
    public Shader shader;
    private Material m_Material;

    // Called when start
    protected void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (!shader || !shader.isSupported)
            enabled = false;
    }

    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material(shader);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    // Called when need to destroy the effect
    protected void OnDisable()
    {
        if (m_Material)
        {
            DestroyImmediate(m_Material);
        }
    }
}
