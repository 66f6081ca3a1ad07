/*
 * Maps each character to its occurrence count for one font size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MUGame
{
    public class CharFrequencyHead
    {
        public Dictionary<char, int> charDic = new Dictionary<char, int>();
    }
}
