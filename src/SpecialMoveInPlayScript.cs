/*
 * Clears the level manager's special-move and both neutraliser flags, then plays player 1's stumps
 * animation when this object is at positive z or player 2's at negative z; at exactly z = 0
 * neither plays.
 */
using UnityEngine;

[System.Serializable]
public class SpecialMoveInPlayScript : MonoBehaviour {

	GameObject levelSystem;
	LevelManager levelManager;

	public void Start(){
		levelSystem = GameObject.Find("LevelSystem");
		levelManager = (LevelManager)levelSystem.GetComponent(typeof(LevelManager));
	}

	public void SpecialMoveFinished(){
		levelManager.specialMoveInPlay = false;
		levelManager.player1NeutraliserInPlay = false;
		levelManager.player2NeutraliserInPlay = false;
		if(transform.position.z > 0)
			levelManager.player1Stumps.GetComponent<Animation>().Play();
		else if(transform.position.z < 0)
			levelManager.player2Stumps.GetComponent<Animation>().Play();
}
}
