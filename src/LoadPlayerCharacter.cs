/*
 * Spawns the character prefab chosen in MatchSettings for the player slot this object is. Player 1
 * is turned -90 degrees about y and Player 2 +90, so the two face opposite ways. The character is
 * then parented to the slot so it moves with it.
 */
using UnityEngine;

public class LoadPlayerCharacter : MonoBehaviour {

	MatchSettings matchSettings;

	public GameObject keeperBall;
	public GameObject froBall;
	public GameObject solarBall;
	public GameObject roboBall;

	GameObject newCharacter;

	/// <summary>
	/// MatchSettings is fetched in Awake, so it is ready before Start runs.
	/// </summary>
	public void Awake() {
		matchSettings = (MatchSettings)GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
	}

	public void Start () {
		// The object's name must be one of the two slot names, and the selection one of the four
		// character names. Otherwise newCharacter is never set before it is parented.
		if (this.gameObject.name == "Player 1") {
			if (matchSettings.player1SelectedCharacter == "KeeperBall") {
				newCharacter = Instantiate (keeperBall, gameObject.transform.position, Quaternion.Euler (0, -90, 0));
			} else if (matchSettings.player1SelectedCharacter == "FroBall") {
				newCharacter = Instantiate (froBall, gameObject.transform.position, Quaternion.Euler (0, -90, 0));
			} else if (matchSettings.player1SelectedCharacter == "SolarBall") {
				newCharacter = Instantiate (solarBall, gameObject.transform.position, Quaternion.Euler (0, -90, 0));
			} else if (matchSettings.player1SelectedCharacter == "RoboBall") {
				newCharacter = Instantiate (roboBall, gameObject.transform.position, Quaternion.Euler (0, -90, 0));
			}
		} else if (this.gameObject.name == "Player 2") {
			if (matchSettings.player2SelectedCharacter == "KeeperBall") {
				newCharacter = Instantiate (keeperBall, gameObject.transform.position, Quaternion.Euler (0, 90, 0));
			} else if (matchSettings.player2SelectedCharacter == "FroBall") {
				newCharacter = Instantiate (froBall, gameObject.transform.position, Quaternion.Euler (0, 90, 0));
			} else if (matchSettings.player2SelectedCharacter == "SolarBall") {
				newCharacter = Instantiate (solarBall, gameObject.transform.position, Quaternion.Euler (0, 90, 0));
			} else if (matchSettings.player2SelectedCharacter == "RoboBall") {
				newCharacter = Instantiate (roboBall, gameObject.transform.position, Quaternion.Euler (0, 90, 0));
			}
		}

		// The character spawns at the slot's position, so parenting keeps it in place and makes it
		// follow the slot from then on.
		newCharacter.transform.parent = gameObject.transform;
	}
}
