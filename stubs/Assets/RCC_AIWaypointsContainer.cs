// Stand-in for the car-controller kit's AI waypoint container: the arena hands it the car to chase.
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public Transform target;
}
