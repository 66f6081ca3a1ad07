/*
 * Loads a meteor particle prefab, gives it a fixed world position, rotation and fivefold scale,
 * then starts its particle system on enter and stops it on exit.
 */
using UnityEngine;
using MUEngine;

[CreateAssetMenu(menuName = "天气系统/添加组件/流星")]
public class MeteorComp : Weather.WeatherComp {

    GameObject effect;

    public override void OnEnter(Weather.Machine m) {
        //播放粒子特效
        MURoot.ResMgr.GetAsset("Weather_Liuxing.prefab",
           (string assetname, Object res) =>
           {
               effect = res as GameObject;
               effect.transform.position = new Vector3(215, 225, 148);
               effect.transform.rotation = Quaternion.Euler(-49.99991f, -91.85574f, 0f);
               effect.transform.localScale = 5 * Vector3.one;
           });

        // The effect plays only if it is already set at this point, which means the load callback
        // has already run, either during this call or on an earlier enter.
        if (effect != null)
        {
            ParticleSystem ps = effect.GetComponent<ParticleSystem>();
            ps.Play();
        }
    }

    public override void OnExit()
    {
        if (effect != null)
        {
            ParticleSystem ps = effect.GetComponent<ParticleSystem>();
            ps.Stop();
        }
    }
}
