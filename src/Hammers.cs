/*
 * Holds an animated object fixed in x and z so only its height changes, spawns an energy-surge
 * effect 0.1 above each of two pylons, and plays two clips through the SoundScript on the same
 * object. Awake must capture the position before LateUpdate starts pinning it.
 */
using UnityEngine;

[System.Serializable]
public class Hammers : MonoBehaviour {
	
	public GameObject energySurge;
	public GameObject pylon1; 
	public GameObject pylon2;
	float xPosition;
	float zPosition;
	SoundScript sound;
	public AudioClip crank;
	public AudioClip latch;

	public void Awake(){
		xPosition = transform.position.x;
		zPosition = transform.position.z;
	}
	
	public void Start(){
		sound = (SoundScript)GetComponent(typeof(SoundScript));
	}
	/// <summary>
	/// Runs after animation each frame, resetting x and z to the Awake values so only y keeps the
	/// animated motion.
	/// </summary>
	public void LateUpdate(){
		transform.position = new Vector3(xPosition, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, zPosition);
	}
	
	public void PylonSurge(){
		GameObject newSurge = null;
		newSurge = Instantiate(energySurge, pylon1.transform.position + new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
		newSurge = Instantiate(energySurge, pylon2.transform.position + new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
	}

	public void CrankSound(){
		sound.PlayInstantly(crank, 0.25f);
	}

	public void LatchSound(){
		sound.PlayInstantly(latch, 0.5f);
	}

}
