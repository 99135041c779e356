using UnityEngine;

public class TCS_ProjectorRotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.eulerAngles = new Vector3(90f, transform.root.eulerAngles.y, 0f);
    }
}
