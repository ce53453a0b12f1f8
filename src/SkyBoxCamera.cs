/*
 * Spins the object around its own up axis at speed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class SkyBoxCamera : MonoBehaviour {
	public float speed;
	
	public void Update () {
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
}
