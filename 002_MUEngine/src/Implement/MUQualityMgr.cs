/*
 * Tunes rendering load from the measured frame rate. Update samples FPS every 5 seconds and hands
 * it to CheckState, a small state machine over QualityTestState that steps CurQualityState down
 * while FPS stays under 25 and back up once it recovers. Each CurQualityState change looks up
 * MUQualityDefault tables by Quality and state to set LOD bias and the effect and audio limits. A
 * sustained FPS under 15 raises QualityWarning once per Quality value, and the caller answers
 * through FinishWarning. The preset methods set Quality, shader LOD, texture limit and tables, and
 * reset the state to common.
 */
using System;
using UnityEngine;

namespace MUEngine.Implement
{
    public class MUQualityMgr
	{
        /// <summary>
        /// Raised by WarningFps on sustained low frame rate. It fires again only after Quality
        /// changes.
        /// </summary>
        public Action QualityWarning;
        private QualityState _curQualityState = QualityState.CommonState;
        
        private float _curRatio;
        private QualityType mQuality = QualityType.High;
        private QualityType _warningType = QualityType.High;

        private float _currentFPS = 0.0f;
        private float _lowFpsTime = 0.0f;
        private float _lastUpdateTime = 0.0f;
        private float _lastUpdateFPSTime = 0.0f;
        private int _lastUpdateFrameCount = 0;
        /// <summary>
        /// Time of the last step or FPS recovery; the 10 s and 30 s waits in CheckState count from
        /// here.
        /// </summary>
        private float _lastSetTime = 0.0f;
        /// <summary>
        /// Start of the current run of FPS under 15; any sample at or above 15 moves it forward.
        /// </summary>
        private float _lastCheckWarningTime = 0.0f;
        private float _lastWarnTime;
        private QualityTestState _curTestState = QualityTestState.TestState;
        private bool bWarning = false;
        public void SetAliasing(int level)
        {
            QualitySettings.antiAliasing = level;
        }

        public QualityState CurQualityState
        {
            get
            {
                return _curQualityState;
            }
            set 
            {
                // Values outside 0..3 are dropped, so a step down from 0 or up from 3 in
                // CheckState leaves the state unchanged.
                if((int)value < 0 || (int)value > 3)
                {
                    return;
                }
                if(value == _curQualityState)
                {
                    return;
                }

                // Leaving the common state at Perfect quality lowers the texture limit to 1 before
                // the tables are applied.
                if (_curQualityState == QualityState.CommonState && Quality == QualityType.Perfect)
                {
                    setTexture(1);
                }
                _curQualityState = value;
                setRatio();
            }
        }

        private void setRatio()
        {
            // Each table is indexed first by Quality, then by state, so both must be set before
            // this runs.
            QualitySettings.lodBias = MUQualityDefault.LODLevelDefault[((int)Quality)][(int)_curQualityState];
            MUQualityConfig.MaxEffectNum = MUQualityDefault.EffectNumLevelDefault[((int)Quality)][(int)_curQualityState];
            MUQualityConfig.MaxAudioNum = MUQualityDefault.SoundNumLevelDefault[((int)Quality)][(int)_curQualityState];
        }

		private void setShaderLod(int value)
		{
			if(value != Shader.globalMaximumLOD)
			{
				Shader.globalMaximumLOD = value;
			}
		}

		private void setTexture(int level)
		{
			float value = QualitySettings.masterTextureLimit;
            // Already at the requested limit, so nothing is written.
            if(value == level)
            {
                return;
            }
			// A limit above 0 is applied only at Perfect quality; level 0 is always applied.
			if(level > 0 && Quality != QualityType.Perfect)
			{
			}
			else
			{
				QualitySettings.masterTextureLimit = level;
			}
		}

        public void Update()
        {
            _updateTime();
        }

        private bool _updateTime()
        {
            // Worked example: 150 frames counted over 5.0 s of real time gives 30 FPS. The first
            // sample comes 5 s after startup and counts frames from 0.
            float deltaTime = Time.realtimeSinceStartup - this._lastUpdateFPSTime;
            if (deltaTime >= 5.0f)
            {
                this._lastUpdateFPSTime = Time.realtimeSinceStartup;
                int frames = Time.frameCount - this._lastUpdateFrameCount;
                this._lastUpdateFrameCount = Time.frameCount;
                _currentFPS = (float)(frames) / deltaTime;

                CheckState();
            }
            return true;
        }

        public void FinishWarning(bool value)
        {
            // Accepting the warning puts the state back to common by assigning the field, so
            // setRatio is not run here, and restarts the step timer.
            if (value)
            {
                if ((int)_warningType == (int)(QualityType.Perfect))
                {
                    setShaderLod(MUQualityDefault.ShaderLodSave);
                }
                _curQualityState = QualityState.CommonState;
                _lastSetTime = Time.realtimeSinceStartup;
            }
        }

        private void WarningFps()
        {
            float time = Time.realtimeSinceStartup;
            // Needs a subscriber, and stays silent while bWarning is set until the Quality setter
            // clears it.
            if (QualityWarning != null && false == bWarning)
            {
                bWarning = true;
                _warningType = Quality;
                QualityWarning.Invoke();
                _lastWarnTime = Time.realtimeSinceStartup;
            }
        }

        private void CheckState()
        {
            float time = Time.realtimeSinceStartup;
            // With FPS under 15 in the common state for over 20 s, this warns and returns,
            // skipping the step logic. At Perfect quality it only returns. Sampling every 5 s,
            // this first triggers on the fifth low sample.
            if (_currentFPS < 15.0f && _curQualityState == QualityState.CommonState)
            {
                if (time - _lastCheckWarningTime > 20.0f)
                {
                    if (Quality != QualityType.Perfect)
                    {
                        WarningFps();
                        _lastCheckWarningTime = time;
                    }
                    return;
                }
            }
            else
            {
                _lastCheckWarningTime = time;
            }

            switch (_curTestState)
            {
                case QualityTestState.TestState:
                    {
                        // In TestState, more than 10 s under 25 FPS moves to LowState and drops
                        // one step.
                        if (_currentFPS < 25.0f)
                        {
                            if (time - _lastSetTime > 10.0f)
                            {
                                _curTestState = QualityTestState.LowState;
                                _lastSetTime = time;
                                CurQualityState = (QualityState)((int)_curQualityState - 1);
                            }
                        }
                        else
                        {
                            _lastSetTime = time;
                        }
                    }
                    break;

                case QualityTestState.LowState:
                    {
                        if (_currentFPS < 25.0f)
                        {
                            float value = time - _lastSetTime;
                            if (value > 10.0f)
                            {
                                // At state 1 or below, further drops wait until 30 s have passed
                                // instead of 10.
                                if ((int)_curQualityState <= 1 && value < 30.0f)
                                {
                                    return;
                                }
                                CurQualityState = (QualityState)((int)_curQualityState - 1);
                                _lastSetTime = time;
                            }
                        }
                        else
                        {
                            // FPS recovered, so start climbing back.
                            _lastSetTime = time;
                            _curTestState = QualityTestState.UpState;
                        }
                    }
                    break;

                case QualityTestState.UpState:
                    {
                        // Each further 10 s at 25 FPS or more raises one step. Reaching common
                        // returns to TestState, and falling back under 25 returns to LowState.
                        if (_currentFPS >= 25.0f)
                        {
                            if (time - _lastSetTime > 10.0f)
                            {
                                _lastSetTime = time;
                                CurQualityState = (QualityState)((int)_curQualityState + 1);

                                if (_curQualityState == QualityState.CommonState)
                                {
                                    _curTestState = QualityTestState.TestState;
                                }
                            }
                        }
                        else
                        {
                            _curTestState = QualityTestState.LowState;
                            _lastSetTime = time;
                        }
                    }
                    break;
            }
        }

        private void _LodUpdate()
        {

        }

        public QualityType Quality
        {
            get
            {
                return mQuality;
            }
            internal set
            {
                // A real change re-arms the low-FPS warning.
                if(mQuality != value)
                {
                    bWarning = false;
                }
                mQuality = value;
            }
        }

        public void PerfectQuality()
        {
            // Quality is set first so the state setter and setTexture see the new value. setRatio
            // is called at the end because the state setter returns early when the state is
            // already common.
            Quality = QualityType.Perfect;
            CurQualityState = QualityState.CommonState;
            setShaderLod(MUQualityDefault.ShaderLodMax);
            // The hero, when present, recomputes its shadow level for the new quality.
            Entity hero = MURoot.Scene.Hero;
            if(hero != null)
            {
                 hero.RefreshShadowLevel();
            }
            setTexture(0);
            setRatio();
        }

        public void HeightQuality()
        {
            Quality = QualityType.High;
            CurQualityState = QualityState.CommonState;
            setShaderLod(MUQualityDefault.ShaderLodMid);
            Entity hero = MURoot.Scene.Hero;
            if (hero != null)
            {
                hero.RefreshShadowLevel();
            }
            setTexture(0);
            setRatio();
        }
		public void MidQuality()
		{
			Quality = QualityType.Mid;
			CurQualityState = QualityState.CommonState;
			setShaderLod(MUQualityDefault.ShaderLodLow);
			Entity hero = MURoot.Scene.Hero;
			if(hero != null)
			{
                hero.RefreshShadowLevel();
			}
			setTexture(0);
			setRatio();
		}

		public void LowQuality() 
		{
			Quality = QualityType.Low;
            CurQualityState = QualityState.CommonState;
			setShaderLod(MUQualityDefault.ShaderLodSave);
            Entity hero = MURoot.Scene.Hero;
            if (hero != null)
            {
                hero.RefreshShadowLevel();
            }
			setTexture(1);
			setRatio();
		}

        public void ResetScreenRatio()
        {
            // Passes the current quality to MUQualityConfig.
            MUQualityConfig.ResetScreenRatio(mQuality);
        }

        public QualityType CurQualityType()
        {
            return mQuality;
        }

        bool hasChacked = false;
        bool canCache = false;
        public bool CanCacheObject
        {
            get 
            {
                if(!hasChacked)
                {
                    // SystemInfo.systemMemorySize is in megabytes, so this needs more than 600 MB.
                    canCache = SystemInfo.systemMemorySize > 600;
                }
                return canCache;
            }
        }
	}
}
