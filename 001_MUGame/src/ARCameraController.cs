using UnityEngine;

public class ARCameraController : MonoBehaviour {
    /// <summary>
    /// 摄像机组件.
    /// </summary>
    private Camera m_camera;

    private float w2cScale = 0.5f;

	// Use this for initialization
	void Start () {
        // Stays null if this GameObject has no Camera component.
        m_camera = this.gameObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
        
    }
}
