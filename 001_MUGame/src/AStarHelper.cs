/*
 * Draws a magenta wire square of side Length in the Scene view for the object it sits on. The
 * square is either centred on the object's position or has that position as one corner. The static
 * show flag turns drawing off for every instance at once.
 */
using UnityEngine;

/// <summary>
/// A星标记
/// </summary>
public class AStarHelper : MonoBehaviour
{
    public static bool show = true;

    [SerializeField]
    private bool center;

    [SerializeField]
    private float length = 30.0f;

    public bool Center
    {
        get
        {
            return center;
        }
        set
        {
            center = value;
        }
    }

    public float Length
    {
        get
        {
            return length;
        }
        set
        {
            length = value;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
    }

    void OnDrawGizmos()
    {
        if (!show)
            return;
        Gizmos.color = Color.magenta;
        if (Center)
        {
            Gizmos.DrawWireCube(transform.position, new Vector3(length, 0, length));
        }
        else
        {
            // With length 30 the box centre shifts by (+15, 0, -15), so the square runs from the
            // object's x to x+30 and from z-30 to its z, making the position the corner with
            // minimum x and maximum z.
            Gizmos.DrawWireCube(transform.position + new Vector3(length / 2.0f, 0, -length / 2.0f), new Vector3(length, 0, length));
        }
    }
}
