/*
 * Carries out debug commands that switch scene weather on or off, set its time or state, and hide
 * groups of scene objects by shader or renderer type. It also has helpers for the streaming-assets
 * URL, UI raycaster toggling and a real-time clock. OnGameCmd acts only on commands containing
 * "Egn_", picks a branch by substring tests in a fixed order, and returns quietly on any
 * exception. Weather commands act on the first WeatherDynamic found in the scene, and numeric
 * arguments are read from the last one or two characters of the command.
 */
using System;
using GOGUI;
using MUEngine;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    public class MMUTool
    {       
        public static void OnGameCmd(string cmd)
        {
            // A null command throws on Contains and is caught below, so it does nothing.
            try
            {
                if (cmd.Contains("Egn_"))
                {                  
                    // Branch order matters because the tests are substring matches.
                    // "Egn_WeatherOn", "Egn_WeatherOff" and "Egn_WeatherTime" all contain
                    // "Egn_Weather", so the general state command has to be tested last.
                    if (cmd.Contains("Egn_WeatherOn"))
                    {
                        //开启雨雪天气
                        WeatherDynamic wd = UnityEngine.Object.FindObjectOfType<WeatherDynamic>();
                        // Loading happens only when no WeatherDynamic is found, so repeating the
                        // command while one is present does nothing.
                        if (wd == null)
                        {
                            //雨/雪 天气脚本 需指定天气配制表  在这里添加动态加载路径需求
                            MURoot.ResMgr.GetAsset("LYC_WeatherObj.prefab", (string assetname, UnityEngine.Object res) =>
                            {
                               GameObject weatherOBJ = res as GameObject;
                                wd = weatherOBJ.GetComponent<WeatherDynamic>() ;

                                // The empty catch swallows failures in the skybox and machine
                                // setup, such as a missing MeshRenderer.
                                try
                                {
                                    // The skybox uses the shared material of the MeshRenderer on
                                    // the same object as the weather component.
                                    RenderSettings.skybox = wd.GetComponent<MeshRenderer>().sharedMaterial;
                                    if (wd.weatherMachine != null) 
                                        wd.weatherMachine.Initialize(8, null, 0f);                                  //_ 天气初始化 
                                    WeatherDynamic.IsAutoUpdate = true;
                                }
                                catch
                                { 
                                }
                            });
                        }                       
                    }
                    else if (cmd.Contains("Egn_WeatherOff"))
                    {
                        //关闭雨雪天气
                        WeatherDynamic wd = UnityEngine.Object.FindObjectOfType<WeatherDynamic>();
                        // Releases the found weather object through the resource manager under the
                        // same asset name used for loading, then clears the scene skybox.
                        if (wd != null)
                        {
                            //雨/雪 需指定动态加载路径
                            MURoot.ResMgr.ReleaseAsset("LYC_WeatherObj.prefab", wd.gameObject);
                            RenderSettings.skybox = null;
                            WeatherDynamic.IsAutoUpdate = true;
                        }                        
                    }
                    else if (cmd.Contains("Egn_WeatherTime"))
                    {
                        //设置雨雪时间
                        string name = cmd.Substring(cmd.Length - 2, 2);//获取名称          
                        int num = 100;
                        // The last two characters are the time value, so "Egn_WeatherTime45" sets
                        // curTime to 45; if they do not parse as a number, nothing changes.
                        if (int.TryParse(name, out num))
                        {
                            WeatherDynamic wd = UnityEngine.Object.FindObjectOfType<WeatherDynamic>();                            
                            if (wd != null)
                            {
                                Weather.Machine t  = wd.weatherMachine;
                                if (t != null)
                                {
                                    t.curTime = num;                                    
                                }
                            }
                        }; 
                    }
                    else if (cmd.Contains("Egn_Weather"))
                    {
                        //设置是否有雨雪
                        string name = cmd.Substring(cmd.Length - 1, 1);//获取名称          
                        int num = 100;
                        // The last character is an index into the machine's states. "Egn_Weather2"
                        // switches to states[2] when at least three states exist, then calls
                        // OnUpdate straight away.
                        if (int.TryParse(name, out num))
                        {
                            WeatherDynamic wd = UnityEngine.Object.FindObjectOfType<WeatherDynamic>();
                            
                            if (wd != null)
                            {
                                Weather.Machine t = wd.weatherMachine;
                                // The Count check stops an index past the last state from being
                                // used.
                                if (t != null && t.states.Count > num)
                                {
                                    wd.ChangeWeather(t.states[num].stateID);
                                    wd.OnUpdate();                                                                 
                                }                                                           
                            }
                        }
                    }
                    else if (cmd.Contains("Egn_Del"))
                    {
                        //逐个测试项 植被 地表 建筑 相关着色器项
                        string name = cmd.Substring(cmd.Length - 1, 1);//获取名称          
                        int num = 100;
                        if (int.TryParse(name, out num))
                        {
                            // The digit picks a group to hide. Digits 0 to 3 match the shader of
                            // each active object's shared material, 4 takes objects with a
                            // SkinnedMeshRenderer, and 8 and 9 find the rain and snow clones by
                            // name. Any other digit does nothing.
                            if (num == 0)
                            {
                                //植被
                                GameObject[] gs = UnityEngine.Object.FindObjectsOfType<GameObject>();
                                // FindObjectsOfType returns only active objects, and nothing in
                                // this method makes hidden objects active again, so a repeated
                                // command skips objects it has already hidden.
                                foreach (GameObject g in gs)
                                {
                                    if (g.activeSelf)
                                    {
                                        // Only the first Renderer on the object and its first
                                        // shared material are checked, so other materials on a
                                        // multi-material renderer are ignored.
                                        Renderer renderer = g.GetComponent<Renderer>();
                                        if (renderer != null)
                                        {
                                            Material material = renderer.sharedMaterial;
                                            if (material != null)
                                            {
                                                Shader shader = material.shader;
                                                if (shader != null && shader.name == "GOE/PBRGrassBillboardBig")
                                                {
                                                    g.SetActive(false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (num == 1)
                            {
                                //树叶片
                                GameObject[] gs = UnityEngine.Object.FindObjectsOfType<GameObject>();
                                foreach (GameObject g in gs)
                                {
                                    if (g.activeSelf)
                                    {
                                        Renderer renderer = g.GetComponent<Renderer>();
                                        if (renderer != null)
                                        {
                                            Material material = renderer.sharedMaterial;
                                            if (material != null)
                                            {
                                                Shader shader = material.shader;
                                                if (shader != null && shader.name == "GOE/PBRBillBoardLeafAOStaticBatch")
                                                {
                                                    g.SetActive(false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (num == 2)
                            {
                                //地表
                                GameObject[] gs = UnityEngine.Object.FindObjectsOfType<GameObject>();
                                foreach (GameObject g in gs)
                                {
                                    if (g.activeSelf)
                                    {
                                        Renderer renderer = g.GetComponent<Renderer>();
                                        if (renderer != null)
                                        {
                                            Material material = renderer.sharedMaterial;
                                            if (material != null)
                                            {
                                                Shader shader = material.shader;
                                                if (shader != null && shader.name == "GOE/PBRTerrain")
                                                {
                                                    g.SetActive(false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (num == 3)
                            {
                                //着水
                                GameObject[] gs = UnityEngine.Object.FindObjectsOfType<GameObject>();
                                foreach (GameObject g in gs)
                                {
                                    if (g.activeSelf)
                                    {
                                        Renderer renderer = g.GetComponent<Renderer>();
                                        if (renderer != null)
                                        {
                                            Material material = renderer.sharedMaterial;
                                            if (material != null)
                                            {
                                                Shader shader = material.shader;
                                                if (shader != null && shader.name == "NPR/Water NPR RuntimeReflect")
                                                {
                                                    g.SetActive(false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (num == 4)
                            {
                                //角色
                                GameObject[] gs = UnityEngine.Object.FindObjectsOfType<GameObject>();
                                foreach (GameObject g in gs)
                                {
                                    if (g.activeSelf)
                                    {
                                        // Characters are matched by having a SkinnedMeshRenderer
                                        // rather than by shader.
                                        SkinnedMeshRenderer renderer = g.GetComponent<SkinnedMeshRenderer>();//SkeletonMesh
                                        if (renderer != null)
                                        {
                                            g.SetActive(false);
                                        }
                                    }
                                }
                            }
                            else if (num == 8)
                            {
                                //雨滴
                                GameObject rain = GameObject.Find("PPRain(Clone)");
                                // GameObject.Find returns only active objects, so once the clone
                                // is hidden a second command no longer finds it.
                                if (rain != null)
                                {
                                    rain.SetActive(false);
                                }
                            }
                            else if (num == 9)
                            {
                                //雪
                                GameObject snow = GameObject.Find("PPSnow(Clone)");
                                if (snow != null)
                                {
                                    snow.SetActive(false);
                                }
                            }                            
                        }
                    }

                    // Every "Egn_" command ends here and never reaches the switch below.
                    return;
                }


            }
            catch
            {
                return;
            }
            // The only case does nothing, so commands without "Egn_" have no effect.
            switch (cmd)
            {
                case "gm":
                    break;
            }
        }

        public static String GetStringAssetPath()
        {
            string dataPath;

            if (Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                dataPath = "jar:file://" + Application.dataPath + "!/assets/";
            }

            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                dataPath = "file:///" + Application.dataPath + "/Raw/";
            }

            else // For standalone player.
            {
                // Every platform other than Android and iPhone, the editor included, takes this
                // path.
                dataPath = "file:///" + Application.dataPath + "/StreamingAssets/";
            }

            return dataPath;
        }



        #region 特殊处理阻挡
        /// <summary>
        /// 设置是否响应射线
        /// </summary>
        public static bool SetViewRaycasterEnabled(GameObject obj, bool enabled)
        {
            // Tries the standard GraphicRaycaster first and the CustomGraphicRaycaster only after
            // it, so when both are present only the first is changed. Returns false for a null
            // object or when neither component is present.
            if (obj == null)
            {
                return false;
            }
            var ray = obj.GetComponent<GraphicRaycaster>();
            if (ray != null)
            {
                ray.enabled = enabled;
                return true;
            }
            var cray = obj.GetComponent<CustomGraphicRaycaster>();
            if (cray != null)
            {
                cray.enabled = enabled;
                return true;

            }
            return false;
        }
        #endregion


        #region FPS相关
        /// <summary>
        /// Returns the time kept by MURoot.RealTime, not a value read from Unity's Time class.
        /// </summary>
        public static float GetRealTimeSinceStart()
        {
            return MURoot.RealTime.RealTime;
        }
        #endregion
    }
}
