/*
 * Moves the Rigidbody centre of mass onto COM, converted into local space.
 */
using UnityEngine;

public class TCS_SetCOM : MonoBehaviour {

    public Transform COM;

    void Start()
    {
        GetComponent<Rigidbody>().centerOfMass = transform.InverseTransformPoint(COM.position);
    }

}
