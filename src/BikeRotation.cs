/*
 * Reads the device's sideways tilt every physics step, converts it into a steering angle for the
 * wheel collider, and leans the bike body to match; strong tilts are nudged further toward full
 * lock.
 */
using UnityEngine;

public class BikeRotation : MonoBehaviour
{
    public WheelCollider wheel;
    public Transform body;
    public float rotationDegreesPerSecond = 45f;
    public float rotationDegreesAmount = 90f;
    private float totalRotation;
    private GameObject obj;
    private Vector3 rotate;
    // Start is called before the first frame update
    void Start()
    {
        rotate = this.gameObject.transform.localEulerAngles;
    }

    void FixedUpdate()
    {
        float tilt = Input.acceleration.x;
        if(tilt <-0.5f && tilt <0f)
        {
            // Lerp by Time.deltaTime / 10 moves tilt only a small fraction toward -1 each step, so
            // values past -0.5 grow slightly rather than snapping.
            tilt = Mathf.Lerp(tilt, -1, Time.deltaTime / 10f);
        }
        else if( tilt >0.5f)
        {
            tilt = Mathf.Lerp(tilt, 1, Time.deltaTime / 10f);
        }
      



        float angle = tilt * 2f;

        wheel.steerAngle = angle * 40f;

        body.transform.localEulerAngles = new Vector3(20, 0f, -wheel.steerAngle * 0.75f);
    }
}
