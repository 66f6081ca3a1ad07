/*
 * Counts down a delay using the frame times passed to Update, and destroys the wrapped actor
 * effect once the delay reaches zero or below. ForceDestory does the same at once and drops the
 * effect reference.
 */
using UnityEngine;
namespace MUEngine.Implement
{
    class MUActAFAutoDestroy
    {
        MUActActorEffect mAct;
        float fDelayTime;
        public bool IsValid { get { return fDelayTime > 0; } }

        public MUActAFAutoDestroy(MUActActorEffect act, float fDelayTime)
        {
            this.mAct = act;
            this.fDelayTime = fDelayTime;
        }

        public void Update(float fDeltaTime)
        {
            if (fDelayTime > 0)
            {
                fDelayTime -= fDeltaTime;
                // Example: with 0.5 left and a 0.6 delta, the delay becomes -0.1, so destruction
                // happens on that frame.
                if (fDelayTime <= 0)
                    ForceDestory();
            }
        }

        public void ForceDestory()
        {
            mAct.DoDestroy();
            mAct = null;
            fDelayTime = 0;
        }
    }
}
