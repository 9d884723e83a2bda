/*
 * Each frame, deactivates its own object once the target is further ahead than behindDistance on
 * any enabled axis. With z on and distance 10, a target at 25 and the object at 14 give a gap of
 * 11, which hides it.
 */
using UnityEngine;

public class AutoRecycleBehindGameObject : MonoBehaviour
{
    public Transform theObject;

    public bool x;
    public bool y;
    public bool z;

    public Vector3 behindDistance;

    void Update()
    {
        if (theObject == null)
        {
            return;
        }
        var behind = theObject.position - transform.position;
        if ((x && behind.x > behindDistance.x) || (y && behind.y > behindDistance.y) || (z && behind.z > behindDistance.z))
        {
            gameObject.SetActive(false);
        }
    }
}
