using UnityEngine;

/// <summary>
/// Only holds materials assigned in the Inspector. Start and Update do nothing.
/// </summary>
public class UiMaterial : MonoBehaviour {

    public UnityEngine.Material[] MaterialArr;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
