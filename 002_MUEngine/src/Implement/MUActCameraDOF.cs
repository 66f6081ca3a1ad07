/*
 * Animates the scene's depth-of-field effect for the duration of an act. OnTrigger looks up the
 * scene's LightFaceEffect, enables depth of field and can aim it at the entity's transform. Each
 * Update then blends two keyframes over DOFTime and writes the focus distance, near and far ranges
 * and blur rate to the effect. OnDestroy turns depth of field off again. Update does nothing until
 * OnTrigger has found an effect.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
namespace MUEngine.Implement
{
    [ObfuscationAttribute(Exclude = true)]
	/// <summary>
	/// 景深
	/// </summary>
    [ActTypeName(ActType.CameraDOF), DisplayName("摄像机景深")]
	internal class MUActCameraDOF : MUActComponent
	{
        #region 数据定义
        /// <summary>
        /// Looked up from MURoot.Scene on the first trigger and kept afterwards; if the scene has
        /// no effect it stays null and Update returns early.
        /// </summary>
        private LightFaceEffect _lightEffect;
        /// <summary>
        /// Seconds since the last trigger, reset in OnTrigger and advanced by Time.deltaTime in
        /// Update.
        /// </summary>
        private float lifeTime;//已持续时间
        /// <summary>
        /// 数据
        /// </summary>
        [DisplayName("近,远,范围,模糊度(1)")]
        public Vector4 DOFFrame1
        {
            get;
            set;
        }
        [DisplayName("近,远,范围,模糊度(2)")]
        public Vector4 DOFFrame2
        {
            get;
            set;
        }
        [DisplayName("时间")]
        public float DOFTime
        {
            get;
            set;
        }
        [DisplayName("施法者为目标")]
        public bool DOFIsTarget
        {
            get;
            set;
        }
        [DisplayName("低配启用")]
        public bool ForceEnable { get; set; }
        #endregion
        
        #region 构造函数
        /// <summary>
        /// 初始化
        /// </summary>
		public MUActCameraDOF()
		{
			
		}
        /// <summary>
        /// 克隆
        /// </summary>
		protected MUActCameraDOF(MUActCameraDOF src)
            : base(src)
		{
            // Only the configured values are copied, so a copy starts without a cached effect and
            // with zero elapsed time.
            DOFFrame1 = src.DOFFrame1;
            DOFFrame2 = src.DOFFrame2;
            DOFTime = src.DOFTime;
            DOFIsTarget = src.DOFIsTarget;
            ForceEnable = src.ForceEnable;
		}

        public override MUActComponent CreateCopy()
        {
            return new MUActCameraDOF(this);
        }
        #endregion

        #region MUActComponent成员
        internal override void OnTrigger()
        {
            base.OnTrigger();

            if (_lightEffect == null)
            {
                _lightEffect = MURoot.Scene.LightFaceEffect;
            }
            if (_lightEffect != null)
            {
                _lightEffect.DOFEnable = true;

                // When DOFIsTarget is false, or the entity has no GameObject, DOFNeedTarget and
                // DOFTarget keep whatever values they already had.
                if (DOFIsTarget && Entity.GameObject != null)
                {
                    _lightEffect.DOFNeedTarget = true;
                    _lightEffect.DOFTarget = Entity.GameObject.transform;
                }
            }
            lifeTime = 0;
        }

        public override void Update()
        {
            base.Update();
            if (_lightEffect == null)
            {
                return;
            }

            lifeTime += Time.deltaTime;


            // A DOFTime of 0 jumps straight to frame 2. Unity's Vector4.Lerp clamps t to 0..1, so
            // once DOFTime has elapsed the value stays at frame 2.
            Vector4 nowValue = Vector4.Lerp(DOFFrame1, DOFFrame2, DOFTime == 0 ? 1 : lifeTime / DOFTime);

            // The focus point is the midpoint of near (x) and far (y). For example, x=2 and y=10
            // give dis=6 and trans1=trans2=4, so with z=1 both ranges are (4, 5).
            var dis = (nowValue.x + nowValue.y) * 0.5f;

            float trans1 = dis - nowValue.x;
            float trans2 = nowValue.y - dis;

            _lightEffect.DOFDistance = dis;
            _lightEffect.DOFNearestDis = new Vector2(trans1, trans1 + nowValue.z);
            _lightEffect.DOFFarthestDis = new Vector2(trans2, trans2 + nowValue.z);

            _lightEffect.DOFMaxBlurRate = nowValue.w;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (_lightEffect != null)
            {
                // Only the enable flag is cleared; the target settings stay on the effect.
                _lightEffect.DOFEnable = false;
            }
        }

        internal override void Pause()
        {
            base.Pause();
        }

        internal override void Restart()
        {
            base.Restart();
        }
        internal override void GetResAsset(HashSet<string> setRes)
        {
            
        }

		internal override void PreLoad()
		{

		}
        #endregion
	}
}
