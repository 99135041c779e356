/*
 * In the editor, draws each listed brake zone as a translucent red box sized by its BoxCollider,
 * placed with the zone's own position, rotation and scale.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

	public List<Transform> brakeZones = new List<Transform>();

	void OnDrawGizmos() {

		for (int i = 0; i < brakeZones.Count; i++) {

			Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
			Gizmos.color = new Color(1, 0, 0, 0.25f);
			Vector3 size = brakeZones[i].GetComponent<BoxCollider>().size;
			Gizmos.DrawCube(Vector3.zero, size);

		}

	}

}
