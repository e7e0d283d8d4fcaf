/*
 * Each frame moves this object part of the way toward the target, giving a lagging, smoothed
 * follow.
 */
using UnityEngine;

public class CameraFollowSimple : MonoBehaviour
{
    public Transform target;

    public float smooth = 5.0f;
    
    void Update()
    {
        
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * smooth);
        
    }
}
