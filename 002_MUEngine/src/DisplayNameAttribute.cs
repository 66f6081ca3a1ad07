/*
 * Marks any target with a display string. Equality and the hash code both come only from
 * DisplayName, so two instances holding the same text compare equal. IsDefaultAttribute compares
 * against the shared Default instance, which the parameterless constructor builds with
 * String.Empty.
 */
using System;
using System.Linq;
namespace MUEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public class DisplayNameAttribute : Attribute
    {

        public DisplayNameAttribute() : this(String.Empty)
        {
        }
        public DisplayNameAttribute(string displayName)
        {
            _displayName = displayName;
        }
        public static readonly DisplayNameAttribute Default = new DisplayNameAttribute();

        public override bool Equals(object obj)
        {
            if (obj == this) return true;
            DisplayNameAttribute attr = obj as DisplayNameAttribute;
            // Any non-DisplayNameAttribute, including null, gives false; otherwise the names are
            // compared as strings.
            return (attr != null && attr.DisplayName == DisplayName);
        }

        public override int GetHashCode()
        {
            return DisplayName.GetHashCode();
        }

        public override bool IsDefaultAttribute()
        {
            // True when this name matches Default's String.Empty name.
            return Equals(DisplayNameAttribute.Default);
        }

        public virtual string DisplayName
        {
            get
            {
                return DisplayNameValue;
            }
        }

        /// <summary>
        /// Lets subclasses replace the stored name that DisplayName returns.
        /// </summary>
        protected string DisplayNameValue
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }
        private string _displayName;
    }
}
