/*
 * Holds a private, initially empty list of MUActComponent objects.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MUEngine.Implement
{
    internal class GOEActComponents
    {
        private List<MUActComponent> mComponents = new List<MUActComponent>();
    }
}
