// Stand-in for Unity's UnityEngine.Object (host engine API): names, Unity's null rule, Destroy, Instantiate, Find. Own code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1
    }

    public class Object
    {
        private static int s_NextId = 1;
        private readonly int m_InstanceId;
        internal bool m_Destroyed;
        private string m_Name;

        public Object()
        {
            m_InstanceId = s_NextId++;
        }

        public virtual string name
        {
            get { return m_Name ?? string.Empty; }
            set { m_Name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
            {
                return false;
            }
            return this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x);
            bool yn = IsNull(y);
            if (xn || yn)
            {
                return xn && yn;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        /// <summary>
        /// allowDestroyingAssets is ignored. Unity refuses to destroy an asset unless it is true,
        /// while this stub makes no asset distinction and hands any live object straight to
        /// DestroyNow.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj))
            {
                return;
            }
            obj.DestroyNow();
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        /// <summary>
        /// Unity only warns for an object that is not at the root and marks nothing. This stub
        /// instead flags the root of the object's hierarchy, which keeps the whole tree.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, true);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp != null)
            {
                srcGo = srcComp.gameObject;
            }
            if (srcGo == null)
            {
                // MemberwiseClone makes a shallow copy, so lists and other reference fields stay
                // shared with the original. Unity's Instantiate copies serialized data into the
                // clone instead.
                Object copy = (Object)original.MemberwiseCloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject cloneGo = srcGo.CloneHierarchy(map);
            cloneGo.name = srcGo.name + "(Clone)";
            foreach (Object copied in map.Values)
            {
                RemapFields(copied, map);
            }
            if (parent != null)
            {
                cloneGo.transform.SetParent(parent, instantiateInWorldSpace);
            }
            cloneGo.ActivateCloned();
            if (srcComp != null)
            {
                return map[srcComp];
            }
            return cloneGo;
        }

        internal object MemberwiseCloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.SetNewId();
            return copy;
        }

        private void SetNewId()
        {
            typeof(Object).GetField("m_InstanceId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, s_NextId++);
        }

        /// <summary>
        /// Every writable instance field declared below Component is remapped, private and
        /// unserialized ones included. Unity's Instantiate only carries serialized fields over to
        /// the clone.
        /// </summary>
        private static void RemapFields(Object copied, Dictionary<Object, Object> map)
        {
            if (copied is Transform || copied is GameObject)
            {
                return;
            }
            for (Type t = copied.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly)
                    {
                        continue;
                    }
                    object v = f.GetValue(copied);
                    Object o = v as Object;
                    Object repl;
                    if (o != null && map.TryGetValue(o, out repl))
                    {
                        f.SetValue(copied, repl);
                    }
                    else if (v is System.Collections.IList && !(v is Array && !typeof(Object).IsAssignableFrom(v.GetType().GetElementType())) && IsObjectList(v))
                    {
                        System.Collections.IList list = (System.Collections.IList)v;
                        System.Collections.IList copy = v is Array ? (System.Collections.IList)((Array)v).Clone() : (System.Collections.IList)Activator.CreateInstance(v.GetType(), list);
                        for (int i = 0; i < copy.Count; i++)
                        {
                            Object e = copy[i] as Object;
                            if (e != null && map.TryGetValue(e, out repl))
                            {
                                copy[i] = repl;
                            }
                        }
                        f.SetValue(copied, copy);
                    }
                }
            }
        }

        private static bool IsObjectList(object v)
        {
            Type t = v.GetType();
            if (t.IsArray)
            {
                return typeof(Object).IsAssignableFrom(t.GetElementType());
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in GameObject.s_Live.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    result.Add(go);
                    continue;
                }
                // As in Unity, a disabled component on an active GameObject is still found.
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        result.Add(c);
                    }
                }
            }
            Array arr = Array.CreateInstance(type.IsInterface || !typeof(Object).IsAssignableFrom(type) ? typeof(Object) : type, result.Count);
            for (int i = 0; i < result.Count; i++)
            {
                arr.SetValue(result[i], i);
            }
            return (Object[])arr;
        }
    }
}
