/*
 * Runs a red, yellow and green light countdown with a beep every second. It then shakes the camera
 * for 1.5 seconds, spawns an energy surge on a side chosen by this object's name, and turns the
 * lights off.
 */
using UnityEngine;
using System.Collections;

public class RobotZoneEnvironmentMove : MonoBehaviour {

	public GameObject redLights;
	public GameObject yellowLights;
	public GameObject greenLights;
	public GameObject energySurge;

	CameraShake cameraShake;

	float timer;
	float timerLength;

	public AudioClip beepSound;
	SoundScript sound;

	public void Awake () {
		// timerLength is set in Awake, so it overrides any inspector value.
		timerLength = 1.5f;
	}
	
	public void Start () {
		cameraShake = (CameraShake)GameObject.Find ("Main Camera").GetComponent (typeof(CameraShake));
		sound = (SoundScript)GetComponent (typeof(SoundScript));
	}

	/// <summary>
	/// Must be run with StartCoroutine. The countdown takes three seconds before the surge appears.
	/// </summary>
	public IEnumerator ExecuteMove () {

		redLights.SetActive (true);
		sound.PlayInstantly (beepSound, 0.5f);
		yield return new WaitForSeconds (1);

		yellowLights.SetActive (true);
		sound.PlayInstantly (beepSound, 0.5f);
		yield return new WaitForSeconds (1);

		greenLights.SetActive (true);
		sound.PlayInstantly (beepSound, 0.5f);
		yield return new WaitForSeconds (1);

		// Shake runs as its own coroutine, so the surge and the lights go ahead without waiting
		// for the shake to end.
		StartCoroutine (Shake ());

		GameObject newEnergySurge = null;

		// Name suffix 0 spawns at x 8.6 and suffix 1 at x -8.6. Any other name spawns no surge.
		if (transform.name == "RobotZoneEnvironmentMove 0") {
			newEnergySurge = Instantiate (energySurge, new Vector3 (8.6f, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		} else if (transform.name == "RobotZoneEnvironmentMove 1") {
			newEnergySurge = Instantiate (energySurge, new Vector3 (-8.6f, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		}

		redLights.SetActive (false);
		yellowLights.SetActive (false);
		greenLights.SetActive (false);
	}

	public IEnumerator Shake (){
		timer = timerLength + Time.time;

		while (timer > Time.time) {
			// Calling Shake again each frame resets the intensity to 0.024 and the origin to the
			// current position. This keeps the shake going until the timer ends.
			cameraShake.Shake(8);
			yield return null;
		}

	}
}
