/*
 * Base class for components attached to an entity: it exposes the owner as an Entity and gives
 * subclasses a hook that is called when the entity's game object has loaded. The static helpers
 * get or create a component and toggle its Enable flag.
 */
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    public class MUEntityComponent : MUBaseComponent
	{
        internal virtual void OnLoadGameObject ()
        {
        }

        internal MUEngine.Entity Entity
        {
            get
            {
                // Null when the owner isn't an Entity.
                return base.Owner as MUEngine.Entity;
            }
        }

        /// <summary>
        /// Empty and doesn't call the base, so subclasses that call base.OnDestroy stop here.
        /// </summary>
        public override void OnDestroy()
        {
        }

        /// <summary>
        /// 获取对象的某个组件 如果不存在 则创建
        /// </summary>
        static internal T Add<T>(MUEngine.Entity obj) where T : MUEntityComponent, new()
        {
            // 如果已经有了则不进行第二次创建
            T temp = obj.GetComponent<T>();
            if (temp == null)
            {
                temp = obj.AddComponent<T>();
            }
            return temp;
        }

        static internal void EnableComponent<T>(MUEngine.Entity obj, bool bEnable) where T : MUEntityComponent, new()
        {
            // Enabling creates the component when it is missing; disabling never creates one.
            if (bEnable)
            {
                // 如果已经有了则不进行第二次创建
                T temp = MUEntityComponent.Add<T>(obj);
                temp.Enable = bEnable;
            }
            else
            {
                T temp = obj.GetComponent<T>();
                if (temp != null)
                {
                    temp.Enable = bEnable;
                }
            }
        }

    }
}
