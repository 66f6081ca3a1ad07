/*
 * Measures frame rate on real time and draws both the latest reading and a five-reading average in
 * green at the screen's left. At Awake it may lower the Android resolution. One second after Start
 * it caps the frame rate at 60 and, if both exist, points the light effect at the hero.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    public float f_UpdateInterval = 0.5f;

    private float f_LastInterval;
    private int i_Frames;
    private float f_Fps;
    
    private float f_Fps_avr;
    private float f_Fps_out;
    private int avrScale;
    
    GUIStyle style;

    private void Awake()
    {
        SetScreen();
    }

    // Use this for initialization
    void Start()
    {
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
        avrScale = 0;
        f_Fps_avr = 0;
        f_Fps_out = 0;
        
        style = new GUIStyle();
        style.normal.textColor = new Color(0, 1, 0);
        style.fontSize = 40;

        // The delay is one second of scaled time, so a time scale of zero would hold it back.
        Invoke("LightFaceInit", 1.0f);
    }

    void OnGUI() {
        GUI.Label(new Rect(0, 300, 200, 200), "FPS:"+f_Fps.ToString("f2"), style);
        GUI.Label(new Rect(0, 350, 200, 200), "AVR:"+f_Fps_out.ToString("f2"), style);
    }
    
    void LightFaceInit() {
        Application.targetFrameRate = 60;
        if (MUInstance.TerrainBhr != null && MUInstance.LightEffect != null)
        {
            MUInstance.LightEffect.LookAtTarget = MUInstance.TerrainBhr.mHero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        i_Frames++;
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            // Frames counted over the real time elapsed, e.g. 30 frames in 0.52 s gives about
            // 57.7.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;

            avrScale++;
            f_Fps_avr = f_Fps_avr+f_Fps;
            // The average only changes after every fifth reading, so it is 0 for the first few
            // seconds.
            if (avrScale == 5)
            {
                f_Fps_out = f_Fps_avr / 5;
                avrScale = 0;
                f_Fps_avr = 0;
            }
        }
    }

    void SetScreen()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            float width = 1536;
            float height = 864;

            // The 1920x1080 target needs over 2000 MB of memory and an aspect ratio below 1.4.
            if (SystemInfo.systemMemorySize > 2000 && (float)Screen.width / (float)Screen.height < 1.4f)
            {
                width = 1920;
                height = 1080;
            }

            float scrWidth = Screen.width;
            float scrHeight = Screen.height;

            float scaleX = width / scrWidth;
            float scaleY = height / scrHeight;

            // Only shrinks, never enlarges, and keeps the aspect ratio. For example, a 2560x1440
            // screen gives both scales as 0.6 and becomes 1536x864.
            if (scaleX < 1 && scaleY < 1)
            {
                float scale = scaleX < scaleY ? scaleX : scaleY;

                scrWidth *= scale;
                scrHeight *= scale;
                Screen.SetResolution((int)scrWidth, (int)scrHeight, true);
            }
        }
    }
}
