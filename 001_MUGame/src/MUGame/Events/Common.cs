using System;

namespace MUGame.Events
{
    public static class Common
    {
        /// <summary>
        /// Run once on the next frame by Main, then cleared.
        /// </summary>
        public static Action NextFrameExecute;
    }
}
