using UnityEngine;

/// <summary>
/// On an arena AI car: counts the car dead once when it enters the "DeadZone" trigger, and takes its
/// control away.
/// </summary>
public class TCS_AICarDeath : MonoBehaviour {

	bool dead;

	void OnTriggerEnter(Collider col){

		if (dead || !col.CompareTag ("DeadZone"))
			return;

		dead = true;
		TCS_ArenaHandler.Instance.diedAICars++;
		GetComponent<RCC_CarControllerV3> ().canControl = false;

	}

}
