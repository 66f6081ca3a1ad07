using UnityEngine;

public class ModifyRenderQueue : MonoBehaviour {
    /// <summary>
    /// Holds a render queue number set in the Inspector. Start and Update are empty.
    /// </summary>
    public int renderqueue = 100;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
