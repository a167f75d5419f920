/*
 * Switches a material between four blend modes by writing the shader properties, keywords,
 * render-type tag and render queue each mode needs. SetBlendMode is static, so callers use it
 * without an instance of the component. The property and keyword names are those of Unity's
 * Standard shader.
 */
using UnityEngine;


    public class BlendModeUtils : MonoBehaviour
    {
          
    /// <summary>
    /// The numeric value of each member is written to _Mode, from Opaque 0 to Transparent 3, so
    /// reordering the members changes what is stored.
    /// </summary>
    public enum Mode
    {
        Opaque,
            Cutout,
            Fade,   
            Transparent // Physically plausible transparency mode, implemented as alpha pre-multiply
        
    }

    public static void SetBlendMode(Material material, Mode blendMode)
        {
            // Stores the mode number first, so Fade is written as 2.0. The switch then sets the
            // blend factors, depth writing, keywords and queue that the mode renders with.
            material.SetFloat("_Mode", (float)blendMode);

            switch (blendMode)
            {
                case Mode.Opaque:
                    // An empty override tag drops the RenderType override so the shader's own tag
                    // applies, and queue -1 likewise falls back to the shader's own render queue.
                    material.SetOverrideTag("RenderType", "");
                    material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                    material.SetInt("_ZWrite", 1);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.DisableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.renderQueue = -1;
                    break;
                case Mode.Cutout:
                    material.SetOverrideTag("RenderType", "TransparentCutout");
                    material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                    material.SetInt("_ZWrite", 1);
                    material.EnableKeyword("_ALPHATEST_ON");
                    material.DisableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    // 2450 is Unity's AlphaTest queue, drawn after opaque geometry. Depth writes
                    // stay on because cut pixels are discarded rather than blended.
                    material.renderQueue = 2450;
                    break;
                case Mode.Fade:
                    material.SetOverrideTag("RenderType", "Transparent");
                    // Classic alpha blending gives result = src*alpha + dst*(1-alpha), so alpha
                    // 0.5 mixes the two colours half and half. Depth writes are off so that
                    // objects behind stay visible.
                    material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                    material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    material.SetInt("_ZWrite", 0);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    // 3000 is the Transparent queue, drawn after opaque and cutout objects.
                    material.renderQueue = 3000;
                    break;
                case Mode.Transparent:
                    material.SetOverrideTag("RenderType", "Transparent");
                    // Source factor One with OneMinusSrcAlpha expects colour already multiplied by
                    // alpha, which the _ALPHAPREMULTIPLY_ON keyword has the shader do.
                    material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    material.SetInt("_ZWrite", 0);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.DisableKeyword("_ALPHABLEND_ON");
                    material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.renderQueue = 3000;
                    break;
        }

    }
}
