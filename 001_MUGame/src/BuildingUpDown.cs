/*
 * Swings the object back and forth along a normalized axis around its start position, moving the
 * offset between -radius and +radius at speed units per second.
 */
using UnityEngine;

public class BuildingUpDown : MonoBehaviour
{
    float curRadius = 0.0f;
    Vector3 oriPos;
    public float radius = 2.0f;
    public float speed = 1.0f;
    float dir = 1.0f;
    public Vector3 axis = new Vector3(0.0f, 0.0f, 1.0f);

    // Use this for initialization
    void Start()
    {
        axis.Normalize();
        // Update rebuilds the position from this start point every frame, so other changes to the
        // position are overwritten.
        oriPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        curRadius += Time.deltaTime * speed * dir;
        // When the offset passes an end it is clamped there and the direction flips. With radius 2
        // and speed 1, one full swing 0→2→-2→0 takes about 8 seconds.
        if (curRadius > radius && dir > 0)
        {
            dir = -1.0f;
            curRadius = radius;
        }

        if (curRadius < radius * -1.0f && dir < 0)
        {
            dir = 1.0f;
            curRadius = -1.0f * radius;
        }

        var t = oriPos + curRadius * axis.normalized;
        gameObject.transform.position = t;
    }
}
