/*
 * Pins the object's x and z like Hammers and plays two clips through its SoundScript. Each surge
 * spawns at a pylon's position and rotation and is parented to that pylon, so it follows the
 * pylon's later movement.
 */
using UnityEngine;

[System.Serializable]
public class SurgePylons : MonoBehaviour {
	
	public GameObject energySurge;
	public GameObject pylon1; 
	public GameObject pylon2;
	float xPosition;
	float zPosition;
	SoundScript sound;
	public AudioClip surgePylonsDown;
	public AudioClip surgePylonsUp;

	public void Awake(){
		xPosition = transform.position.x;
		zPosition = transform.position.z;
	}
	
	public void Start(){
		sound = (SoundScript)GetComponent(typeof(SoundScript));
	}

	/// <summary>
	/// Runs after animation so the animated height survives while x and z return to the Awake
	/// values.
	/// </summary>
	public void LateUpdate(){
		transform.position = new Vector3(xPosition, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, zPosition);
	}

	public void PylonSurge(){
		GameObject newSurge = null;
		newSurge = Instantiate(energySurge, pylon1.transform.position, pylon1.transform.rotation);
		newSurge.transform.parent = pylon1.transform;
		newSurge = Instantiate(energySurge, pylon2.transform.position, pylon2.transform.rotation);
		newSurge.transform.parent = pylon2.transform;
	}

	public void PlayDownSound(){
		sound.PlayInstantly(surgePylonsDown, 1.000f);
	}

	public void PlayUpSound(){
		sound.PlayInstantly(surgePylonsUp, 0.25f);
	}
}
