/*
 * Turns the object's collider on half a second after Start, through a coroutine.
 */
using System.Collections;
using UnityEngine;

public class TCS_Unity5ColliderBug : MonoBehaviour {

    Collider col;

    void Start () {

        StartCoroutine(EnableCollider());

    }

    IEnumerator EnableCollider()
    {
        yield return new WaitForSeconds(.5f);

        col = gameObject.GetComponent<Collider>();
        col.enabled = true;
    }

}
