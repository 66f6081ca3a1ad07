/*
 * Tracks child entities attached to the owning entity. They are either created in its scene or
 * passed in, and are parented to a given transform, a named bind point or the owner's own
 * transform. Each one takes the owner's render-visibility mask. Bind-point names are stored on
 * each attachment, so OnLoadRes can re-parent them to fresh bind points. Removal either deletes
 * the entity or just detaches and hides it; lookups and walkers scan the list in insertion order.
 */
using MUEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class MUEntityAttachComponent : MUEntityComponent
    {
        protected List<Entity> mAttaches = new List<Entity>();

        /// <summary>
        /// Creates a new entity in the owner's scene with the owner's layer; a null transform means
        /// it is parented to the owner itself.
        /// </summary>
        public Entity AddAttach(string name, Transform tm)
        {
            Entity att = Entity.Scene.AddEntity(name);     
            att.Layer = Entity.Layer;
            if (tm == null){
                att.Parent = Entity.Transform;
            }
            else{
                att.Parent = tm;
            }
            int mask = Entity.GetRenderVisibleMask();
            att.SetRenderVisibleWithWholeFlag(mask);
            mAttaches.Add(att);
            return att;
        }

        public Entity AddAttach(string name, string bd)
        {
            // If the bind point is not found, the overload above falls back to the owner's
            // transform.
            Transform tm = Entity.GetBindPoint(bd);
            Entity att = AddAttach(name, tm);
            att.AttacheBDName = bd;
            return att;
        }

        public void AddAttach(Entity attach, Transform tm)
        {
            // Unlike the creating overload, a null tm is used as is and the layer is not copied.
            // The local position and rotation are zeroed so it sits exactly on tm.
            attach.Parent = tm;
            attach.GameObject.transform.localPosition = Vector3.zero;
            attach.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            attach.Visible = true;
            int mask = Entity.GetRenderVisibleMask();
            attach.SetRenderVisibleWithWholeFlag(mask);
            mAttaches.Add(attach);            
        }

        public void AddAttach(Entity attach, string bd)
        {
            Transform tm = Entity.GetBindPoint(bd);
            // Sets the name before parenting, so OnLoadRes can find the bind point again later.
            attach.AttacheBDName = bd;
            AddAttach(attach, tm);
        }

        public void RemoveAttach(Entity attach, bool noDelete = false)
        {
            // noDelete keeps the entity alive but unparented and hidden; otherwise it is deleted
            // from the owner's scene. The entity is detached or deleted even if it is not in the
            // list.
            if (noDelete)
            {
                attach.Parent = null;
                attach.Visible = false;
            }
            else
            {
                Entity.Scene.DelEntity(attach);
            }
            Entity e = attach as Entity;
            if (mAttaches.Contains(e))
            {
                mAttaches.Remove(e);
            }
        }

        public void RemoveAttachByID(int id, bool noDelete = false)
        {
            Entity att = this.GetAttchById(id);
            if (att != null)
            {
                this.RemoveAttach(att, noDelete);
            }
        }

        public Entity GetAttchById(int id)
        {
            // Returns the first attachment with a matching ID, or null.
            foreach (Entity att in mAttaches)
            {
                if (att.ID == id)
                {
                    return att;
                }
            }
            return null;
        }

        public void GetAttachesByIDs(List<int> ids, List<Entity> attaches)
        {
            // Appends to the caller's list in attachment order, not in ids order, and does not
            // clear it first.
            foreach (Entity att in mAttaches)
            {
                int index = ids.IndexOf(att.ID);
                if (index >= 0)
                {
                    attaches.Add(att);
                }
            }
        }
        public Entity GetAttchByName(string name)
        {
            foreach (Entity att in mAttaches)
            {
                // Matches by substring, so a short name can match a longer attachment name; the
                // first match wins.
                if (att.Name.Contains(name))
                {
                    return att;
                }
            }
            return null;
        }

        public void OnLoadRes()
        {
            for (int index = 0; index < mAttaches.Count; index++)
            {
                // Only attachments that carry a bind-point name are re-parented.
                if (!string.IsNullOrEmpty(mAttaches[index].AttacheBDName))
                {
                    Transform tm = Entity.GetBindPoint(mAttaches[index].AttacheBDName);
                    mAttaches[index].Parent = tm;
                }
            }
        }

        public void WalkAttaches(Action<Entity> callback)
        {
            foreach (Entity att in mAttaches)
            {
                if (callback != null)
                {
                    callback(att);
                }
            }
        }

        public void WalkAttaches<T>(Action<Entity, T> callback, T val)
        {
            if (callback == null)
                return;
            foreach (Entity att in mAttaches)
            {
                if (callback != null)
                {
                    callback(att, val);
                }
            }
        }

        public void WalkAttaches<T>(Action<Entity, T> callback, Func<Entity, bool> filter_func, T val)
        {
            if (callback == null || filter_func == null)
                return;
            foreach (Entity att in mAttaches)
            {
                bool ress = filter_func(att);
                if (ress)
                {
                    callback(att, val);
                }
            }
        }

        /// <summary>
        /// Deletes through MURoot.Scene rather than the owner's scene, then empties the list.
        /// </summary>
        public void removeAllAttach()
        {
            foreach (Entity e in mAttaches)
            {
                MURoot.Scene.DelEntity(e);
            }
            mAttaches.Clear();
        }
    }
}
