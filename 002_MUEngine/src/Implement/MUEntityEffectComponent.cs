/*
 * Controls playback of an effect entity's particle systems and its MUEntityEffectMove components.
 * SetSpeed changes the playback speed and rescales the move lifetimes; Pause and Restart stop and
 * resume both. The requested speed is kept in effSpeed and reapplied in OnLoadGameObject, so a
 * speed set before the GameObject exists takes effect when it loads. The pause flag makes repeated
 * Pause or Restart calls do nothing, and it is updated even when there is no GameObject yet.
 */
using System;
using MUCore;
using MUEngine.Implement;
using UnityEngine;


namespace MUEngine.Implement
{
    using Action=System.Action;
    internal class MUEntityEffectComponent : MUEntityComponent
    {
        private float effSpeed = 1.0f;
        /// <summary>
        /// Example: MaxTime 4 at speed 1 becomes 2 after SetSpeed(2), then 2*2/0.5 = 8 after
        /// SetSpeed(0.5). A call made with no GameObject leaves this unchanged.
        /// </summary>
        private float appliedSpeed = 1.0f;
        private Action mEffectMoveToCallback;
        private bool pause = false;

        internal override void OnLoadGameObject()
        {
            // Nothing is reapplied while the default speed of 1 is still in place.
            if(effSpeed != 1.0f)
            {
                SetSpeed(effSpeed);
            }
        }

        public void SetSpeed(float speed)
        {
            effSpeed = speed;
           
            if(Entity.GameObject == null)
            {
                return;
            }
            var particles = Entity.GameObject.GetComponentsInChildren<ParticleSystem>();
            
			foreach(var particle in particles)
			{
                particle.playbackSpeed = speed;
			}

            var effectcom = Entity.GetComponents<MUEntityEffectMove>();
            foreach (var c in effectcom)
            {
                // Scales relative to the speed applied last, so repeated calls do not stack.
                // A speed of 0 gives infinity.
                c.MaxTime = c.MaxTime * appliedSpeed / speed;
            }
            appliedSpeed = speed;
        }

        public virtual void Pause()
        {
            if(pause)
            {
                return;
            }
            pause = true;
            if (Entity.GameObject == null)
            {
                return;
            }
            var particles = Entity.GameObject.GetComponentsInChildren<ParticleSystem>();

            foreach (var particle in particles)
            {
                particle.Pause();
            }

            var effectcoms = Entity.GetComponents<MUEntityEffectMove>();
            foreach (var ecom in effectcoms)
            {
                ecom.Pause();
            }
        }

        public virtual void Restart()
        {
            if(!pause)
            {
                return;
            }
            pause = false;
            if (Entity.GameObject == null)
            {
                return;
            }
            var particles = Entity.GameObject.GetComponentsInChildren<ParticleSystem>();

            foreach (var particle in particles)
            {
                particle.Play();
            }

            var effectcoms = Entity.GetComponents<MUEntityEffectMove>();
            foreach (var ecom in effectcoms)
            {
                ecom.Restart();
            }
        }

        public Action EffectMoveToCallback
        {
            get { return mEffectMoveToCallback; }
            set { mEffectMoveToCallback = value; }
        }

        
    }
}
