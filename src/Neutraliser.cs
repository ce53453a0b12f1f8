/*
 * Pins the object to its starting x and z like the pylon scripts, and spawns an energy surge whose
 * placement depends on the match's player count when a GameSystem object exists. With one player,
 * or with no GameSystem at all, the surge appears at the object's x and z at height 0.5,
 * unrotated; with two players it is turned 90 degrees about x and placed at a fixed z chosen by
 * which side of z = 0 the object stands on.
 */
using UnityEngine;

[System.Serializable]
public class Neutraliser : MonoBehaviour {

	GameObject gameSystem;
	MatchSettings matchSettings;
	public GameObject energySurge;
	float xPosition;
	float zPosition;
	
	public void Awake(){
		xPosition = transform.position.x;
		zPosition = transform.position.z;
		
	}
	
	public void Start(){
		if(GameObject.Find("GameSystem")){
			gameSystem = GameObject.Find("GameSystem");
			matchSettings = (MatchSettings)gameSystem.GetComponent(typeof(MatchSettings));
		}
	}
	public void LateUpdate(){
		transform.position = new Vector3(xPosition, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, zPosition);
	}
	
	public void PylonSurge(){
		GameObject newSurge = null;
		if(GameObject.Find("GameSystem")){	
			if(matchSettings.playerAmount == 1)
				newSurge = Instantiate(energySurge, new Vector3(gameObject.transform.position.x, 0.5f, gameObject.transform.position.z), Quaternion.Euler(0,0,0));
			else if(matchSettings.playerAmount == 2){
				if(gameObject.transform.position.z > 0){ // Back Base
					newSurge = Instantiate(energySurge, new Vector3(gameObject.transform.position.x, 0.5f, 7.2f), Quaternion.Euler(90,0,0));
				}
				else{ // Front Base
					newSurge = Instantiate(energySurge, new Vector3(gameObject.transform.position.x, 0.5f, -8.77f), Quaternion.Euler(90,0,0));					
				}
			}
		}
		else
			newSurge = Instantiate(energySurge, new Vector3(gameObject.transform.position.x, 0.5f, gameObject.transform.position.z), Quaternion.Euler(0,0,0));
	}
}
