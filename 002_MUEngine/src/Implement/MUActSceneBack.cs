/*
 * Act that blanks the scene behind a solid colour while it runs. On trigger it saves the scene
 * camera's background colour, clear flags and culling mask, then switches to a solid Color
 * background with an empty mask and calls the camera wrapper for two layers. OnDestroy puts the
 * three saved values back.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true), ActTypeName(ActType.SceneBlack), DisplayName("场景压黑")]
    class MUActSceneBack : MUActComponent
    {
        private Camera mCamera = null;

        /// <summary>
        /// 相机默认的layer
        /// </summary>
        private int mDefaultLayer = 0;
        
        /// <summary>
        /// These defaults only hold until OnTrigger captures the camera's real values.
        /// </summary>
        private Color mDefaultColor = Color.black;
        private CameraClearFlags mDefaultFlags = CameraClearFlags.Skybox;
        private Color mColor = Color.black;
        [DisplayName("颜色")]
        public Color Color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        private bool mHideOtherRole = true;

        [DisplayName("是否隐藏其它角色")]
        public bool HideOtherRole
        {
            get { return mHideOtherRole; }
            set { mHideOtherRole = value; }
        }

        public MUActSceneBack():base()
        {

        }
        protected MUActSceneBack(MUActSceneBack src)
            : base(src)
        {
            Color = src.Color;
            HideOtherRole = src.HideOtherRole;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActSceneBack(this);
        }
        internal override void OnTrigger()
        {
            base.OnTrigger();
            mCamera = Entity.Scene.Camera.Camera;
            mDefaultColor = mCamera.backgroundColor;
            mDefaultFlags = mCamera.clearFlags;
            mDefaultLayer = mCamera.cullingMask;
            mCamera.backgroundColor = Color;
            mCamera.clearFlags = CameraClearFlags.SolidColor;
            // A mask of 0 culls every layer before the two calls below pass layers 28 and 29 with
            // true.
            mCamera.cullingMask = 0;

            Entity.Scene.Camera.SetCullingMask(28, true);
            Entity.Scene.Camera.SetCullingMask(29, true);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // If the act never triggered, nothing was saved, so the camera is left as it is.
            if (mCamera == null)
                return;
            mCamera.clearFlags = mDefaultFlags;
            mCamera.backgroundColor = mDefaultColor;
            mCamera.cullingMask = mDefaultLayer;
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }
    }
}
