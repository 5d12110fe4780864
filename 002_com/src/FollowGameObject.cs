/*
 * Each frame, moves this object to the position of to while it is set.
 */
using UnityEngine;

public class FollowGameObject : MonoBehaviour
{
    public Transform to;
    void Update()
    {
        if (to)
        {
            transform.position = to.position;
        }
    }
}
