/*
 * Renders its camera with a replacement shader, chosen by replacebyTag, while a count of users is
 * nonzero. Setting aliveCount to 1 enables the component and renders once at once. Setting it to 0
 * disables it, which stops Update.
 */
using UnityEngine;

public class UIModelCamera : MonoBehaviour
{
    public Camera camera;
    public Shader useShader;
    public string replacebyTag  = "QUEUE";

    private int _aliveCount = 0;
    public int aliveCount
    {
        get
        {
            return _aliveCount;
        }
        set
        {
            if (value == 1)
            {
                enabled = true;
                // Rendering on the step to 1 fills the texture before the next Update.
                camera.RenderWithShader(useShader, replacebyTag);
            }
            else if (value == 0)
            {
                enabled = false;
            }
            _aliveCount = value;
        }
    }
    
    private RenderTexture _renderTexture;
    private RenderTexture renderTexture
    {
        get
        {
            if (_renderTexture == null)
            {
                // Fetched lazily from the manager the first time it is read.
                _renderTexture = UIModelManager.GetInstance().GetRenderTexture();
            }
            return _renderTexture;
        }
    }

    void Update()
    {
        if (aliveCount != 0)
        {
            camera.RenderWithShader(useShader, replacebyTag);
        }
    }
}
