/*
 * Keeps its components in one list that Update, LateUpdate and deletion all work on. While a tick
 * is running, the mTicking flag turns deletion into marking, so the loop indices stay valid, and
 * RemoveLifeOver sweeps the marked components afterwards. For example, with A, B and C, if A's
 * Update deletes B, then B is only marked, the loop skips it, and it is destroyed after C has run.
 */
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// A component that holds components: adding one sets its Owner and starts it, Update and
    /// LateUpdate tick the enabled ones, and those that are LifeOver are removed and destroyed.
    /// </summary>
    public class ComponentObject : MUBaseComponent
    {
        protected List<MUBaseComponent> mListComponent = new List<MUBaseComponent>();
        /// <summary>
        /// This is true only while Update or LateUpdate walks the list; DelComponent reads it to
        /// decide whether to mark or to remove.
        /// </summary>
        private bool mTicking = false;

        public T AddComponent<T>() where T : MUBaseComponent, new()
        {
            T comp = new T();
            AddComponent(comp);
            return comp;
        }

        public void AddComponent(MUBaseComponent comp)
        {
            comp.Owner = this;
            // Clearing LifeOver lets a component that was marked earlier be added and ticked
            // again.
            comp.LifeOver = false;
            mListComponent.Add(comp);
            // Start runs after the component is already in the list, so GetComponent can find it
            // from inside Start.
            comp.Start();
            // an entity component added after its entity's GameObject loaded gets the load hook at once
            Entity entity = this as Entity;
            if (entity != null && entity.GameObject != null && comp is MUEntityComponent)
            {
                ((MUEntityComponent)comp).OnLoadGameObject();
            }
        }

        public T GetComponent<T>() where T : class
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                MUBaseComponent comp = mListComponent[i];
                if (!comp.LifeOver && comp is T)
                {
                    return comp as T;
                }
            }
            return null;
        }

        public T GetComponent<T>(long guid) where T : class
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                MUBaseComponent comp = mListComponent[i];
                // The first live component with a matching GUID is returned; if it is not a T, the
                // result is null and the search stops there.
                if (comp.GUID == guid && !comp.LifeOver)
                {
                    return comp as T;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> result = new List<T>();
            for (int i = 0; i < mListComponent.Count; i++)
            {
                MUBaseComponent comp = mListComponent[i];
                if (!comp.LifeOver && comp is T)
                {
                    result.Add(comp as T);
                }
            }
            return result.ToArray();
        }

        public void DelComponent(MUBaseComponent comp)
        {
            // Components that are not in this list are ignored, including ones already swept, so
            // deleting the same component twice does nothing.
            if (comp == null || !mListComponent.Contains(comp))
            {
                return;
            }
            if (mTicking)
            {
                // removed by the sweep at the end of the tick
                comp.LifeOver = true;
                return;
            }
            mListComponent.Remove(comp);
            comp.OnDestroy();
        }

        public void DelComponetByID(long guid)
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                // Unlike GetComponent, this also finds components already marked LifeOver.
                if (mListComponent[i].GUID == guid)
                {
                    DelComponent(mListComponent[i]);
                    return;
                }
            }
        }

        public override void Update()
        {
            mTicking = true;
            // components added during the tick start ticking next frame
            int count = mListComponent.Count;
            // The second bound guards against the list shrinking during the loop, which would
            // happen if OnDestroy cleared it.
            for (int i = 0; i < count && i < mListComponent.Count; i++)
            {
                MUBaseComponent comp = mListComponent[i];
                if (comp.Enable && !comp.LifeOver)
                {
                    comp.Update();
                }
            }
            mTicking = false;
            RemoveLifeOver();
        }

        public override void LateUpdate()
        {
            mTicking = true;
            int count = mListComponent.Count;
            for (int i = 0; i < count && i < mListComponent.Count; i++)
            {
                MUBaseComponent comp = mListComponent[i];
                if (comp.Enable && !comp.LifeOver)
                {
                    comp.LateUpdate();
                }
            }
            mTicking = false;
            RemoveLifeOver();
        }

        public override void OnDestroy()
        {
            MUBaseComponent[] all = mListComponent.ToArray();
            // The list is emptied before the components are told, so a DelComponent called from
            // their OnDestroy finds nothing and returns.
            mListComponent.Clear();
            for (int i = 0; i < all.Length; i++)
            {
                all[i].OnDestroy();
            }
        }

        private void RemoveLifeOver()
        {
            // Walking backward keeps the indices not yet visited valid as entries are removed. The
            // bound check covers the case where a component's OnDestroy deletes others.
            for (int i = mListComponent.Count - 1; i >= 0; i--)
            {
                if (i < mListComponent.Count && mListComponent[i].LifeOver)
                {
                    MUBaseComponent comp = mListComponent[i];
                    mListComponent.RemoveAt(i);
                    comp.OnDestroy();
                }
            }
        }
    }
}
