/*
 * Keeps a camera circling a target at a fixed distance. Start seeds the yaw and pitch from the
 * camera's current rotation. LateUpdate then advances the yaw every frame, eases smoothed angles
 * toward the raw ones, and places the camera on the smoothed rotation, facing the target.
 */
using UnityEngine;

public class TCS_OrbitCamera : MonoBehaviour
{
    public float distance = 10.0f;
    public float xSpeed = 5.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20;
    public float yMaxLimit = 80;

    public Transform target;
    public float x;
    public float y;

    public float smoothX, smoothY;

    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate()
    {
        if (target)
        {
            // The yaw grows every frame with no input, so the orbit never stops. With xSpeed 5, it
            // gains 0.1 degrees per frame plus 20 degrees per second, so it runs faster at higher
            // frame rates.
            x += (xSpeed * 0.02f) + (20.0f * Time.deltaTime);
            smoothX = Mathf.Lerp(smoothX, x, Time.deltaTime * 5f);
            smoothY = Mathf.Lerp(smoothY, y, Time.deltaTime * 5f);
            // The pitch is clamped only after smoothY has been eased toward it, so the smoothed
            // value follows the clamped pitch one frame late.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(smoothY, smoothX, 0);
            Vector3 position = rotation * new Vector3(0, 0, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps the angle by at most one turn, then clamps it to [min, max].
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
