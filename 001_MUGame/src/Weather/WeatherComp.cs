/*
 * Defines the abstract ScriptableObject base for weather components; its virtual hooks do nothing
 * by default, so the rain, snow and meteor components override only the enter, fade, update and
 * exit steps they use.
 */
using UnityEngine;

namespace Weather {
    // 天气组件扩展UnityEngine.ScriptableObejct方便设置数据
    /// 单个组件累
    public abstract class WeatherComp : UnityEngine.ScriptableObject {
        //初始化
        public virtual void OnEnter(Machine m) { }
        //FadeIn过程,lerp为渐变值
        public virtual void OnFadeIn(float lerp) { }
        // FadeIn结束后的常驻持续时间,curTime为当前呆的时间,组件的持续时间为当前时间非常大
        public virtual void OnUpdate(float curTime) { }
        //FadeOut过程,lerp为渐变值,endTime为持续时间
        public virtual void OnFadeOut(float lerp, float endTime) { }
        // 退出
        public virtual void OnExit() { }

        public virtual Texture2D GetIcon {
            get { return null; }
        }
    }
}
