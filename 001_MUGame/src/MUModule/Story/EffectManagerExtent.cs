/*
 * Story sub-manager that snapshots scene effects before a story plays and restores them
 * afterwards. The constructor builds a fixed list of three records: depth of field, day and night,
 * and fog. PrePlayStory saves each record whose CheckNeedSave accepts the story, then disables any
 * existing depth-of-field component. AfterPlayStory resumes every record. DofScript gets or
 * creates the DepthOfField component on the engine camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using MUEngine;

namespace MUModule.Story
{
    class EffectManagerExtent : IStorySubManager
    {
        public static EffectManagerExtent Instance { get; private set; }
        static EffectManagerExtent()
        {
            Instance = new EffectManagerExtent();
        }
        public EffectManagerExtent()
        {
            allEffectRecords = new List<BaseRecord>();
            allEffectRecords.Add(new AdvancedDofRecord());
            allEffectRecords.Add(new DayAndNightRecord());
            allEffectRecords.Add(new FogRecord());
        }

        private List<BaseRecord> allEffectRecords;


        public DepthOfField DofScript
        {
            get
            {
                // Requires MURoot.MUCamera to be an MUCameraInstAgent; otherwise mc is null and
                // the next line throws.
                MUCameraInstAgent mc = MURoot.MUCamera as MUCameraInstAgent;
                var script = mc.Camera.gameObject.GetComponent<DepthOfField>();
                if (script == null)
                {
                    // Only a newly added component gets both shaders, near blur and a low sample
                    // count and is left disabled; an existing one is returned unchanged.
                    script = mc.Camera.gameObject.AddComponent<DepthOfField>();
                    var dx11 = Shader.Find("Hidden/Dof/DX11Dof");
                    var dofHDR = Shader.Find("Hidden/Dof/DepthOfFieldHdr");
                    script.dx11BokehShader = dx11;
                    script.dofHdrShader = dofHDR;
                    script.nearBlur = true;
                    script.blurSampleCount = DepthOfField.BlurSampleCount.Low;

                    script.enabled = false;
                }
                return script;
            }

        }

        /// <summary>
        /// Read-only counterpart of DofScript: returns null when the camera has no DepthOfField and
        /// never adds one.
        /// </summary>
        public DepthOfField TryGetDofScript()
        {
            MUCameraInstAgent mc = MURoot.MUCamera as MUCameraInstAgent;
            var script = mc.Camera.gameObject.GetComponent<DepthOfField>();
            return script;
        }

        public void PrePlayStory(MUStory story)
        {
            SaveAllEffectRecords(story);
            // Uses TryGetDofScript, so starting a story never adds the component; it only turns
            // off one that already exists.
            var dof = TryGetDofScript();
            if (dof != null)
            {
                dof.enabled = false;
            }
        }

        private void SaveAllEffectRecords(MUStory story)
        {
            for (int i = 0; i < allEffectRecords.Count; ++i)
            {
                var record = allEffectRecords[i];
                if (record.CheckNeedSave(story) == true)
                {
                    record.Save();
                }
            }
        }

        public void AfterPlayStory(MUStory story)
        {
            ResumeAllEffectRecords();
        }

        /// <summary>
        /// Calls Resume on every record, including those whose CheckNeedSave was false, so what
        /// Resume does without a prior Save is up to each record.
        /// </summary>
        private void ResumeAllEffectRecords()
        {
            for (int i = 0; i < allEffectRecords.Count; ++i)
            {
                allEffectRecords[i].Resume();
            }
        }
    }
}
