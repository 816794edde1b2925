/*
 * Moves an enemy from point to point along its path in a loop and records the velocity of each
 * frame's step.
 */
using System;
using UnityEngine;

[Serializable]
public class WayPointPath
{
    public Vector3[] Path;
}

// Walks round its path's points at Speed while not IsDie.
public class EnemyMoveOnWall : MonoBehaviour
{
    public WayPointPath wayPointPath = new WayPointPath();
    public float Speed = 2;
    public bool IsDie { get; set; }
    public Vector2 CurrentSpeed { get; private set; }
    int pointIndex;

    void OnEnable()
    {
        pointIndex = 0;
    }

    void Update()
    {
        Vector3[] path = wayPointPath.Path;
        // A zero deltaTime would make the speed division below divide by zero.
        if (IsDie || path == null || path.Length == 0 || Time.deltaTime <= 0)
        {
            CurrentSpeed = Vector2.zero;
            return;
        }
        // The modulo wraps to the first point after the last one, and keeps the index in range if
        // the path gets shorter.
        pointIndex %= path.Length;
        Vector3 from = transform.position;
        transform.position = Vector3.MoveTowards(from, path[pointIndex], Speed * Time.deltaTime);
        if (transform.position == path[pointIndex])
        {
            pointIndex++;
        }
        // This is the velocity in units per second; a step of 0.1 over 0.05 s gives 2.
        CurrentSpeed = (transform.position - from) * (1 / Time.deltaTime);
    }
}
