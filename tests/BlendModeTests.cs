/*
 * Checks that BlendModeUtils.SetBlendMode sets each mode's _Mode float, RenderType tag, blend
 * factors, depth write, keyword and render queue as one consistent set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BlendModeTests
{
    [Fact]
    public void EachModeSetsItsFactorsDepthKeywordAndQueueTogether()
    {
        // One material serves every mode, so each call must overwrite or clear whatever the
        // previous mode left on it.
        var material = new Material();
        // Factors follow the stub BlendMode enum (1 One, 0 Zero, 5 SrcAlpha, 10 OneMinusSrcAlpha);
        // Opaque comes last to prove the earlier transparent settings are undone.
        var modes = new[]
        {
            (BlendModeUtils.Mode.Cutout, "TransparentCutout", 1, 0, 1, "_ALPHATEST_ON", 2450),
            (BlendModeUtils.Mode.Fade, "Transparent", 5, 10, 0, "_ALPHABLEND_ON", 3000),
            (BlendModeUtils.Mode.Transparent, "Transparent", 1, 10, 0, "_ALPHAPREMULTIPLY_ON", 3000),
            (BlendModeUtils.Mode.Opaque, "", 1, 0, 1, null, -1),
        };
        foreach (var (mode, tag, src, dst, zWrite, keyword, queue) in modes)
        {
            BlendModeUtils.SetBlendMode(material, mode);
            Assert.Equal((float)mode, material.GetFloat("_Mode"));
            Assert.Equal(tag, material.GetTag("RenderType", false));
            Assert.Equal((src, dst, zWrite), (material.GetInt("_SrcBlend"), material.GetInt("_DstBlend"), material.GetInt("_ZWrite")));
            var keywords = new[] { "_ALPHATEST_ON", "_ALPHABLEND_ON", "_ALPHAPREMULTIPLY_ON" };
            // SingleOrDefault throws if two of the keywords are on, so at most one may be enabled;
            // null means none is.
            Assert.Equal(keyword, keywords.Where(material.IsKeywordEnabled).SingleOrDefault());
            Assert.Equal(queue, material.renderQueue);
        }
    }
}
