using UnityEngine;

/// <summary>
/// Holds one feature's status string, the same shape as the entries under "data".
/// </summary>
public class PlatData : MonoBehaviour
{
    public string status;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
