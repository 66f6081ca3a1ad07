/*
 * Act component that holds only a free-form parameter string, carried over by CreateCopy, with no
 * resources to gather or preload.
 */
using System.Collections.Generic;
using System.Reflection;

namespace MUEngine.Implement
{
    [ActTypeName(ActType.GameLogic)]
    [DisplayName("具有游戏逻辑")]
    [Obfuscation(Exclude = true)]
    internal class MUActGameLogic : MUActComponent
    {
        /// <summary>
        /// Starts empty rather than null, so reading Params before any assignment gives "".
        /// </summary>
        private string mParams = "";

        public MUActGameLogic()
        {
        }

        protected MUActGameLogic(MUActGameLogic src)
            : base(src)
        {
            // The copy gets the same string reference; strings are immutable, so the two
            // components cannot affect each other through it.
            Params = src.Params;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActGameLogic(this);
        }

        [DisplayName("游戏逻辑参数")]
        public string Params { get { return mParams; } set { mParams = value; } }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }
    }
}
