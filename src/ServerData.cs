using System.Collections.Generic;
using UnityEngine;

public class ServerData : MonoBehaviour
{
    public string gameid;
    public string gamename;
    public string platid;
    public string platname;
    public string status;
    /// <summary>
    /// Keyed by feature id such as "1002", like the "data" object in the server reply.
    /// </summary>
    public Dictionary<string, PlatData> data;
    public string Versionnumber;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
