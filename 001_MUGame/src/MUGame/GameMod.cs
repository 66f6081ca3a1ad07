/*
 * Manages two camera post effects: a depth-of-field component on the main camera, and a colour
 * lookup texture applied through the scene's light-face effect. Depth of field is switched by
 * EnableDof or LuaEnableDof. Once the Lua path has set a value, EnableDof is ignored. Both go
 * through SetDof, which wraps RealSetDof to create or destroy the component. When the on/off state
 * actually flips, SetDof also moves the render queues of certain alpha-blended materials.
 * SetLutify either requests a lookup texture asynchronously, applied in OnLoadLutify, or falls
 * back to SetDefaultLutify.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;
using MUEngine;
using MUEngine.Implement;
using UnityStandardAssets.ImageEffects;
using EngineModule;
using TerrainX;

namespace MUGame
{
    public class GameMod : MUModule, IGameMod
    {
        /// <summary>
        /// Settings for the default lookup texture. SetDefaultLutify reads Enable, Blend and
        /// LookupTexture.
        /// </summary>
        public class LutifyParam
        {
            public Texture2D LookupTexture;
            public bool Enable;
            public float Blend;
            /// <summary>
            /// True while a named lookup texture is requested or applied. OnLoadLutify drops a
            /// loaded texture if this was cleared in the meantime.
            /// </summary>
            public bool UseLutify;
            public bool ForceCompatibility;
            public FilterMode LutFiltering = FilterMode.Bilinear;
        }

        static GameMod _Instance = null;
        /// <summary>
        /// Built lazily on first read; later reads return the same object.
        /// </summary>
        static public GameMod Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new GameMod();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Component added to the camera by RealSetDof, or null when depth of field is off.
        /// RealSetDof alone creates and destroys it.
        /// </summary>
        DepthOfField mDof;
        LutifyParam mLutifyParam = new LutifyParam();
		/// <summary>
		/// Stays -1 until LuaEnableDof is called, then holds its last argument and blocks
		/// EnableDof. Only 0 and 1 change the effect.
		/// </summary>
		int mLuaDof = -1; 
        public void LateUpdate()
        {
            AnimalsMod.SetTarget();
		}
		/// <summary>
		/// Whether the effect was enabled just before the latest SetDof call; SetDof uses it to
		/// choose the queue direction.
		/// </summary>
		bool lastFrameIsDof = false;
        public void OnEnterScene()
        {
            mLutifyParam.Enable = false;
            mLutifyParam.UseLutify = false;
        }

        public void LookAt(Entity entity)
        {
            // Looks the component up on the camera instead of using mDof, so it also refocuses a
            // component added elsewhere. Nothing happens when the camera has none.
            DepthOfField tempDOF = MURoot.MUCamera.Camera.gameObject.GetComponent<DepthOfField>();
            if (tempDOF != null && entity.GameObject != null)
            {
                tempDOF.FocalTransform = entity.GameObject.transform;
            }
        }

        public void EnableDof(bool enable)
        {
            // Lua has taken control of depth of field, so requests from this path are ignored.
            if(mLuaDof != -1)
            {
                return;
            }
            SetDof(enable,false);
        }
        public void LuaEnableDof(int enable)
        {
            // Repeating the current state does not toggle the effect. Repeating 1 only refreshes
            // the UI through ReLoadUI.
            if(mLuaDof == enable)
            {
                if(mLuaDof == 1)
                {
                    ReLoadUI();
                }
                return;
            }
            // Values other than 0 and 1 are stored, which still blocks EnableDof, but they leave
            // the effect as it is.
            mLuaDof = enable;
            if(mLuaDof == 0)
            {
                SetDof(false, false);
            }
            else if(mLuaDof == 1)
            {
                SetDof(true, false);
            }
        }
        public void ReLoadUI()
        {
            if(mDof!=null&&mDof.enabled)
            {
                mDof.ReLoadUI();
            }
        }

        void setDofParam()
        {
            if (mDof == null)
            {
                return;
            }
            Shader dbShader = Shader.Find("Hidden/Dof/DX11Dof");
            Shader dofHdrShader = Shader.Find("Hidden/Dof/DepthOfFieldHdr");

            mDof.dx11BokehShader = dbShader;
            mDof.dofHdrShader = dofHdrShader;
            mDof.aperture = 0.6f;
            mDof.nearBlur = false;
            mDof.blurSampleCount = DepthOfField.BlurSampleCount.Low;
            // Callers reach this only after checking that LookAtTarget is not null. A target whose
            // object is still loading is left without a focus until LookAt gives it one.
            mDof.FocalTransform = MURoot.MUCamera.LookAtTarget.GameObject != null ? MURoot.MUCamera.LookAtTarget.GameObject.transform : null;

            mDof.IsNearBlur = false;
            mDof.IsAutoComputeTarget = true;
            mDof.IsUiDOF = true;     
        }

		void SetDof(bool enable,bool force)
		{
			// The state is sampled before and after so queues are rewritten only on a real
			// transition. For example, enabling an already running effect returns early in
			// RealSetDof, so both samples match and nothing is scanned.
			lastFrameIsDof = mDof ==null?false:mDof.enabled;
			RealSetDof (enable, force);
			bool curframeIsDof = mDof ==null?false:mDof.enabled;
			if (curframeIsDof != lastFrameIsDof) {
				// Turning the effect off always restores the queues, even once the target is gone.
				if (lastFrameIsDof || MURoot.MUCamera.LookAtTarget != null) {
					// A full scene scan of loaded renderers, run only when the effect's state
					// changes.
					Renderer[] allRenderers = GameObject.FindObjectsOfType(typeof(Renderer)) as Renderer[];
					foreach (Renderer r in allRenderers) {
			
						if (r == null) {
							continue;
						}
						// The shared material is edited, so the new queue applies to every
						// renderer using that material asset.
						Material mat = r.sharedMaterial;
						if (mat == null) {
							continue;
						}
						Shader shader = mat.shader;
						if (shader == null) {
							continue;
						}
						// Only materials on these two shaders move: to the Geometry queue when the
						// effect turns on, and back to Transparent when it turns off.
						if (shader.name == "GOE/AlphaBlend(unlit)" || shader.name == "GOE/PBRAlphaBlendNoLOD") {
							// 皇宫场景开dof会有bug
							if (mat.name.ToLower ().Contains ("huanggong")) {

							} else {
								if (lastFrameIsDof) {
									// 关闭dof之后
									mat.renderQueue = ((int)RenderQueue.Transparent);		
								} else {
									// 开启dof之后
									mat.renderQueue = ((int)RenderQueue.Geometry);									
								}
							}
						}
					}
				}
			}
		}

		void RealSetDof(bool enable,bool force)
        {
            // Both the request and a look-at target are needed. Enabling with no target falls to
            // the else branch and removes the component.
            if (enable && MURoot.MUCamera.LookAtTarget!=null)
            {
				// A disabled component left on the camera is destroyed and rebuilt with fresh
				// parameters. An enabled one means the effect is already on, so the method
				// returns.
				if(mDof==null)
				mDof = MURoot.MUCamera.Camera.gameObject.GetComponent<DepthOfField>();
				if(mDof!=null)
				{
					if (!mDof.enabled)

					{
						GameObject.Destroy(mDof);
						mDof=null;
					}
					else
						return;
				}
                if (mDof == null)
                {
					LightFaceEffect lEffect = MURoot.Scene.LightFaceEffect;
					// Callers in this class always pass force as false, so the effect is only
					// created when the light-face effect is absent or at Normal quality.
					if (lEffect != null && force == false) 
					{
						if (lEffect.TerrainXQulity != TerrainXQualityLevel.Normal)
							return;
					}
                    mDof = MURoot.MUCamera.Camera.gameObject.AddComponent<DepthOfField>();
                    setDofParam();
                    mDof.enabled = true;
                }
                else
                {
                    if (mDof.FocalTransform == null)
                    {
                        setDofParam();
                    }
                    if (MURoot.MUCamera.LookAtTarget.GameObject != null && mDof.FocalTransform != MURoot.MUCamera.LookAtTarget.GameObject.transform)
                    {
                        mDof.FocalTransform = MURoot.MUCamera.LookAtTarget.GameObject.transform;
                    }

                    mDof.enabled = true;

                }
            }
            else
            {
                // Turning off removes the component rather than disabling it, so the next enable
                // builds and configures a new one.
                if (mDof != null)
                {
                    GameObject.Destroy(mDof);
                    mDof = null;
                }
            }         
        }

        public void SetLutify(string texName)
        {
            // An empty name clears a requested texture. If none was requested, nothing changes.
            if (texName == string.Empty)
            {
                if (mLutifyParam.UseLutify)
                {
                    mLutifyParam.UseLutify = false;
                    SetDefaultLutify();
                }
            }
            else
            {
                mLutifyParam.UseLutify = true;
                // The texture arrives later through OnLoadLutify. UseLutify is set first so that
                // the callback accepts it.
                MURoot.ResMgr.GetAsset(texName, OnLoadLutify);
            }
        }

        void SetDefaultLutify()
        {
            LightFaceEffect lEffect = MURoot.Scene.LightFaceEffect;
            if (lEffect == null)
            {
                return;
            }

            // With Enable false, the lookup effect is switched off.
            if (!mLutifyParam.Enable)
            {
                lEffect.LutifyEnable = false;
                return;
            }

            lEffect.LutifyBlend = mLutifyParam.Blend;
            lEffect.LutifyTexture = mLutifyParam.LookupTexture;

            // Anisotropic filtering is turned off and bilinear filtering is set on the texture
            // itself, so every user of that texture sees these settings.
            lEffect.LutifyTexture.anisoLevel = 0;
            lEffect.LutifyTexture.filterMode = FilterMode.Bilinear;

            lEffect.LutifyEnable = true;
        }

        void OnLoadLutify(string name, UnityEngine.Object obj)
        {
            // If an empty name cleared the request after it was made, this load arrives too late
            // and is ignored.
            if (!mLutifyParam.UseLutify)
            {
                return;
            }

            LightFaceEffect lEffect = MURoot.Scene.LightFaceEffect;
            if (lEffect == null)
            {
                return;
            }

            // A loaded texture is applied at full strength, unlike the default texture, which uses
            // Blend.
            lEffect.LutifyBlend = 1.0f;
            lEffect.LutifyTexture = obj as Texture2D;

            lEffect.LutifyTexture.anisoLevel = 0;
            lEffect.LutifyTexture.filterMode = FilterMode.Bilinear;

            lEffect.LutifyEnable = true;
        }
    }
}
