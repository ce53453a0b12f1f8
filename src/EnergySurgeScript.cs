/*
 * Tilts each spawned surge by a random x and z angle within its ranges, adds a crystal, and gives
 * it a random scale and a light colour.
 */
using UnityEngine;

public class EnergySurgeScript : MonoBehaviour {

	public GameObject crystal;
	public float xMin;
	public float xMax;
	public float zMin;
	public float zMax;

	public void Start () {
		Vector3 euler = gameObject.transform.rotation.eulerAngles;
		euler.x = Random.Range (xMin, xMax);
		euler.z = Random.Range (zMin, zMax);
		transform.rotation = Quaternion.Euler (euler);

		GameObject myCrystal = Instantiate (crystal, gameObject.transform.position, gameObject.transform.rotation);
		// The crystal is parented before the scale is set, so it shrinks along with its parent.
		myCrystal.transform.parent = gameObject.transform;

		float randomSize = Random.Range (0.4f, 1);
		gameObject.transform.localScale = new Vector3 (randomSize, randomSize, randomSize);

		myCrystal.GetComponent<Renderer> ().material.color = new Color (Random.Range (0.5f, 1), Random.Range (0.5f, 1), Random.Range (0.5f, 1));
	}
}
