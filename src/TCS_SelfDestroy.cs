/*
 * Destroys its own GameObject one second after Start, using a coroutine started by name.
 */
using System.Collections;
using UnityEngine;

public class TCS_SelfDestroy : MonoBehaviour {

    void Start () {

        StartCoroutine("DestroyObject");

    }

    IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

}
