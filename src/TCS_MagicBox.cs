/*
 * Holds a score value, 5000 by default, on the object it is attached to.
 */
using UnityEngine;

public class TCS_MagicBox : MonoBehaviour {

	public float score = 5000;

}
