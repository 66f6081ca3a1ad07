using UnityEngine;

public class BuildingRotate : MonoBehaviour {
    public Vector3 axis = new Vector3(0.0f, 0.0f, 1.0f);
    public float speed = 10.0f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns speed degrees per second about axis in local space.
        gameObject.transform.Rotate(axis, speed * Time.deltaTime);
	}
}
