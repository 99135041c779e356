/*
 * Toggles between two cameras with the C key: whichever of Cameras[0] and Cameras[1] is disabled
 * gets enabled, and the other is disabled.
 */
using UnityEngine;

public class CameraSwitcerForDemoScene : MonoBehaviour
{
    public GameObject[] Cameras;
    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        // If both cameras are disabled, this branch wins and Cameras[0] is enabled; if both are
        // enabled, neither branch runs.
        if (Input.GetKeyDown (KeyCode.C) && !Cameras [0].GetComponent<Camera>().enabled)
        {
            Cameras [1].GetComponent<Camera>().enabled = false;
            Cameras [0].GetComponent<Camera>().enabled = true;
        }
        else if (Input.GetKeyDown (KeyCode.C) && !Cameras[1].GetComponent<Camera>().enabled)
        {
            Cameras [0].GetComponent<Camera>().enabled = false;
            Cameras [1].GetComponent<Camera>().enabled = true;
        }
    }
}
