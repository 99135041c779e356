/*
 * Marks a zone with a target speed, 50 by default.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

	public float targetSpeed = 50f; 

}
