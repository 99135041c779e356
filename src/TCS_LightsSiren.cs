/*
 * Pulses police-style light groups from Time.time: with sirenOn the two groups alternate and the
 * headlights blink, and with flashLightsOn group 1 strobes once per second. Lights rise toward
 * intensity 3 at rate 50 and fade toward 0 at rate 10.
 */
using UnityEngine;

public class TCS_LightsSiren : MonoBehaviour {

	public bool sirenOn;
	public bool flashLightsOn;

	[Space]
	public Light[] lightGroup1;
	public Light[] lightGroup2;
	[Space]
	public Light[] headLights;

	void Start () {

	}
	

	void Update () {

		if (sirenOn) {



			// The int casts make these tests exact: the first holds during the first second of
			// every two, the second for 0.05 s out of every 0.15 s, so group 1 pulses only in that
			// first second.
			if (Mathf.Approximately ((int)(Time.time % 2), 0) && Mathf.Approximately ((int)(Time.time * 20f % 3), 0)) {



				foreach (Light _light in lightGroup1) {
					_light.intensity = Mathf.Lerp (_light.intensity, 3, Time.deltaTime * 50f);
				}

			} else {



				foreach (Light _light in lightGroup1) {
					_light.intensity = Mathf.Lerp (_light.intensity, 0, Time.deltaTime * 10f);
				}

				// In the other second, group 2 takes over the same 0.05-out-of-0.15-second pulse.
				if (Mathf.Approximately ((int)(Time.time * 20 % 3), 0)) {



					foreach (Light _light in lightGroup2) {
						_light.intensity = Mathf.Lerp (_light.intensity, 3, Time.deltaTime * 50f);
					}	

				} else {



					foreach (Light _light in lightGroup2) {
						_light.intensity = Mathf.Lerp (_light.intensity, 0, Time.deltaTime * 10f);
					}

				}

			}

			// True for 0.1 s out of every 4 s, giving a brief headlight blink.
			if (Mathf.Approximately ((int)(Time.time * 10 % 40), 0)) {

				foreach (Light _light in headLights) {
					_light.intensity = Mathf.Lerp (_light.intensity, 3, Time.deltaTime * 50f);
				}	

			} else {

				foreach (Light _light in headLights) {
					_light.intensity = Mathf.Lerp (_light.intensity, 0, Time.deltaTime * 10f);
				}

			}

		}

		if (flashLightsOn) {

			// The inner test, the first 0.05 s of each second, implies the outer one, so group 1
			// rises briefly each second, fades in odd twentieths of a second and holds in the
			// other even twentieths.
			if (Mathf.Approximately ((int)(Time.time * 20f % 2), 0)) {

				if (Mathf.Approximately ((int)(Time.time * 20 % 20), 0)) {

					foreach (Light _light in lightGroup1) {
						_light.intensity = Mathf.Lerp (_light.intensity, 3, Time.deltaTime * 50f);
					}

				}

			} else {

				foreach (Light _light in lightGroup1) {
					_light.intensity = Mathf.Lerp (_light.intensity, 0, Time.deltaTime * 10f);
				}

			}

		}

	}

}
