/*
 * Makes an actor's mouth play a named face when the act triggers, through the MouthEmoji component
 * found under the entity's game object. When the act is destroyed, it hands that component
 * SetFaces(-1, false).
 */
using System.Collections.Generic;
using System.Reflection;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true)]
    [ActTypeName(ActType.MouthEmoji)]
    [DisplayName("角色动嘴")]
    class MUActActorMouthEmoji : MUActComponent
    {
        bool loop;
        MouthEmoji _Mouth;
        string faceName = "";

        public MUActActorMouthEmoji() { }

        protected MUActActorMouthEmoji(MUActActorMouthEmoji src) : base(src)
        {
            this.FaceName = src.FaceName;
            this.Loop = src.Loop;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActActorMouthEmoji(this);
        }

        [DisplayName("表情名称")]
        public string FaceName
        {
            get { return faceName; }
            set { faceName = value; }
        }

        [DisplayName("是否循环")]
        public bool Loop
        {
            get { return loop; }
            set { loop = value; }
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();
            // The lookup happens on every trigger. An empty FaceName or a hierarchy without
            // MouthEmoji leaves the face unchanged.
            _Mouth = this.Entity.GameObject.GetComponentInChildren<MouthEmoji>();
            if (_Mouth != null && FaceName != "") _Mouth.SetFaces(faceName, Loop);
        }
        /// <summary>
        /// There are no assets to collect or preload, so these overrides do nothing.
        /// </summary>
        internal override void GetResAsset(HashSet<string> setRes) { }
        internal override void PreLoad() { }
        public override void OnDestroy()
        {
            if (_Mouth != null) _Mouth.SetFaces(-1, false);
            _Mouth = null;
            base.OnDestroy();
        }
    }
}
