// Stand-in for the car-controller kit's vehicle controller. While it can be controlled and its engine
// runs, axis "Vertical" speeds the car up (or brakes) along its forward and "Horizontal" turns it.
// It answers the messages the scripts send to cars.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    public bool engineRunning;
    public bool lowBeamHeadLightsOn;
    public bool useAccelerometerForSteering;

    // km/h, read from the Rigidbody.
    public float speed;
    public float maxspeed = 200f;
    public float acceleration = 10f;
    public float steerAngle = 40f;
    public float highspeedsteerAngle = 25f;
    public float NoS = 100f;

    Rigidbody rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (canControl && engineRunning)
        {
            float forwardSpeed = Vector3.Dot(rigid.velocity, transform.forward) + Input.GetAxis("Vertical") * acceleration * Time.deltaTime;
            transform.Rotate(0f, Input.GetAxis("Horizontal") * Mathf.Lerp(steerAngle, highspeedsteerAngle, speed / maxspeed) * Time.deltaTime, 0f);
            rigid.velocity = transform.forward * Mathf.Clamp(forwardSpeed, -10f, maxspeed / 3.6f);
        }

        speed = rigid.velocity.magnitude * 3.6f;
    }

    void EnableController()
    {
        canControl = true;
        engineRunning = true;
    }

    void DisableController()
    {
        canControl = false;
    }

    void EnableEngine()
    {
        engineRunning = true;
    }

    void DisableEngine()
    {
        engineRunning = false;
    }

    void EnableLights()
    {
        lowBeamHeadLightsOn = true;
    }

    void Horn()
    {
        Debug.Log(name + " horn");
    }

    void EnableAccelerometer()
    {
        useAccelerometerForSteering = true;
    }

    void DisableAccelerometer()
    {
        useAccelerometerForSteering = false;
    }
}
