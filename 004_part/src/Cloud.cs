/*
 * Drifts the object in a straight line along dir at speed. Every timeLength seconds it snaps the
 * object back to a point 20 units behind mTarget, against the drift, offset by a random 1 to 20
 * units on x and z.
 */
using System;
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
[AddComponentMenu("GOWE/Cloud")]
public class Cloud : MonoBehaviour
{
    public Transform mTarget;
    public Vector3 dir = Vector3.one;
    private Vector3 startPos = Vector3.zero;
    public float speed = 5;
    public float timeLength = 10;
    private float time = 0;
    private Transform selfTrans;
    void Start()
    {
        selfTrans = transform;
        FindStartPos();
    }

    void Update()
    {
        // Without a target the timer stays expired, so repositioning is retried every frame while
        // the drift continues.
        time -= Time.deltaTime;
        if (time <= 0)
        {
            FindStartPos();
        }

        selfTrans.position = selfTrans.position + speed * dir * Time.deltaTime;
    }

    private void FindStartPos()
    {
        if (mTarget == null)
        {
            return;
        }

        dir.Normalize();
        startPos = mTarget.position - dir * 20;
        startPos.x += UnityEngine.Random.Range(1f, 20f);
        startPos.z += UnityEngine.Random.Range(1f, 20f);
        gameObject.transform.position = startPos;
        time = timeLength;
    }
}
