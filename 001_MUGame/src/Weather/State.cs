/*
 * A weather state asset that drives skybox settings, global shader values, reflection intensity
 * and attached components from its curves and gradients while the state machine runs it. Enter
 * snapshots the values on screen, and Execute reads curFadeState each call: FadeIn blends from
 * that snapshot to the curves' start, Update samples the curves over the onTime span, and FadeOut
 * blends this state's curve ends toward the machine's initial state. After endTime the state asks
 * the machine to return to the initial state. Times come from machine.curTime and wrap at 24, and
 * the initial state skips fades and samples its curves across the whole 24-unit cycle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 气象状态机的状态
/// </summary>
namespace Weather
{
[CreateAssetMenu(menuName = "天气系统/创建状态")]
    public class State : ScriptableObject
    {
        /// <summary>
        /// Phases of a non-initial state, in the order they occur: fadeIn, onTime, fadeOut, then
        /// endTime.
        /// </summary>
        public enum fadeState
        {
            fadeIn = 0,
            onTime = 1,
            fadeOut = 2,
            endTime = 3
        }
        /// <summary>
        /// 基础参数，无论何种状态下都会被参与计算
        /// </summary>
        public AnimationCurve SunIntensity = AnimationCurve.Linear(0f, 0f, 1f, 3f);
        /// <summary>
        /// Like each curve and gradient here, this is sampled by Update at t from 0 to 1 across
        /// onTime, at 0 as FadeIn's target and at 1 as FadeOut's starting value.
        /// </summary>
        public AnimationCurve SkyDarkness = AnimationCurve.Linear(0f, 0f, 1f, 3f);
        public AnimationCurve StarIntensity = AnimationCurve.Linear(0f, 0f, 1f, 3f);
        public AnimationCurve SunsetPower = AnimationCurve.Linear(0f, 1f, 1f, 1f);
        public Gradient AmbientGradient = new Gradient();
        public Gradient SunColor = new Gradient();
        public Gradient SunsetColor = new Gradient();
        public AnimationCurve ReflectIntensityCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        public Gradient FogColor = new Gradient();
        public AnimationCurve fogIntensity = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        /// <summary>
        /// 瑞利散射曲线
        /// </summary>
        public AnimationCurve LambdaCurveR = AnimationCurve.Linear(0f, 650f, 1f, 650f);
        public AnimationCurve LambdaCurveG = AnimationCurve.Linear(0f, 570f, 1f, 570f);
        public AnimationCurve LambdaCurveB = AnimationCurve.Linear(0f, 570f, 1f, 475f);
        public AnimationCurve CloudExtinction = AnimationCurve.Linear(0f, 0f, 1f, 3f);
        public Gradient EdgeColor = new Gradient();
        public Gradient DarkColor = new Gradient();
        /// <summary>
        /// The grass curve is applied to _AmbientScale only when isCustomGrassScale is set.
        /// </summary>
        [HideInInspector]
        public AnimationCurve GrassAmbientCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        [HideInInspector]
        public float duration = 10f;//持续时间
        /// <summary>
        /// fadeTime is the length of each fade, so a non-initial state lasts 2 * fadeTime +
        /// duration before it reaches endTime.
        /// </summary>
        [HideInInspector]
        public float fadeTime = 0.1f;//渐变时间
        /// <summary>
        /// 强制进入标记
        /// </summary>
        [HideInInspector]
        public float enterTime;
        /// <summary>
        /// Set by ForceEnter and cleared by Exit; while set, the fade-in window reports onTime, and
        /// enterTime is only read when ForceEnter sets this flag.
        /// </summary>
        public bool forceEnter = false;
        public bool isCustomGrassScale = false;
        /// <summary>
        /// Null entries are skipped by every loop that calls the component hooks.
        /// </summary>
        public List<WeatherComp> ComponentArray = new List<WeatherComp>();
        public Machine machine { get; internal set; }
        public bool isActive => machine.IsCurrentState(stateID);
        /// <summary>
        /// Example with fadeTime 0.1 and duration 10: elapsed 0.05 gives fadeIn, 0.1 through 10.1
        /// gives onTime, 10.15 gives fadeOut, and 10.2 or more gives endTime; startTime 23.5 with
        /// curTime 0.2 wraps to elapsed 0.7.
        /// </summary>
        public fadeState curFadeState
        {
            get
            {
                if (machine.InitialName == stateID)
                {
                    return fadeState.onTime;
                }
                else
                {
                    float CurPassTime = machine.curTime - startTime;
                    if (CurPassTime < 0f)
                    {
                        CurPassTime += 24f;
                    }

                    if (CurPassTime >= 2 * fadeTime + duration)
                    {
                        return fadeState.endTime;
                    }
                    else if (CurPassTime < fadeTime)
                    {
                        return forceEnter ? fadeState.onTime : fadeState.fadeIn;
                    }
                    else if (CurPassTime > fadeTime + duration)
                    {
                        return fadeState.fadeOut;
                    }
                    else
                    {
                        return fadeState.onTime;
                    }
                }
            }
        }
        /// <summary>
        /// Compared with machine.InitialName to tell whether this is the initial state, which has
        /// no fade phases.
        /// </summary>
        public string stateID;
        public bool isNight;

        /// <summary>
        /// Set by Enter to the current time, or by ForceEnter to a time enterTime earlier; every
        /// phase measures elapsed time from here.
        /// </summary>
        private float startTime;
        /// <summary>
        /// Snapshot of what was on screen when Enter ran, used only as FadeIn's starting values.
        /// </summary>
        private float startSunIntensty;
        private float startDarkness;
        private float startStar;
        private float startSunsetPower;
        private Color diffuseStart;
        private Color sunEndStart;
        private Color fogEndStart;
        private Color sunsetStart;
        private float fogIntensityStart;
        private float lambdaRStart;
        private float lambdaGStart;
        private float lambdaBStart;
        private float reflectionStart;
        private float grassAmbientStart;
        private float cloudyExStart;

        private Color edgeColorStart;
        private Color darkColorStart;

        /// <summary>
        /// t is elapsed time over fadeTime and lies in 0..1 during fadeIn, for example 0.05 / 0.1 =
        /// 0.5; blending toward each curve at 0 makes the hand-off to Update, which starts at t =
        /// 0, continuous.
        /// </summary>
        protected virtual float FadeIn()
        {
            float CurPassTime = machine.curTime - startTime;
            if (CurPassTime < 0f)
            {
                CurPassTime += 24f;
            }
            var t = CurPassTime / fadeTime;
            machine.skyboxSetting.SunIntensity = Mathf.Lerp(startSunIntensty, SunIntensity.Evaluate(0), t);
            machine.skyboxSetting.SkyDarkness = Mathf.Lerp(startDarkness, SkyDarkness.Evaluate(0), t);
            machine.skyboxSetting.StarIntensity = Mathf.Lerp(startStar, StarIntensity.Evaluate(0), t);
            machine.skyboxSetting.SunsetPower = Mathf.Lerp(startSunsetPower, SunsetPower.Evaluate(0), t);

            var diffuse = Color.Lerp(diffuseStart, AmbientGradient.Evaluate(0), t);
            Shader.SetGlobalColor("_DiffuseEnd", diffuse);
            var sunEnd = Color.Lerp(sunEndStart, SunColor.Evaluate(0), t);
            Shader.SetGlobalColor("_SunEnd", sunEnd);
            machine.skyboxSetting.SunsetColor = Color.Lerp(sunsetStart, SunsetColor.Evaluate(0), t);
            var fogColor = Color.Lerp(fogEndStart, FogColor.Evaluate(0), t);
            Shader.SetGlobalColor("_FogColor", fogColor);
            var fog = Mathf.Lerp(fogIntensityStart, fogIntensity.Evaluate(0), t);
            Shader.SetGlobalFloat("_FogIntensity", fog);

            machine.skyboxSetting.SunsetColor = Color.Lerp(sunsetStart, SunsetColor.Evaluate(0), t);
            float lambdaR = Mathf.Lerp(lambdaRStart, LambdaCurveR.Evaluate(0), t);
            float lambdaG = Mathf.Lerp(lambdaGStart, LambdaCurveG.Evaluate(0), t);
            float lambdaB = Mathf.Lerp(lambdaBStart, LambdaCurveB.Evaluate(0), t);
            machine.skyboxSetting.SetLambdaValue(lambdaR, lambdaG, lambdaB);

            var reflection = Mathf.Lerp(reflectionStart, ReflectIntensityCurve.Evaluate(0), t);
            RenderSettings.reflectionIntensity = reflection;

            // The grass and cloud start values are captured in Enter only under these same flags.
            if (isCustomGrassScale)
            {
                float grassAmbient = Mathf.Lerp(grassAmbientStart, GrassAmbientCurve.Evaluate(0), t);
                Shader.SetGlobalFloat("_AmbientScale", grassAmbient);
            }

            if (machine.skyboxSetting.RealCloudy)
            {
                var edgeColor = Color.Lerp(edgeColorStart, EdgeColor.Evaluate(0), t);
                var darkColor = Color.Lerp(darkColorStart, DarkColor.Evaluate(0), t);
                float cloudyEx = Mathf.Lerp(cloudyExStart, CloudExtinction.Evaluate(0), t);
                machine.skyboxSetting.CloudExtinction = cloudyEx;
                machine.skyboxSetting.DarkColor = darkColor;
                machine.skyboxSetting.EdgeColor = edgeColor;
            }

            foreach (var com in ComponentArray)
            {
                if (com == null)
                {
                    continue;
                }
                com.OnFadeIn(t);
            }
            return t;
        }

        /// <summary>
        /// Elapsed time is counted from the end of the fade-in, so t = 0 is the curves' start and t
        /// = 1 is duration later.
        /// </summary>
        protected virtual float Update()
        {
            float CurPassTime = machine.curTime - startTime - fadeTime;
            if (CurPassTime < 0f)
            {
                CurPassTime += 24f;
            }
            // A forced entry counts its first fadeTime as onTime, which starts at the curves' beginning.
            if (forceEnter && CurPassTime >= 24f - fadeTime)
            {
                CurPassTime = 0f;
            }

            float t;
            // The initial state uses the whole 24-unit cycle as its span, so its curves describe a
            // full day.
            if (stateID != machine.InitialName)
            {
                t = CurPassTime / duration;
            }
            else
            {
                t = CurPassTime / 24f;
            }

            machine.skyboxSetting.SkyDarkness = SkyDarkness.Evaluate(t);
            machine.skyboxSetting.SunIntensity = SunIntensity.Evaluate(t);
            machine.skyboxSetting.StarIntensity = StarIntensity.Evaluate(t);
            machine.skyboxSetting.SunsetPower = SunsetPower.Evaluate(t);
            Shader.SetGlobalColor("_DiffuseEnd", AmbientGradient.Evaluate(t));
            Shader.SetGlobalColor("_SunEnd", SunColor.Evaluate(t));
            Shader.SetGlobalColor("_FogColor", FogColor.Evaluate(t));
            Shader.SetGlobalFloat("_FogIntensity", fogIntensity.Evaluate(t));
            machine.skyboxSetting.SunsetColor = SunsetColor.Evaluate(t);
            machine.skyboxSetting.SetLambdaValue(LambdaCurveR.Evaluate(t), LambdaCurveG.Evaluate(t), LambdaCurveB.Evaluate(t));
            RenderSettings.reflectionIntensity = ReflectIntensityCurve.Evaluate(t);
            if (isCustomGrassScale)
            {
                Shader.SetGlobalFloat("_AmbientScale", GrassAmbientCurve.Evaluate(t));
            }
            if (machine.skyboxSetting.RealCloudy)
            {
                machine.skyboxSetting.CloudExtinction = CloudExtinction.Evaluate(t);
                machine.skyboxSetting.EdgeColor = EdgeColor.Evaluate(t);
                machine.skyboxSetting.DarkColor = DarkColor.Evaluate(t);
            }

            foreach (var com in ComponentArray)
            {
                if (com == null)
                {
                    continue;
                }
                com.OnUpdate(t);
            }
            return t;
        }

        /// <summary>
        /// t runs 0..1 over the fadeOut window; with fadeTime 0.1, duration 10 and elapsed 10.15, t
        /// = (10.15 - 0.1 - 10) / 0.1 = 0.5.
        /// </summary>
        protected virtual float FadeOut()
        {
            float CurPassTime = machine.curTime - startTime;
            if (CurPassTime < 0)
            {
                CurPassTime += 24f;
            }
            var t = (CurPassTime - fadeTime - duration) / fadeTime;
            // Targets are the initial state's curves at the time the fade will end, as a day
            // fraction; curTime 23.95 plus 0.1 wraps to 0.05, giving 0.05 / 24.
            float nextTime = machine.curTime + fadeTime;
            if (nextTime > 24)
            {
                nextTime %= 24f;
            }
            float curDayTime = nextTime / 24f;
            float skyIntensity = machine.InitialState.SunIntensity.Evaluate(curDayTime);
            float skyDarkness = machine.InitialState.SkyDarkness.Evaluate(curDayTime);
            float starIntensity = machine.InitialState.StarIntensity.Evaluate(curDayTime);
            float sunsetPower = machine.InitialState.SunsetPower.Evaluate(curDayTime);

            // These four blend from the value already on the skybox, so each call moves a fraction
            // t of the remaining gap rather than starting from this state's curve ends.
            machine.skyboxSetting.SunIntensity = Mathf.Lerp(machine.skyboxSetting.SunIntensity, skyIntensity, t);
            machine.skyboxSetting.SkyDarkness = Mathf.Lerp(machine.skyboxSetting.SkyDarkness, skyDarkness, t);
            machine.skyboxSetting.StarIntensity = Mathf.Lerp(machine.skyboxSetting.StarIntensity, starIntensity, t);
            machine.skyboxSetting.SunsetPower = Mathf.Lerp(machine.skyboxSetting.SunsetPower, sunsetPower, t);

            Color initColor = machine.InitialState.AmbientGradient.Evaluate(curDayTime);
            Color InitSunColor = machine.InitialState.SunColor.Evaluate(curDayTime);
            Color InitFogColor = machine.InitialState.FogColor.Evaluate(curDayTime);
            Color initSunsetC = machine.InitialState.SunsetColor.Evaluate(curDayTime);
            float InitfogInt = machine.InitialState.fogIntensity.Evaluate(curDayTime);
            Vector3 initLambda = new Vector3(machine.InitialState.LambdaCurveR.Evaluate(curDayTime), machine.InitialState.LambdaCurveG.Evaluate(curDayTime), machine.InitialState.LambdaCurveB.Evaluate(curDayTime));
            float initRefl = machine.InitialState.ReflectIntensityCurve.Evaluate(curDayTime);

            // The remaining values blend from this state's curves at 1, where Update left them,
            // toward the initial state's values.
            Color curS = Color.Lerp(AmbientGradient.Evaluate(1), initColor, t);
            Color S = Color.Lerp(SunColor.Evaluate(1), InitSunColor, t);
            Color FC = Color.Lerp(FogColor.Evaluate(1), InitFogColor, t);
            machine.skyboxSetting.SunsetColor = Color.Lerp(SunsetColor.Evaluate(1), initSunsetC, t);
            float InitF = Mathf.Lerp(fogIntensity.Evaluate(1), InitfogInt, t);

            float InitR = Mathf.Lerp(LambdaCurveR.Evaluate(1), initLambda.x, t);
            float InitG = Mathf.Lerp(LambdaCurveG.Evaluate(1), initLambda.y, t);
            float InitB = Mathf.Lerp(LambdaCurveB.Evaluate(1), initLambda.z, t);
            float InitRef = Mathf.Lerp(ReflectIntensityCurve.Evaluate(1), initRefl, t);

            Shader.SetGlobalColor("_DiffuseEnd", curS);
            Shader.SetGlobalColor("_SunEnd", S);
            Shader.SetGlobalColor("_FogColor", FC);
            Shader.SetGlobalFloat("_FogIntensity", InitF);
            machine.skyboxSetting.SetLambdaValue(InitR, InitG, InitB);
            RenderSettings.reflectionIntensity = InitRef;
            if (isCustomGrassScale)
            {
                float initgrass = machine.InitialState.GrassAmbientCurve.Evaluate(curDayTime);
                float InitG1 = Mathf.Lerp(GrassAmbientCurve.Evaluate(1), initgrass, t);
                Shader.SetGlobalFloat("_AmbientScale", InitG1);
            }

            if (machine.skyboxSetting.RealCloudy)
            {
                float cloudExt = machine.InitialState.CloudExtinction.Evaluate(curDayTime);
                machine.skyboxSetting.CloudExtinction = Mathf.Lerp(CloudExtinction.Evaluate(1), cloudExt, t);
                Color curTopCl = machine.InitialState.EdgeColor.Evaluate(curDayTime);
                Color curDarkCl = machine.InitialState.DarkColor.Evaluate(curDayTime);
                machine.skyboxSetting.DarkColor = Color.Lerp(DarkColor.Evaluate(1), curDarkCl, t);
                machine.skyboxSetting.EdgeColor = Color.Lerp(EdgeColor.Evaluate(1), curTopCl, t);
            }
            foreach (var com in ComponentArray)
            {
                if (com == null)
                {
                    continue;
                }
                // Components also receive the target day fraction so they can match the initial
                // state.
                com.OnFadeOut(t, curDayTime);
            }
            return t;
        }

        /// <summary>
        /// Runs the step that matches the current fade state.
        /// </summary>
        public virtual void Execute()
        {
            switch (curFadeState)
            {
                case fadeState.endTime:
                    // The fade-out is over, so control returns to the machine's initial state.
                    machine.ChangeState(machine.InitialState.stateID);
                    break;
                case fadeState.onTime:
                    Update();
                    break;
                case fadeState.fadeIn:
                    FadeIn();
                    break;
                case fadeState.fadeOut:
                    FadeOut();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 强制启动状态
        /// </summary>
        public virtual void ForceEnter()
        {
            // Guarded by forceEnter so repeated calls keep the first startTime; it places
            // startTime enterTime earlier, for example curTime 1 and enterTime 3 give -2, wrapped
            // to 22, and it takes no start snapshot, since the fade-in is reported as onTime.
            if (!forceEnter)
            {
                forceEnter = true;
                startTime = machine.curTime - enterTime;
                if (startTime < 0f)
                {
                    startTime += 24f;
                }
                foreach (var com in ComponentArray)
                {
                    if (com == null)
                    {
                        continue;
                    }
                    com.OnEnter(machine);
                }
            }
        }

        /// <summary>
        /// 开始状态
        /// </summary>
        public virtual void Enter()
        {
            // The initial state records nothing because it never fades in, and its components get
            // no OnEnter from here.
            if (machine.InitialName != stateID)
            {
                startTime = machine.curTime;
                startSunIntensty = machine.skyboxSetting.SunIntensity;
                startDarkness = machine.skyboxSetting.SkyDarkness;
                startStar = machine.skyboxSetting.StarIntensity;
                startSunsetPower = machine.skyboxSetting.SunsetPower;

                diffuseStart = Shader.GetGlobalColor("_DiffuseEnd");
                sunEndStart = Shader.GetGlobalColor("_SunEnd");
                fogEndStart = Shader.GetGlobalColor("_FogColor");
                sunsetStart = machine.skyboxSetting.SunsetColor;
                fogIntensityStart = Shader.GetGlobalFloat("_FogIntensity");
                var vee = machine.skyboxSetting.GetLambdaValue();
                lambdaRStart = vee.x;
                lambdaGStart = vee.y;
                lambdaBStart = vee.z;
                reflectionStart = RenderSettings.reflectionIntensity;
                if (isCustomGrassScale)
                {
                    grassAmbientStart = Shader.GetGlobalFloat("_AmbientScale");
                }
                if (machine.skyboxSetting.RealCloudy)
                {
                    cloudyExStart = machine.skyboxSetting.CloudExtinction;
                    edgeColorStart = machine.skyboxSetting.EdgeColor;
                    darkColorStart = machine.skyboxSetting.DarkColor;
                }
                foreach (var com in ComponentArray)
                {
                    if (com == null)
                    {
                        continue;
                    }
                    com.OnEnter(machine);
                }
            }
        }

        /// <summary>
        /// 退出状态
        /// </summary>
        public virtual void Exit()
        {
            // Clearing the force flag and enterTime lets the next entry fade in normally.
            forceEnter = false;
            enterTime = 0f;
            foreach (var com in ComponentArray)
            {
                if (com == null)
                {
                    continue;
                }
                com.OnExit();
            }
        }

        /// <summary>
        /// 强制在fade in中被切换状态，强制退出状态
        /// </summary>
        public virtual void ForceExit(State nextState)
        {
        }
    }
}
