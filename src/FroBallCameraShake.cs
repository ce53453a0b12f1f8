/*
 * Starts one strong camera shake, 250 times the base intensity, on spawn.
 */
using UnityEngine;

public class FroBallCameraShake : MonoBehaviour {

	CameraShake cameraShake;

	public void Start () {
		cameraShake = (CameraShake)GameObject.Find ("Main Camera").GetComponent (typeof(CameraShake));
		cameraShake.Shake(250);
	}
}
