/*
 * Attaches ground-indicator effects to the entity and sets up their Projector once the resource
 * loads. Each AddEffectIndication overload creates the attachment, optionally schedules its
 * destruction, stores circle or rectangle shape settings, and hooks OnLoadedIndication to the load
 * event. The shape settings live in fields shared by all attachments, and each handler reads them
 * when its own resource finishes loading.
 */
using MUCore;
using MUEngine.Implement;
using UnityEngine;


namespace MUEngine.Implement
{
    internal class MUEntityEffectIndicationComponent : MUEntityComponent
    {
        private bool inIsCircle;
        private int inAngel;
        private float inRadius;
        private float inWidth;
        private float inLength;
        /// <summary>
        /// Circle or sector form: radius becomes the projector size and angel is passed to the
        /// material as _Angle.
        /// </summary>
        public Entity AddEffectIndication(string name, string BindPoint, float time = -1.0f,
            bool isCircle = true, int angel = 360, float radius = 1.0f)
        {
            var entity = Entity.AddAttach(name, BindPoint);
            inIsCircle = isCircle;
            inAngel = angel;
            inRadius = radius;
            // A non-positive time, including the default -1, leaves the attachment with no
            // destruction timer.
            if(time > 0)
            {
                entity.AutoDestory(time);
            }
            // The attachment is new, so the handler is attached to it once.
            entity.OnLoadResource += () => OnLoadedIndication(entity);
            return entity;
        }

        public Entity AddEffectIndication(string name, string BindPoint, float time = -1.0f,
            float width = 1.0f, float length = 1.0f)
        {
            var entity = Entity.AddAttach(name, BindPoint);
            inIsCircle = false;
            inWidth = width;
            inLength = length;
            if(time > 0)
            {
                entity.AutoDestory(time);
            }
            entity.OnLoadResource += () => OnLoadedIndication(entity);
            return entity;
        }

        private void OnLoadedIndication(Entity indication)
        {
            var transForm = indication.GameObject.transform;
            // Raises the projector 80 units above its bind point and rotates it 90 degrees about
            // x, so its forward axis points down.
            transForm.localPosition = new Vector3(transForm.localPosition.x, transForm.localPosition.y + 80, transForm.localPosition.z);
            transForm.localEulerAngles = new Vector3(90, 0, 0);
            var pro = indication.GameObject.GetComponent<Projector>();
            // Without a Projector or material, only the transform is adjusted.
            if(pro == null || pro.material == null)
            {
                return;
            }
            pro.material.SetFloat("_Duration", indication.DestroyTime);
            pro.material.SetFloat("_RunTime", Time.timeSinceLevelLoad);
            if (!inIsCircle)
            {
                // The projector size takes the longer side and _Aspect the width-to-length ratio;
                // width 2 and length 4 give size 4 and aspect 0.5.
                var rateVal = inWidth / inLength;
                pro.orthographicSize = inWidth > inLength? inWidth:inLength;
                pro.material.SetFloat("_Circle", 0);
                pro.material.SetFloat("_Aspect", rateVal);
                return;
            }
            pro.orthographicSize = inRadius;
            pro.material.SetFloat("_Circle", 1);
            pro.material.SetInt("_Angle", inAngel);
        }
    }
}
