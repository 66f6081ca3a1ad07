/*
 * Writes caller-supplied colour arrays into material colour properties. The body variant sets four
 * detail colours on every non-null material that has the property. The hair variant touches only
 * materials whose shader name contains "PBRHair" and skips colours equal to Color.clear. Both
 * index clrs from 0 to 3, so fewer than four colours throws.
 */
using System;
using System.Linq;
using Fm.Common;
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    internal class GOEActorUtils
    {
        static string[] bodyprop_names = 
        {
            "_DetailColor1", "_DetailColor2", "_DetailColor3", "_DetailColor4",
        };
        static string[] hairprop_names = 
        {
            "_Color", "_AmbientColor", "_SpecColor1", "_SpecColor2",
        };

        public static void SetBodyColor(Material[] target, Color[] clrs)
        {
            if (target == null)
            {
                return;
            }

            for (int i = 0; i < target.Length; ++i )
            {
                Material m = target[i];
                // The object cast bypasses Unity's overloaded null check, so only true null
                // references are skipped, unlike the hair loop.
                if ((object)m == null)
                {
                    continue;
                }
                for (int j = 0; j < bodyprop_names.Length; ++j )
                {
                    string name     = bodyprop_names[j];
                    // Colour j pairs with property j; e.g. clrs[2] goes to "_DetailColor3", and
                    // extra colours are ignored.
                    Color  color    = clrs[j];

                    if (m.HasProperty(name))
                    {
                        m.SetColor(name, color);
                    }
                }
            }
        }

        public static void SetHairColor(Material[] target, Color[] clrs)
        {
            if (target == null)
            {
                return;
            }

            for (int i = 0; i < target.Length; ++i)
            {
                Material m = target[i];
                // Unity's overloaded == also treats destroyed materials as null here.
                if (m == null)
                {
                    continue;
                }

                if (m.shader.name.Contains("PBRHair") == false)
                {
                    continue;
                }


                for (int j = 0; j < 4; ++j )
                {
                    Color  color = clrs[j];
                    string name  = hairprop_names[j];

                    // Color.clear means leave unchanged: {red, clear, clear, blue} sets only
                    // _Color and _SpecColor2.
                    if (color != Color.clear && m.HasProperty(name))
                    {
                        m.SetColor(name, color);
                    }
                }
            }
        }
    }
}
