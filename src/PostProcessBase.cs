/*
 * Base for image effects: Start disables the component when image effects or the shader are
 * unsupported, or the shader is unassigned. The material property lazily builds one hidden,
 * unsaved Material from shader, and OnDisable destroys it. A later access rebuilds it, because a
 * destroyed Material compares equal to null.
 */
using UnityEngine;

[AddComponentMenu("")] // Hide in menu
public class PostProcessBase : MonoBehaviour {
    public Shader shader;                /// Primary Cached Shader

    private Material m_Material;         /// Primary Cached Material

    // Material instantiated per Shader

    protected Material material {
        get {
            if (m_Material == null) {
                m_Material = new Material(shader);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    protected void Start () {
        if ( !SystemInfo.supportsImageEffects ) {
            enabled = false;
            return;
        }
        if (!shader || !shader.isSupported)
        enabled = false;
    }

    protected void OnDisable() {
        if ( m_Material ) {
            DestroyImmediate( m_Material );
        }
    }
}
