/*
 * Camera component base that exposes its owner as a camera agent, yielding null when the owner is
 * another type.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    public class MUCameraComponent : MUBaseComponent
    {
        internal MUCameraInstAgent MUCamera
        {
            get { return Owner as MUCameraInstAgent; }
        }

        //场景切换进入
        internal virtual void EnterScene()
        {
        }
    }
}
