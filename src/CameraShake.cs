/*
 * Jitters the object around the point where Shake was called, then eases it back to its starting
 * position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Vector3 originPosition;
	public float shake_decay;
	public float shake_intensity;
	public Vector3 resetPosition;

	public void Start() {
		resetPosition = transform.position;
	}

	public void Update() {

		if (shake_intensity > 0) {
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			// The decay is applied each frame, not over time. Shake(250) gives an intensity of
			// 0.75, which runs out after 15 frames.
			shake_intensity -= shake_decay;
		} else if (shake_intensity <= 0) {

			float step = 2f * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, resetPosition, step);
		}
	}

	public void Shake(float shake_multiply) {
		originPosition = transform.position;
		shake_intensity = .003f * shake_multiply;
		shake_decay = 0.05f;
	}
}
