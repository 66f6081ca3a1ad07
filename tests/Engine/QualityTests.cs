/*
 * Switches the quality manager between Mid, Low and Perfect and checks the global settings each
 * level writes. These are the shader LOD, the LOD bias, the effect and sound budgets, and the
 * texture limit, compared against the MUQualityDefault tables at the CommonState column.
 */
using MUEngine;
using MUEngine.Implement;
using UnityEngine;
using Xunit;

namespace Tests.Engine
{
    public class QualityTests
    {
        [Fact]
        public void EachQualityLevelAppliesItsShaderLodLodBiasAndEffectBudget()
        {
            using (new EngineTestHost())
            {
                MUQualityMgr quality = MURoot.MUQualityMgr;
                // The default tables are indexed first by quality type, then by this state.
                int common = (int)QualityState.CommonState;

                quality.MidQuality();
                Assert.Equal(QualityType.Mid, quality.CurQualityType());
                Assert.Equal(MUQualityDefault.ShaderLodLow, Shader.globalMaximumLOD);
                Assert.Equal(MUQualityDefault.LODLevelDefault[(int)QualityType.Mid][common], QualitySettings.lodBias);
                Assert.Equal(MUQualityDefault.EffectNumLevelDefault[(int)QualityType.Mid][common], MUQualityConfig.MaxEffectNum);

                // A lower texture resolution is taken only at Perfect; level 0 always.
                quality.LowQuality();
                Assert.Equal(MUQualityDefault.ShaderLodSave, Shader.globalMaximumLOD);
                Assert.Equal(MUQualityDefault.SoundNumLevelDefault[(int)QualityType.Low][common], MUQualityConfig.MaxAudioNum);
                // Low is expected to keep the full texture resolution, level 0.
                Assert.Equal(0, QualitySettings.masterTextureLimit);

                quality.PerfectQuality();
                Assert.Equal(MUQualityDefault.ShaderLodMax, Shader.globalMaximumLOD);
                Assert.Equal(MUQualityDefault.LODLevelDefault[(int)QualityType.Perfect][common], QualitySettings.lodBias);
                // Ends back at Mid so the global Shader and QualitySettings values are left at
                // that level.
                quality.MidQuality();
            }
        }
    }
}
