/*
 * Holds every entity of a scene, keyed by ID, and ticks them each frame. Actor entities are also
 * kept in a separate list that the actor picking queries use. Components registered by GUID
 * receive LateUpdate. While entities update, additions and deletions are queued and applied after
 * the loop, so the dictionary is never changed while it is enumerated; the same pass counts effect
 * entities into PlayingEffectNum.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// model node container
    /// execute
    /// </summary>
    public class MUSceneEntityContainer : MUSceneComponent
    {
        /// <summary>
        /// dic & list
        /// list for picking
        /// </summary>
        private Dictionary<long, Entity> mEntityDic = new Dictionary<long, Entity>();
        /// <summary>
        /// Mirrors the actor entries of mEntityDic; AddEntity and DelEntity keep the two in step.
        /// </summary>
        private List<MUActorEntity> mListActor = new List<MUActorEntity>();
        private Dictionary<long, MUEngine.Implement.MUBaseComponent> mEntityLateComponent = new Dictionary<long, MUEngine.Implement.MUBaseComponent>();
        int _playingEffectNum = 0;
        /// <summary>
        /// True only inside UpdateEntity's loop; while set, AddEntity and DelEntity go to the
        /// queues.
        /// </summary>
        bool _isUpdating = false;
        List<Entity> _adding = new List<Entity>();
        List<int> _deling = new List<int>();
        // Get
        public int PlayingEffectNum { get { return _playingEffectNum; } set { if(value >= 0) _playingEffectNum = value; } }
        // Add & Get & Del
        internal void AddEntity(Entity obj)
        {
            // Queued objects are added when UpdateEntity finishes. Dictionary.Add throws on a
            // duplicate ID.
            if(_isUpdating)
            {
                _adding.Add(obj);
            }
            else
            {
                mEntityDic.Add(obj.ID, obj);
                if(obj.EntityType == MUEngine.EntityType.ActorEntity)
                {
                    mListActor.Add(obj as MUActorEntity);
                }
            }
            
        }

        /// <summary>
        /// Linear scan that returns the first entity whose GameObject matches, or null.
        /// </summary>
        internal Entity GetEntityByGameObject(GameObject go)
        {
            foreach(var i in mEntityDic)
            {
                if(i.Value.GameObject == go)
                    return i.Value;
            }
            return null;
        }

        internal Entity GetEntityByID(int id)
        {
            Entity result;
            if(mEntityDic.TryGetValue(id, out result))
                return result;
            return null;
        }

        internal Entity GetEntityByIndex(int index)
        {
            // Index in the container's order, as GetEntityCount counts them.
            foreach(var i in mEntityDic)
            {
                if(index-- == 0)
                    return i.Value;
            }
            return null;
        }

        internal int GetEntityCount()
        {
            return mEntityDic.Count;
        }

        internal void DelEntity(int id)
        {
			if (_isUpdating)
			{
				// A repeated request is dropped, so the entity is destroyed only once.
				if (!_deling.Contains(id))
					_deling.Add(id);
				return;
			}

			if(mEntityDic.ContainsKey(id))
			{
			    var entityData = mEntityDic[id];
			    if(entityData.EntityType == MUEngine.EntityType.ActorEntity)
			    {
			        // Linear search by ID; only the first match is removed.
			        for(int i = mListActor.Count, c = 0; c < i; ++c)
			        {
			            if(mListActor[c].ID == id)
			            {
			                mListActor.RemoveAt(c);
			                break;
			            }
			        }
			    }
			    // The entity is destroyed before it is removed; an unknown ID does nothing.
			    entityData.Destroy();
			    // remove
			    mEntityDic.Remove(id);
			}
        }

        internal void DelEntity(Entity obj)
        {
            if(obj != null)
                DelEntity(obj.ID);
        }

        public override void Update()
        {
            base.Update();
            UpdateEntity();
        }

        public void AddLateUpdatComponet(MUEngine.Implement.MUBaseComponent comp)
        {
            // Keyed by GUID, so registering the same component twice is ignored.
            if (!mEntityLateComponent.ContainsKey(comp.GUID))
                mEntityLateComponent.Add(comp.GUID, comp);
        }

        public void RmLateUpdatComponet(MUEngine.Implement.MUBaseComponent comp)
        {
            mEntityLateComponent.Remove(comp.GUID);
        }
        public override void LateUpdate()
        {
            base.LateUpdate();

            foreach(var i in mEntityLateComponent)
            {
                i.Value.LateUpdate();
            }
        }

        internal void Clear()
        {
            PlayingEffectNum = 0;
            // The container's own teardown: every entity is destroyed and dropped.
            OnDestroy();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The actor list is emptied first, and every entity is marked LifeOver before its
            // Destroy.
            mListActor.Clear();
            foreach(var i in mEntityDic)
            {
                i.Value.LifeOver = true;
                i.Value.Destroy();
            }
            mEntityDic.Clear();
        }

        private void UpdateEntity()
        {
            // From here on, entities that add or delete others during their Update are queued.
            _isUpdating = true;
            int tempNum = 0;
            foreach(var i in mEntityDic)
            {
                // Counts the three effect types; two EffectEntity and one ActBindEffectEntity give
                // 3.
                if (i.Value.EntityType == MUEngine.EntityType.ActEffectEntity || i.Value.EntityType == MUEngine.EntityType.EffectEntity
                    || i.Value.EntityType == MUEngine.EntityType.ActBindEffectEntity)
                    ++tempNum;
                i.Value.Update();
            }
			_playingEffectNum = tempNum;
			// Cleared before the replay so that AddEntity and DelEntity apply directly instead of
			// queueing again.
			_isUpdating = false;
			{
				// Adds go first, so an entity added and deleted in the same frame is inserted and
				// then destroyed.
				if (_adding.Count > 0)
				{
					for (int i = 0; i < _adding.Count; ++i)
					{
						var v = _adding[i];
						AddEntity(v);
					}
					_adding.Clear();
				}
				if (_deling.Count > 0)
				{
					foreach (var i in _deling)
						DelEntity(i);
					_deling.Clear();
				}
			}
        }

        /// <summary>
        /// Appends every entity the ray hits to the caller's list without clearing it.
        /// </summary>
        internal void PickupEntitys(Ray ray, List<Entity> entityList)
        {
            foreach (var i in mEntityDic)
            {
                if(i.Value.Raycast(ray))
                {
                    entityList.Add(i.Value);
                }
            }
        }
        internal Entity PickupNearestEntity(Ray ray)
        {
            Entity result = null;

            // Hits farther than 1024 are never chosen, and because of <= a tie goes to the entity
            // enumerated later.
            float oldDis = 1024f;
            float dis = 1024f;
            foreach (var i in mEntityDic)
            {
                if(i.Value.Raycast(ray, out dis))
                {
                    if(dis <= oldDis)
                    {
                        result = i.Value;
                        oldDis = dis;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Appends only actors whose ResultRenderVisible is set and that the ray hits.
        /// </summary>
        internal void PickupActors(UnityEngine.Ray ray, System.Collections.Generic.List<MUEngine.MUActorEntity> entityList)
        {
            for (int i = mListActor.Count, c = 0; c < i; ++c)
            {
				if (mListActor[c].ResultRenderVisible
                    && mListActor[c] != null
                    && mListActor[c].Raycast(ray))
				{
					entityList.Add(mListActor[c]);
				}
            }
        }
        internal MUEngine.MUActorEntity PickupNearestActor(UnityEngine.Ray ray)
        {
            MUEngine.MUActorEntity result = null;

            float oldDis = 1024f;
            float dis = 1024f;

            for (int i = 0; i < mListActor.Count; ++i)
            {
                if(mListActor[i].ResultRenderVisible && mListActor[i].Raycast(ray, out dis))
                {
                    // A SelectTop actor wins at once regardless of distance; the first such
                    // visible hit in list order is returned.
                    if(mListActor[i].SelectTop)
                    {
                        return mListActor[i];
                    }
                    else
                    {
                        if(dis <= oldDis)
                        {
                            result = mListActor[i];
                            oldDis = dis;
                        }
                    }
                }
            }
            return result;
        }
    }
}
