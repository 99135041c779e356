// Stand-in for the curved-world renderer's controller: it only holds the bend amount that General
// moves; nothing is drawn.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public float _V_CW_Bend_Y;
    }
}
