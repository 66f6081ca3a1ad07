/*
 * Places one gate actor in the scene from an ObstacleConfig and shows it open or closed for the
 * current player's flags. The actor starts hidden and loads through its OnLoadResource event.
 * Before its GameObject exists, UpdatePlayerFlag only stores the flag, and the load handler
 * applies it once. Destroy removes the actor from the scene.
 */
using MUEngine;
using MUEngine.Implement;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// 开关门
    /// </summary>
    public class ObstacleItem
    {
        /// <summary>
        /// These must match state names in the actor's Animator, or Play has no state to go to.
        /// </summary>
        private const string OPEN_STATE_NAME = "gate_open";
        private const string CLOSE_STATE_NAME = "gate_close";

        /// <summary>
        /// 缓存的玩家阵营信息，只能用于ActorEntity未加载完成时；
        /// 仅仅用于处理玩家进入地图时，开关门TOTask已经执行过，再执行就晚了的情况
        /// </summary>
        private int? cachedHeroFlag;

        public ObstacleItem(ObstacleConfig config)
        {
            SN = config.SN;
            Flag = config.Flag;
            HideWhenOpen = config.HideWhenOpen;
            InitializeEntity(config);
        }

        public int SN { get; private set; }
        public int Flag { get; private set; }

        /// <summary>
        /// 若为true则是空置，false则是开/关
        /// </summary>
        public bool HideWhenOpen { get; private set; }

        /// <summary>
        /// ActorEntity
        /// </summary>
        public MUActorEntity ActorEntity { get;private set; }


        private void InitializeEntity(ObstacleConfig config) 
        {
            ActorEntity = MURoot.Scene.AddActor(config.ResourceName);
            ActorEntity.Visible = false; //先隐藏

            ActorEntity.Position = config.Position;
            ActorEntity.Rotation = config.Rotation;
            ActorEntity.Scale = config.Scale;

            ActorEntity.OnLoadResource += ActorEntityLoadedHandler;
            ActorEntity.Load();
        }

        public void UpdatePlayerFlag(int newPlayerFlag) 
        {
            // A missing GameObject means the resource is not loaded yet; only the latest flag is
            // kept.
            if (this.ActorEntity == null || this.ActorEntity.GameObject == null)
            {
                this.cachedHeroFlag = newPlayerFlag;
                return;
            }

            // Example: Flag 5 (binary 101) with player flag 4 shares a bit and opens; player flag
            // 2 shares none and stays closed.
            bool isOpen = (this.Flag & newPlayerFlag) != 0 ;

            if(HideWhenOpen)
            {
                this.ActorEntity.Visible = !isOpen;
            }
            else
            {
                this.ActorEntity.Visible = true;
               Animator animator = this.ActorEntity.GameObject.GetComponent<Animator>();
                if(animator != null)
                {
                    string animationStateName = isOpen ? OPEN_STATE_NAME : CLOSE_STATE_NAME;
                    animator.Play(animationStateName);
                }
            }
        }

        public void Destroy()
        {
            MURoot.Scene.DelEntity(this.ActorEntity);
            this.ActorEntity = null;
        }

        private void ActorEntityLoadedHandler()
        {
            // Unsubscribing first makes the handler run only once for each item.
            this.ActorEntity.OnLoadResource -= this.ActorEntityLoadedHandler;
            if (this.cachedHeroFlag.HasValue)
            {
                this.UpdatePlayerFlag(this.cachedHeroFlag.Value);
                this.cachedHeroFlag = null;
            }
        }
    }
}
