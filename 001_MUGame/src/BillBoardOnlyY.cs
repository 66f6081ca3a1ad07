/*
 * Turns the object each frame to face the main camera around the vertical axis only, by aiming at
 * the camera position lowered to the object's own height, and only while its renderer is visible.
 */
using UnityEngine;

public class BillBoardOnlyY : MonoBehaviour
{
    Camera camera;
    bool isUpdate = false;

    // Use this for initialization
    void Start()
    {
        camera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isUpdate)
        {
            return;
        }
        var target = camera.transform.position;
        target.y = transform.position.y;

        transform.LookAt(target);
    }

    void OnBecameVisible()
    {
        isUpdate = true;
    }

    void OnBecameInvisible()
    {
        isUpdate = false;
    }
}
