/*
 * Manages the children of a LayoutGroup as an indexed list of item widgets, cloned from an
 * inactive child named Template and recycled through a pool. A removed item is disposed and, if
 * the pool takes it, hidden and parked under an inactive holder object inside the container.
 * AddChild draws from the pool before cloning the template. Index access uses a cached list of
 * active children, rebuilt only after an add or remove marks it dirty. EnsureSize grows or shrinks
 * the list to a count, and OnShow can empty it first.
 */
using System.Collections.Generic;
using GOGUI;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace MUGame {
    public class GameGrid : GameUIComponent {
        public const string TEMPLATE = "Template";
        public const string POOLOBJECT = "pool";
        /// <summary>
        /// Found only when the container's first child is named Template; it is deactivated so it
        /// never counts as an item.
        /// </summary>
        private GameObject template;

        private MemoryPool<GameUIComponent> childPool = new MemoryPool<GameUIComponent>(200);
        private Transform poolTransform;
        private LayoutGroup _uiTile;

        private List<Transform> childList = new List<Transform>();
        /// <summary>
        /// Starts false, so ChildCount reports 0 until the first add or remove.
        /// </summary>
        private bool childListDirty;


        protected virtual Transform ContainerTransform {
            get {
                return _uiTile.transform;
            }
        }
        public bool ClearChildWhenShow { get; set; }

        public int ChildCount {
            get {
                // Rebuilds in sibling order, skipping the pool holder by reference and inactive
                // objects such as the template.
                if (childListDirty) {
                    childListDirty = false;
                    childList.Clear();
                    for (int i = 0; i < ContainerTransform.childCount; i++) {
                        Transform tfm = ContainerTransform.GetChild(i);
                        if (tfm == poolTransform) {
                            continue;
                        }
                        if (!tfm.gameObject.activeSelf) {
                            continue;
                        }
                        childList.Add(tfm);
                    }
                }

                return childList.Count;
            }
        }

        protected override void OnInit() {
            base.OnInit();

            _uiTile = GetComponent<LayoutGroup>();

            if (ContainerTransform.childCount > 0) {
                Transform tfm = ContainerTransform.GetChild(0);
                if (tfm != null && tfm.name == TEMPLATE) {
                    template = tfm.gameObject;
                    tfm.gameObject.SetActive(false);
                }
            }

            // The holder is inactive, so children parked under it are hidden along with it.
            GameObject obj = new GameObject();
            obj.name = "pool_" + gameObject.name;
            obj.SetActive(false);
            poolTransform = obj.transform;
            poolTransform.parent = ContainerTransform;
        }

        public override void OnShow(object param) {
            base.OnShow(param);
            if (ClearChildWhenShow) {
                Clear();
            }
        }

        public override void Dispose() {
            base.Dispose();
            childPool.Dispose();
        }

        protected GameUIComponent DisposeChild(GameObject child) {
            // The cache is marked dirty whether the child ends up pooled or destroyed.
            GameUIComponent com = child.ToGameUIComponent();
            if (null != com) {
                com.Dispose();
            }

            childListDirty = true;

            // SetParent keeps the world position by default, so local scale and position are saved
            // and restored. If the pool refuses, the object is destroyed and the disposed
            // component is still returned.
            if (childPool.Free(com)) {
                if (com != null) {
                    com.Visible = false;
                }
                else {
                    child.SetActive(false);
                }
                Vector3 sca  = child.transform.localScale;
                Vector3 pos = child.transform.localPosition;
                child.transform.SetParent(poolTransform);
                child.transform.localScale = sca;
                child.transform.localPosition = pos;

                return com;
            }

            DestroyImmediate(child);

            return com;
        }

        protected GameObject AddChild() {
            GameObject child = null;
            // A pooled item goes back under the container with its scale and anchored position
            // restored. With none pooled, the template is cloned and activated, since the template
            // itself is inactive.
            GameUIComponent com = childPool.Alloc();
            if (com != null) {
                child = com.gameObject;
                Vector3 sca = com.Widget.localScale;
                Vector3 pos = com.Widget.anchoredPosition3D;
                com.Widget.SetParent(ContainerTransform);
                com.Widget.localScale = sca;
                com.Widget.anchoredPosition3D = pos;
                com.FromPool = true;
                com.Visible = true;
            }

            if (child == null) {
                child = GOGUITools.AddChild(ContainerTransform.gameObject, template);
                child.SetActive(true);
            }

            childListDirty = true;
            return child;
        }

        /// <summary>
        /// idx must be below ChildCount; otherwise tfm is null and the next line throws.
        /// </summary>
        public T Make<T>(int idx) where T : GameUIComponent, new() {
            Transform tfm = GetChildByIndex(idx);
            T com = Make<T>(tfm.gameObject);
            EventTriggerListener evt = EventTriggerListener.Get(com.gameObject);
            evt.parameter = com;
            return com;
        }

        public virtual T AddChild<T>() where T: GameUIComponent, new() {
            GameObject obj = AddChild();
            // A child already holding a T is returned as is; otherwise a new T is made on it and
            // set as its listener parameter.
            T com = obj.ToGameUIComponent() as T;
            if (null != com) {
                return com;
            }
            
            com = Make<T>(obj);

            EventTriggerListener tmp = EventTriggerListener.Get(obj);
            tmp.parameter = com;

            return com;
        }

        public T GetChild<T>(int idx) where T : GameUIComponent {
            Transform chd = GetChildByIndex(idx);
            if (null != chd) {
                return chd.gameObject.ToGameUIComponent<T>();
            }
            return null;
        }
        
        public void Clear() {
            // ChildCount is re-read each pass because every removal marks the cache dirty.
            while (ChildCount > 0) {
                RemoveChild(0);
            }
        }

        public virtual T RemoveChild<T>(int idx) where T : GameUIComponent {
            return RemoveChild(idx) as T;
        }

        private GameUIComponent RemoveChild(int idx) {
            Transform tfm = GetChildByIndex(idx);
            if (!tfm) {
                return null;
            }

            return DisposeChild(tfm.gameObject);
        }

        protected virtual Transform GetChildByIndex(int idx) {
            if (ChildCount > idx) {
                return childList[idx];
            }
            return null;
        }

        /// <summary>
        /// Shrinking removes index 0, so the last children survive; for example, 5 children and a
        /// count of 3 remove the first two.
        /// </summary>
        public virtual void EnsureSize<T>(int count) where T : GameUIComponent, new() {
            int cn = ChildCount;
            if (cn < count) {
                int cha = count - cn;
                for (int i = 0; i < cha; i++) {
                    AddChild<T>();
                }
            }
            else {
                int moreCount = cn - count;
                for (int i = 0; i < moreCount; i++) {
                    RemoveChild<T>(0);
                }
            }
        }

        public GameUIComponent[] LEnsureSize(int count) {
            GameUIComponent[] com = new GameUIComponent[count];
            EnsureSize<GameUIComponent>(count);
            for (int i = 0; i < count; i++) {
                com[i] = GetChild<GameUIComponent>(i);
            }
            return com;
        }
    }
}
