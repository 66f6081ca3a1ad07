/*
 * Names twelve ragdoll parts with implicit values 0 to 11. Root comes first, then hips and knees,
 * shoulders, elbows, spine and head, and armAchor is last at 11. Inserting a part anywhere but the
 * end renumbers every part after it.
 */
using UnityEngine;

namespace MUEngine.Editor.MUEngine.util
{
    //[布娃娃系统]
    //枚举各个关节组件。组件是否能显示或隐藏，则可以依据此枚举完成
    public enum eRadollParts
    {
        root,                               //根部
        leftHips,                           //左髋关节
        leftKnee,                           //左膝关节
        rightHips,                          //右髋关节
        rightKnee,                          //右膝关节
        leftArm,                            //左手肩关节
        rightArm,                           //右手肩关节
        leftElbow,                          //左手肘关节
        rightElbow,                         //右手肘关节
        middleSpine,                        //脊柱关节
        head,                               //头部关节
        armAchor,                           //一把手的轴心绑点(锚点)
    }
}
