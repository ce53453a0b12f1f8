using UnityEngine;
using System.Collections;

public class AIControl : MonoBehaviour
{
	internal MatchSettings matchSettings;
	internal UIManager uiManager;
	public int playerAmount;
	internal int finalAmountOfPlayers;
	
	internal PlayerControl opponentPlayer;
	
	internal int playerNumber;
	internal string leftInput; // Set input for left movement
	internal string rightInput; // Set input for right movement
	internal string energySurgeInput; // Set input for using Energy Surge
	internal string specialMoveInput;
	internal int energySurgeAmount; // Amount of boosts you currently have
	public GameObject energySurge; // Anime line effect, effect game object goes here, used to set as child of player, effect follows players around
	internal float froBallExtraMovement; // "Slides" player in the direction, used only when the player is Frobal
	public float froBallMovementDecay; // How quickly / slow Frobal slides to a stop
	internal float playerSpeed; // Speed of the player
	public string playerName; // Used to set which character is spawned
	
	internal bool froBallSpecialMoveInPlay;
	internal string froBallSpecialMoveDirection;
	
	internal bool roboBallSpecialMoveInPlay;
	internal bool solarBallSpecialMoveInPlay;
	internal bool keeperBallSpecialMoveInPlay;
	
	public GameObject froBallSpecialMove; // Special Move
	public GameObject roboBallSpecialMove; // Special Move
	public GameObject solarBallSpecialMove; // Special Move
	public GameObject keeperBallSpecialMove; // Special Move
	
	internal bool keepMovingLeft;
	internal bool keepMovingRight;
	
	public GameObject energyAmount;
	internal GameObject newEnergyAmount;
	
	internal GameObject player; // Parent object to the player, used to change player model
	internal GameObject playerCharacter;
	internal GameObject playerCharacterEyes;
	internal GameObject playerCharacterMouth;
	
	public Texture keeperBallEnergyAmount;
	public Texture froBallEnergyAmount;
	
	internal bool uiPlayer;
	
	internal GameObject ballToFollow;
	internal float currentPositionX;
	internal float lastPositionX;
	internal bool frozen;
	
	internal Renderer charEyesRend;
	internal Renderer charMouthRend;
	internal Animation charAnim;
	
	public virtual void Awake ()
	{
		playerNumber = 2;
		finalAmountOfPlayers = 1;
		
		uiPlayer = false;
		
		froBallSpecialMoveInPlay = false;
		roboBallSpecialMoveInPlay = false;
		solarBallSpecialMoveInPlay = false;
		keeperBallSpecialMoveInPlay = false;
		
		currentPositionX = transform.position.x;
		lastPositionX = transform.position.x;
		
		frozen = false;
	}
	
	public virtual IEnumerator Start ()
	{
		// Waits a tenth of a second so the UI and match objects exist before they are looked up by
		// name.
		yield return new WaitForSeconds(0.1f);
		uiManager = (UIManager) GameObject.Find("1PlayerUI(Clone)").GetComponent(typeof(UIManager));
		
		if(GameObject.Find("GameSystem") != null)
			matchSettings = (MatchSettings) GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
		
		// The computer always plays the second slot's character, or the inspector playerName
		// without GameSystem, so every later name check uses this value.
		if(matchSettings != null)
			playerName = matchSettings.player2SelectedCharacter;
		
		// Set player movement speed, based on character
		if (playerName == "KeeperBall") 
		{
			playerSpeed = 10;
			playerCharacter = transform.Find("Nino La Vida(Clone)/NinoLaVida").gameObject;
			playerCharacterEyes = transform.Find("Nino La Vida(Clone)/NinoLaVidaEyes").gameObject;
			playerCharacterMouth = transform.Find("Nino La Vida(Clone)/NinoLaVidaMouth").gameObject;
		} else if (playerName == "FroBall") 
		{
			playerSpeed = 12.5f;		
			playerCharacter = transform.Find("FroBall(Clone)/FroBall").gameObject;
			playerCharacterEyes = transform.Find("FroBall(Clone)/FroBallEyes").gameObject;
			playerCharacterMouth = transform.Find("FroBall(Clone)/FroBallMouth").gameObject;
		} else if (playerName == "RoboBall") 
		{
			playerSpeed = 7.5f;
			player = transform.Find("RoboBall(Clone)").gameObject;
			playerCharacter = transform.Find("RoboBall(Clone)/RoboBall").gameObject;
			playerCharacterEyes = transform.Find("RoboBall(Clone)/RoboBallEyes").gameObject;
			playerCharacterMouth = null;
		} else if (playerName == "SolarBall") 
		{
			playerSpeed = 10;		
			playerCharacter = transform.Find("SolarBall(Clone)/SolarBall").gameObject;
			playerCharacterEyes = transform.Find("SolarBall(Clone)/SolarBallEyes").gameObject;
			playerCharacterMouth = transform.Find("SolarBall(Clone)/SolarBallMouth").gameObject;
		}
			
		// Difficulty scales the base speed, so a FroBall at 12.5 moves at 6.25 on Easy, 18.75 on
		// Hard and 3.125 on SuperEasy; any other value, or no GameSystem, keeps the base speed.
		if (matchSettings != null && matchSettings.aiDifficulty == "Easy")
			playerSpeed *= 0.5f;
		else if (matchSettings != null && matchSettings.aiDifficulty == "Hard")
			playerSpeed *= 1.5f;
		else if (matchSettings != null && matchSettings.aiDifficulty == "SuperEasy")
			playerSpeed *= 0.25f;
		
		// Face, color and normal animations, is above the character, seems to only work above other objects, applied to player's sprite sheet GameObjects
		charEyesRend = playerCharacterEyes.GetComponent<Renderer>();
		// RoboBall has no mouth object, so the mouth renderer stays null and every face change
		// checks for this.
		if (playerCharacterMouth != null)
			charMouthRend = playerCharacterMouth.GetComponent<Renderer>();
		
		charAnim = playerCharacter.transform.parent.GetComponent<Animation>();
		
		opponentPlayer = (PlayerControl) GameObject.Find("Player 1").GetComponent(typeof(PlayerControl));
	}
	
	public virtual void Update () 
	{
		// Chasing stops while frozen or with no ball, but the slide, the borders and the special
		// move limits below still run every frame.
		if(ballToFollow != null && !frozen)
		{
			// Follow Ball
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(ballToFollow.transform.position.x, transform.position.y, transform.position.z), playerSpeed * Time.deltaTime);
			
			// Spin character
			lastPositionX = transform.position.x;
			
			// Because lastPositionX is set to the current x just before this, the second condition
			// compares this frame's x with last frame's, so spin only happens while still moving
			// the same way.
			if (transform.position.x > ballToFollow.transform.position.x && lastPositionX >= currentPositionX)
			{
				//Clockwise
				if (playerName == "KeeperBall") {
					playerCharacter.transform.Rotate(-500 * Time.deltaTime, 0, 0);
					playerCharacterEyes.transform.Rotate(-500 * Time.deltaTime, 0, 0);
					playerCharacterMouth.transform.Rotate(-500 * Time.deltaTime, 0, 0);
				} else if (playerName == "FroBall") {
					froBallExtraMovement = -2;
				}
			} else if (transform.position.x < ballToFollow.transform.position.x && lastPositionX <= currentPositionX)
			{
				//Anti-Clockwise
				if (playerName == "KeeperBall") {
					playerCharacter.transform.Rotate(500 * Time.deltaTime, 0, 0);
					playerCharacterEyes.transform.Rotate(500 * Time.deltaTime, 0, 0);
					playerCharacterMouth.transform.Rotate(500 * Time.deltaTime, 0, 0);
				} else if (playerName == "FroBall") {
					froBallExtraMovement = 2;
				}
			}
			
			currentPositionX = transform.position.x;
			
			// Auto energy surge
			if (ballToFollow.transform.position.z < -5 && energySurgeAmount > 0) {
				int ran;
				
				ran = Random.Range(0, 100);
				
				if (ran <= 25 && matchSettings != null && matchSettings.aiDifficulty == "Easy")
					UseEnergySurge();
				else if (ran <= 10 && matchSettings != null && matchSettings.aiDifficulty == "Medium")
					UseEnergySurge();
			}
		}
		
		// Move player on its own using extra movement, think of it as a friction, reduces over time, currently only used in FroBall
		transform.Translate(new Vector3(froBallExtraMovement * Time.deltaTime, 0, 0));
		
		// Step toward zero by decay amount from either side, stopping at zero
		froBallExtraMovement = Mathf.MoveTowards(froBallExtraMovement, 0, froBallMovementDecay);
		
		// Left and right border
		if (playerName == "KeeperBall")
			if (transform.position.x > 4) 
			{
				SetPositionX(4);
			}
		if (playerName == "FroBall")
			if (transform.position.x > 3.75f) 
			{
				SetPositionX(3.75f);
			}
		if (playerName == "SolarBall")
			if (transform.position.x > 3.75f) 
			{
				SetPositionX(3.75f);
			}
		if (playerName == "RoboBall")
			if (transform.position.x > 3.5f) 
			{
				SetPositionX(3.5f);
			}
		
		if (playerName == "KeeperBall")
			if (transform.position.x < -4) 
			{
				SetPositionX(-4);
			}
		if (playerName == "FroBall")
			if (transform.position.x < -3.75f) 
			{
				SetPositionX(-3.75f);
			}
		if (playerName == "SolarBall")
			if (transform.position.x < -3.75f) 
			{
				SetPositionX(-3.75f);
			}
		if (playerName == "RoboBall")
			if (transform.position.x < -3.5f) 
			{
				SetPositionX(-3.5f);
			}
		
		// Special Moves
		//Froball
		if(playerName == "FroBall" && froBallSpecialMoveInPlay == true)
		{
			if(froBallSpecialMoveDirection == "Left")
			{
				if (transform.position.x > 0.9f) 
				{
					SetPositionX(0.9f);
				}
			}
			if(froBallSpecialMoveDirection == "Right")
			{
				if (transform.position.x < -0.9f) 
				{
					SetPositionX(-0.9f);
				}
			}
		}
		
		//KeeperBall
		if(playerName == "KeeperBall" && keeperBallSpecialMoveInPlay == true)
		{
			if (transform.position.x > 3) 
			{
				SetPositionX(3);
			}
			if (transform.position.x < -3) 
			{
				SetPositionX(-3);
			}
		}
		
		//RoboBall
		if(playerName == "RoboBall" && roboBallSpecialMoveInPlay == true)
		{
			if (transform.position.x > 3) 
			{
				SetPositionX(3);
			}
			if (transform.position.x < -3) 
			{
				SetPositionX(-3);
			}
		}
	}
	
	/// <summary>
	/// Rewrites only x and keeps y and z as they are.
	/// </summary>
	private void SetPositionX (float x)
	{
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
	}
	
	public virtual void FollowBall (GameObject ball)
	{
		// Keeps the current ball until it is released, so a second ball entering the zone is
		// ignored.
		if (ballToFollow == null)
			ballToFollow = ball;
	}
	
	public virtual void UnfollowBall (GameObject ball)
	{
		// Only releases the ball being followed; contact with any other ball changes nothing.
		if (ball == ballToFollow)
			ballToFollow = null;
	}
	
	public virtual void IncreaseEnergySurge ()
	{
		// Energy is capped at 3.
		if (energySurgeAmount != 3) // Doesn't exceed limit
			energySurgeAmount++; // Adds one energy surge
		
		// Used for AI to store up energy
		if (energySurgeAmount == 3 && !frozen) // Checks if player is frozen or not
			StartCoroutine(SpecialMove(playerName));// Use special move automatically when the AI has enough energy
	}
	
	public virtual void UseEnergySurge ()
	{
		if (energySurgeAmount > 0) // Energy surge bar must have a value higher than 0
		{
			energySurgeAmount--; // Energy surge amount will be removed by 1
			
			GameObject newEnergySurge = null; // Creates new object for the Energy Surge
			newEnergySurge = Instantiate(energySurge, gameObject.transform.position, gameObject.transform.rotation); // Instatiates the object
			newEnergySurge.transform.parent = gameObject.transform; // It's child is the current object the user is using e.g Player 1
			
			Vector3 surgePosition = newEnergySurge.transform.position;
			surgePosition.y -= 0.45f; // Moves the line effect slightly below the current player
			newEnergySurge.transform.position = surgePosition;
		}
	}
	
	public virtual IEnumerator SpecialMove (string name)
	{
		StartCoroutine(Happy()); // Forces the Player to express, before using the special move
		// Emptying energy also stops the next IncreaseEnergySurge from starting a second special
		// move right away.
		energySurgeAmount = 0; // Prevents player from using Energy Surge
		
		GameObject newSpecialMove = null;
		
		// FROBALL
		if (name == "FroBall") { // Name of the character is Froball
			froBallSpecialMoveInPlay = true;
			
			// Check which side of the pitch the player is on
			if (gameObject.transform.position.x >= 0)
			{
				newSpecialMove = Instantiate(froBallSpecialMove, new Vector3(4, 1, -8), gameObject.transform.rotation); // Create a new object inside a specific place in the pitch
				froBallSpecialMoveDirection = "Left";
			} else if (gameObject.transform.position.x < 0)
			{
				newSpecialMove = Instantiate(froBallSpecialMove, new Vector3(-1.95f, 1, -8), gameObject.transform.rotation); // Create a new object inside a specific place in the pitch
				froBallSpecialMoveDirection = "Right";
			}
			
			yield return new WaitForSeconds(10); // Stops script for 10 seconds
			
			froBallSpecialMoveInPlay = false;// Special Move is crushed
		}
		
		// ROBOBALL
		if (name == "RoboBall") { // Name of the character is Roboball
			roboBallSpecialMoveInPlay = true;
			
			newSpecialMove = Instantiate(roboBallSpecialMove, gameObject.transform.position, Quaternion.Euler(new Vector3(0, -90, 0))); // Create a new object inside a specific place in the pitch
			newSpecialMove.transform.parent = gameObject.transform; // Child of current player
			
			// Freezes the opponent for the 7.5 seconds of RoboBall's move; the flag is only
			// cleared if this coroutine runs to the end.
			opponentPlayer.frozen = true; // Informs other player to not move around
			
			yield return new WaitForSeconds(7.5f); // Stops script for 7.5 seconds
			
			opponentPlayer.frozen = false;// Now it can move
			roboBallSpecialMoveInPlay = false;// Special Move is crushed
		}
		
		// SOLARBALL
		else if (name == "SolarBall") { // Name of the character is Solarball
			solarBallSpecialMoveInPlay = true; // Let other players know this special move is being used
			newSpecialMove = Instantiate(solarBallSpecialMove, playerCharacter.transform.position, playerCharacter.transform.rotation); // Create a new object inside a specific place in the pitch
			
			yield return new WaitForSeconds(10); // Stops script for 10 seconds
			
			solarBallSpecialMoveInPlay = false;// Special Move is crushed
		}
		
		// KEEPERBALL
		else if (name == "KeeperBall") { // Name of the character is Keeper Ball
			keeperBallSpecialMoveInPlay = true;
			newSpecialMove = Instantiate(keeperBallSpecialMove, gameObject.transform.position, gameObject.transform.rotation); // Create a new object inside a specific place in the pitch
			newSpecialMove.transform.parent = gameObject.transform;
			
			yield return new WaitForSeconds(10); // Stops script for 10 seconds
			
			keeperBallSpecialMoveInPlay = false;// Special Move is crushed
		}
	}
	
	public virtual void WonGame ()
	{
		// Face states are chosen by shifting the texture offset: 0.45 happy, 1.7 sad, 1,1 neutral.
		charEyesRend.material.SetTextureOffset ("_MainTex", new Vector2(0.45f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset ("_MainTex", new Vector2(0.45f, 0));
		
		// The same clip name is played for every character, so each character's Animation must
		// hold a clip with this name.
		charAnim.Play("NinoLaVidaWin");
	}
	
	public virtual void LostGame ()
	{
		charEyesRend.material.SetTextureOffset ("_MainTex", new Vector2(1.7f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset ("_MainTex", new Vector2(1.7f, 0));
		
		charAnim.Play("NinoLaVidaLose");
	}
	
	public virtual IEnumerator Happy ()
	{
		charEyesRend.material.SetTextureOffset ("_MainTex", new Vector2(0.45f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset ("_MainTex", new Vector2(0.45f, 0));
		
		// The face goes back to neutral after 3 seconds even if another expression started
		// meanwhile.
		yield return new WaitForSeconds(3);
		
		charEyesRend.material.SetTextureOffset ("_MainTex", new Vector2(1, 1));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset ("_MainTex", new Vector2(1, 1));
	}
	
	public virtual IEnumerator Sad ()
	{
		charEyesRend.material.SetTextureOffset ("_MainTex", new Vector2(1.7f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset ("_MainTex", new Vector2(1.7f, 0));
		
		yield return new WaitForSeconds(3);
		
		charEyesRend.material.SetTextureOffset ("_MainTex", new Vector2(1, 1));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset ("_MainTex", new Vector2(1, 1));
	}
}
