/*
 * Places a sledge model on the ground under one wheel collider every frame and holds every child
 * wheel with a fixed brake torque. A ray is cast down the collider's up axis from its centre. The
 * sledge is set one radius above the hit point, or at full suspension drop if the ray hits
 * nothing.
 */
using UnityEngine;
using CaldezaCreationStudio;

public class TCS_ChopperSledge : MonoBehaviour
{
    public WheelCollider col;
    public Transform sledge;
    WheelCollider[] allColliders;

    void Start()
    {
        allColliders = GetComponentsInChildren<WheelCollider>();
    }

    void Update()
    {
        SledgeAlign();
        Brake();
    }

    void SledgeAlign()
    {
        Vector3 tVCenter = col.transform.TransformPoint(col.center);

        WheelHit hit;
        col.GetGroundHit(out hit);

        RaycastHit hit1;

        // Ray length is suspension plus radius scaled by height; with 0.3, 0.5 and scale 2 it is
        // 1.6.
        if (Physics.Raycast(tVCenter, -col.transform.up, out hit1, (col.suspensionDistance + col.radius) * transform.localScale.y))
        {
            sledge.transform.position = hit1.point + col.transform.up * (col.radius) * transform.localScale.y;

            // Suspension extension as a fraction of suspensionDistance, used only to colour the
            // debug line.
            float extension1 = (-col.transform.InverseTransformPoint(hit.point).y - (col.radius)) / col.suspensionDistance;

            Debug.DrawLine(hit.point, hit.point + col.transform.up * (hit.force / 8000.0f), extension1 > 0.0f ? Color.white : Color.magenta);
            Debug.DrawLine(hit.point, hit.point - col.transform.forward * hit.forwardSlip, Color.green);
            Debug.DrawLine(hit.point, hit.point - col.transform.right * hit.sidewaysSlip, Color.red);
        }
        else
        {
            // Fallback when the ray hits nothing: the sledge sits at full suspension extension
            // below the wheel centre.
            sledge.transform.position = tVCenter - col.transform.up * col.suspensionDistance * transform.localScale.y;
        }
    }

    void Brake()
    {
        foreach (WheelCollider wc in allColliders)
        {
            // Reapplied every frame, so every child wheel keeps a brake torque of 100.
            wc.brakeTorque = 100;
        }
    }
}
