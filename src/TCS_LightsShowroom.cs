/*
 * Cycles a showroom material and its child lights through random colors: a new RGB target is
 * rolled every three seconds, and each frame eases the material, its GI emission and the lights
 * toward it.
 */
using UnityEngine;

public class TCS_LightsShowroom : MonoBehaviour {

	public Material illuminMaterial;
	public GameObject lightsMain;
	private Light[] parentLights;

	private float red;
	private float green;
	private float blue;

	void Start () {

		parentLights = lightsMain.GetComponentsInChildren<Light> ();	

		InvokeRepeating ("ChangeColors", 3f, 3f);

	}

	void ChangeColors(){

		red = Random.Range (0f, 1f);
		green = Random.Range (0f, 1f);
		blue = Random.Range (0f, 1f);

	}

	void Update () {

		// Lerping by deltaTime/3 closes a fixed share of the gap each frame, about 0.56% at 60
		// fps, so colors drift slowly and rarely reach a target before it changes.
		Color newColor = new Color (Mathf.Lerp (illuminMaterial.color.r, red, Time.deltaTime / 3),Mathf.Lerp (illuminMaterial.color.g, green, Time.deltaTime / 3),Mathf.Lerp (illuminMaterial.color.b, blue, Time.deltaTime / 3),1f);


		illuminMaterial.color = newColor;
		DynamicGI.SetEmissive (lightsMain.GetComponent<MeshRenderer> (), newColor);


		if (parentLights.Length > 0) {
			
			foreach(Light _light in parentLights){
				
				// This lerps again from the already updated material color, so the lights sit one
				// step ahead of the material.
				_light.color = new Color (Mathf.Lerp (illuminMaterial.color.r, red, Time.deltaTime / 3),Mathf.Lerp (illuminMaterial.color.g, green, Time.deltaTime / 3),Mathf.Lerp (illuminMaterial.color.b, blue, Time.deltaTime / 3),1f);

			}

		}

	}

}
