/*
 * Names the kinds of action step, such as effects, sounds, camera moves and visibility changes.
 * Each member carries a DisplayNameAttribute with a Chinese label. Members get implicit values
 * counting up from 0 in the order written, so None is 0 and ActorScale is 41.
 */
namespace MUEngine
{
    public enum ActType
    {
         /// <summary>
         /// None is 0, so a default-initialised ActType reads as no action.
         /// </summary>
         [DisplayNameAttribute("无")]
        None,                    // 无
        [DisplayNameAttribute("场景特效")]
        SceneEffect,             // 场景特效
        [DisplayNameAttribute("角色特效")]
        ActorEffect,             // 角色特效
        [DisplayNameAttribute("更换材质")]
        ChangeMaterial,          // 更换材质
        [DisplayNameAttribute("角色音效")]
        ActorSound,              // 角色音效
        [DisplayNameAttribute("角色动画")]
        AnimationQueue,          // 角色动画
        [DisplayNameAttribute("更换Shader")]
        ChangeShader,            // 更换Shader
        [DisplayNameAttribute("震屏")]
        CameraShake,             // 震屏
        [DisplayNameAttribute("相机曲线")]
        CameraCurve,             // 相机曲线
        [DisplayNameAttribute("事件")]
        Event,                   // 事件
        [DisplayNameAttribute("Attach可见性")]
        AttachVisible,           // Attach可见性
        [DisplayNameAttribute("ParaCurve")]
        ParaCurve,               // ParaCurve
        [DisplayNameAttribute("Actor可见性")]
        ActorVisible,            // Actor可见性
        /// <summary>
        /// The three projectile kinds differ by destination, per their labels: EffectToTarget flies
        /// at a target actor, EffectToPos flies at a target point, and EffectRandomToTarget flies
        /// at an actor along a random path.
        /// </summary>
        [DisplayNameAttribute("弹道（飞向目标角色）")]
        EffectToTarget,          // 弹道（飞向目标角色）
        [DisplayNameAttribute("弹道（飞向目标点）")]
        EffectToPos,             // 弹道（飞向目标点）
        [DisplayNameAttribute("随机弹道（飞向角色）")]
        EffectRandomToTarget,    // 随机弹道（飞向角色）
        [DisplayNameAttribute("转向目标")]
        TurnToTarget,            // 转向目标
        [DisplayNameAttribute("ActivePos场景特效")]
        ActivePosSceneEffect,    // ActivePos场景特效
        [DisplayNameAttribute("将目标Attach到Actor")]
        AttachTarget,            // 将目标Attach到Actor
        [DisplayNameAttribute("将目标移动到目标点")]
        MoveTargetToPos,         // 将目标移动到目标点
        [DisplayNameAttribute("角色震动")]
        ActorShake,              // 角色震动
        /// <summary>
        /// The label is longer than the trailing comment: it reads as releasing whatever is bound
        /// under a bind point.
        /// </summary>
        [DisplayNameAttribute("解除绑点下物件的绑定")]
        DetachBinding,           // 解除绑定
        [DisplayNameAttribute("摄像机控制")]
        CameraControl,           // 摄像机控制
        [DisplayNameAttribute("天气控制")]
        ChangeWeather,           // 天气控制
        [DisplayNameAttribute("旋转指定角度")]
        TurnDegree,              // 旋转指定角度
        [DisplayNameAttribute("角色挂件")]
        ActorAttachment,         // 角色挂件
        [DisplayNameAttribute("击退")]
        KnockBack,               //击退
        [DisplayNameAttribute("时间缩放")]
        TimeScale,               //时间缩放
        [DisplayNameAttribute("全屏特效")]
        ImageEffect,             //全屏特效
        [DisplayNameAttribute("摄像机FreePos")]
        CameraFreePos,           //摄像机FreePos
        [DisplayNameAttribute("隐藏同阵营模型")]
        HideEntityGroup,        //隐藏同阵营模型
        [DisplayNameAttribute("角色动嘴")]
        MouthEmoji,             //角色动嘴
        [DisplayNameAttribute("指示特效")]
        EffectIndication,       //指示特效
        [DisplayNameAttribute("摄像机景深")]
        CameraDOF,              //摄像机景深
        [DisplayNameAttribute("角色残影")]
        ActorGhost,             //角色残影
        [DisplayNameAttribute("角色Alpha")]
        ChangeAlpha,            // 角色Alpha
        [DisplayNameAttribute("动画速度")]
        AnimationSpeed,             // 动画速度
        [DisplayNameAttribute("角色旋转")]
        ActorRotation,          // 角色旋转
        [DisplayNameAttribute("场景压黑")]
        SceneBlack,             // 场景压黑
        [DisplayNameAttribute("游戏逻辑")]
        GameLogic,             // 游戏逻辑
        /// <summary>
        /// Despite the name, the label reads as hiding the weapon.
        /// </summary>
        [DisplayNameAttribute("隐藏武器")]
        ActorWeaponVisible,             // 隐藏武器
        /// <summary>
        /// ActorScale is last, with value 41. A new member appended after it leaves every earlier
        /// value unchanged, while one inserted earlier shifts each following value up by one.
        /// </summary>
        [DisplayNameAttribute("模型缩放")]
        ActorScale,                // 模型缩放
    };
}
