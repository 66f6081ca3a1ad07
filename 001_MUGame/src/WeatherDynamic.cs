/*
 * Component that connects stage lifecycle calls to an assigned Weather.Machine: the two
 * OnEnterStage overloads pick static or weather-specific initialisation, ChangeWeather switches
 * state, OnLeaveScene and OnDestroy exit the machine, and every call does nothing while
 * weatherMachine is unset.
 */
using UnityEngine;

/// <summary>
/// 挂载后可以使得编辑器内产生天气效果
/// </summary>
[ExecuteInEditMode]
public class WeatherDynamic : MonoBehaviour
{
    /// <summary>
    /// 手动更新关闭下自动逐帧修改所有参数
    /// </summary>
    public static bool IsAutoUpdate = false;

    
    public Weather.Machine weatherMachine;

    private void OnEnable()
    {
    }

	void Start ()
	    {
	    }

    /// <summary>
    /// 用来初始化进入关卡时执行
    /// </summary>
    public void OnEnterStage(float time_ofday)
    {
        if (weatherMachine != null)
        {
            weatherMachine.StaitcInit(time_ofday);
        }
    }


    /// <summary>
    /// 初始化时根据传入参数判定进入何种天气
    /// </summary>
    public void OnEnterStage(float time_ofday, string weather, float enter_time)
    {
        if (weatherMachine != null)
        {
            weatherMachine.Initialize(time_ofday, weather, enter_time);
        }
    }

    /// <summary>
    ///运行时切换天气效果，用到切换场景改变天气效果时
    /// </summary>
    public void ChangeWeather(string weather)
    {
        if (weatherMachine != null)
        {
            weatherMachine.ChangeState(weather);
        }
    }

    /// <summary>
    /// 离开关卡时退出天气效果
    /// </summary>
    public void OnLeaveScene()
    {
        if (weatherMachine != null)
        {
            weatherMachine.Exit();
        }
    }

	public void OnUpdate ()
	    {
        // The machine only advances when a caller invokes OnUpdate during play mode, not in edit
        // mode.
        if (weatherMachine != null && Application.isPlaying)
        {
            weatherMachine.Execute();
        }
	    }

	void OnDestroy ()
	    {
        if (weatherMachine != null)
        {
            weatherMachine.Exit();
        }
	    }
}
