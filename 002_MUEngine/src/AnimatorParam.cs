/*
 * Holds one named Animator parameter with a boxed value and a type tag, and applies it to a given
 * Animator through the setter that matches the tag.
 */
using UnityEngine;

namespace MUEngine
{
    public class AnimatorParam
    {
        private string paraName;      
        private object value;        
        private AnimatorParamType paraType;        

        internal AnimatorParam(string name, object va,AnimatorParamType type)
        {
            this.paraName = name;            
            this.value = va;   
            this.paraType = type;
        }

        /// <summary>
        /// Unboxes the value with a cast that matches paraType, so the stored object must be
        /// exactly that type: a boxed int tagged TypeFloat throws InvalidCastException. A null
        /// animator is ignored, and any tag without a case does nothing.
        /// </summary>
        internal void ExecuteParam(Animator _animator)
        {
            if (_animator == null)
            {
                return;
            }

            switch (this.paraType)
            { 
                case AnimatorParamType.TypeBool:
                    _animator.SetBool(this.paraName, (bool)this.value);
                    break;
                case AnimatorParamType.TypeFloat:
                    _animator.SetFloat(this.paraName, (float)this.value);
                    break;
                case AnimatorParamType.TypeInt:
                    _animator.SetInteger(this.paraName, (int)this.value);
                    break;
            }
        }
    }
}
