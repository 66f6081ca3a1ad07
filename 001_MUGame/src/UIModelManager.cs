/*
 * Lazily created singleton that owns a 512x512 render texture and sets up the scene object
 * "UI_ModelCamera" to draw models into it. init builds the texture and sets up the camera with a
 * transparent clear. It then attaches or reuses a UIModelCamera on the same object. Callers place
 * a model in front of the camera with AddObject. They then either raise the alive count so
 * UIModelCamera renders every frame, or call RenderModelToTexture for a single render.
 */
using UnityEngine;

public class UIModelManager {
    
    private static UIModelManager _instance = null;

    public static UIModelManager GetInstance()
    {
        if(_instance==null)
        {
            _instance = new UIModelManager();
            // init runs once, right after construction.
            _instance.init();
        }
        return _instance;
    }


    public const string DragLayer = "DragModel";



    private RenderTexture rt;
    private UIModelCamera modelCamera;
    private Camera camera;

    public int modelSizeCoefficient=60000; //models scale size  
    public int monsterSizeCoefficient=22000;

    public void init()
    {
        if(rt == null)
        {
            rt = new RenderTexture(512, 512, 1, RenderTextureFormat.ARGB4444);
        }

        if (camera == null) {
            // The object must exist in the scene on first access, since the camera is read from it
            // without a check.
            GameObject cameraObj = GameObject.Find("UI_ModelCamera");

            camera = cameraObj.GetComponent<Camera>();

            // Aspect 1 matches the square texture; in orthographic mode, size 1.5 is half the view
            // height, so 3 units tall.
            camera.aspect = 1f;
            camera.orthographicSize = 1.5f;
            camera.enabled = false;
            // Only the actor, effect and default (0) layers reach the texture.
            camera.cullingMask = 1 << MUEngine.RenderLayerDef.RL_ACTOR;
            
            camera.cullingMask |= 1 << MUEngine.RenderLayerDef.RL_EFFECT;
            camera.cullingMask |= 1 << 0;

            // Only objects within 5 units of the camera are drawn.
            camera.farClipPlane = 5f;
            camera.clearFlags = CameraClearFlags.SolidColor;
            // A fully transparent clear leaves only model pixels visible in the texture.
            camera.backgroundColor = new Color32(0x00, 0x00, 0x00, 0x00);

            modelCamera = cameraObj.GetComponent<UIModelCamera>();
            if (modelCamera == null) modelCamera = cameraObj.AddComponent<UIModelCamera>();


            if (rt != null){
                camera.targetTexture = rt;
            }else{
                Debug.LogError("load renderTexture error !!!!!!!!!");
            }

            modelCamera.camera = camera;

            // The camera stays disabled, so it renders only through the explicit RenderWithShader
            // calls.
            camera.enabled = false;
            modelCamera.enabled = false;
        }
    }

    public RenderTexture GetRenderTexture(){
        return rt;
    }

    public void AddObject(GameObject obj,Vector3 offset)
    {
        // The offset is relative to the camera position.
        Vector3 posit =camera.transform.position;
        posit += offset;
        obj.transform.position = posit;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
    }

    public void AddAliveCount()
    {
        // The increment goes through the property, so the step from 0 to 1 enables UIModelCamera
        // and renders.
        if (modelCamera != null && modelCamera.aliveCount >= 0)
        {
            modelCamera.aliveCount++;
        }
    }

    public void SubtractAliveCount()
    {
        // Stops at zero; reaching 0 through the property disables UIModelCamera.
        if (modelCamera != null && modelCamera.aliveCount > 0)
        {
            modelCamera.aliveCount--;
        }
    }

    public void RenderModelToTexture()
    {
        if(camera !=null)
        {
            // Uses the same shader and tag as UIModelCamera's per-frame rendering.
            camera.RenderWithShader(modelCamera.useShader,modelCamera.replacebyTag);
        }
    }
}
