// Stand-in for the Simple Waypoint System asset (not in this repo): PathManager and hoMove walking a transform along a path, called members only.
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints
    {
        get
        {
            Transform[] points = new Transform[transform.childCount];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = transform.GetChild(i);
            }
            return points;
        }
    }
}

public class hoMove : MonoBehaviour
{
    public PathManager path;
    public float speed = 5;
    public bool random_z2;
    bool moving, paused;
    int next;

    // Takes the path without starting on it.
    public void SetPath(PathManager newPath)
    {
        Stop();
        path = newPath;
    }

    public void StartMove()
    {
        next = 0;
        paused = false;
        moving = path;
    }

    public void Stop()
    {
        moving = false;
        next = 0;
    }

    public void Pause() { paused = true; }

    public void Resume() { paused = false; }

    public void ChangeSpeed(float value) { speed = value; }

    void Update()
    {
        if (!moving || paused) return;
        if (!path)
        {
            moving = false;
            return;
        }
        Transform[] points = path.waypoints;
        if (next < points.Length)
        {
            Vector3 target = points[next].position;
            if (transform.position != target) transform.LookAt(target);
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position != target || ++next < points.Length) return;
        }
        moving = false;
        // At the last waypoint, this stub calls the game's enemyCarCount.PATH_END with the path
        // name; the asset itself has no such tie to game classes.
        enemyCarCount.PATH_END(path.name, this);
    }
}
