/*
 * Drives one of two paddle-like characters in a match: reads its player's input axes (or phone
 * tilt in single-player), moves it along its local x axis, clamps it to per-character world limits
 * and plays movement sounds. Awake picks the player number and input names from the object's name.
 * Start waits briefly, then resolves the player count, UI manager, selected character, its model
 * parts and the opponent. Energy charges run from 0 to 3 and are shown on a spawned meter; a full
 * meter allows a timed special move. Callers outside this class can add energy, set the held-move
 * flags, freeze it through the opponent's special move, and trigger the win and loss poses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// Set only when a "GameSystem" object exists at Start; it then overrides the inspector
	/// playerAmount and playerName.
	/// </summary>
	internal MatchSettings matchSettings;
	internal UIManager uiManager;
	/// <summary>
	/// Player count used only when no "GameSystem" object is found; Start copies the resolved count
	/// into finalAmountOfPlayers.
	/// </summary>
	public int playerAmount;
	/// <summary>
	/// Resolved player count, 1 or 2; it stays 0 if neither source gives 1 or 2, and then no
	/// opponent or UI manager is looked up.
	/// </summary>
	internal int finalAmountOfPlayers;

	/// <summary>
	/// Exactly one opponent reference is set: opponentAI when this is player 1 in a one-player
	/// match, opponentPlayer otherwise.
	/// </summary>
	internal PlayerControl opponentPlayer;
	internal AIControl opponentAI;

	/// <summary>
	/// 1 or 2 from the object's name; UI calls pass playerNumber - 1, so player 1 uses UI slot 0.
	/// </summary>
	internal int playerNumber;
	
	internal string leftInput;
	internal string rightInput;
	internal string energySurgeInput;
	internal string specialMoveInput;

	/// <summary>
	/// Energy charges, kept from 0 to 3 by IncreaseEnergySurge and UseEnergySurge; SpecialMove
	/// resets it to 0.
	/// </summary>
	internal int energySurgeAmount;
	public GameObject energySurge;
	/// <summary>
	/// Leftover FroBall drift in units per second: 2 after moving left, -2 after moving right,
	/// decayed toward 0 while idle.
	/// </summary>
	internal float froBallExtraMovement;
	/// <summary>
	/// Decay subtracted per frame, not per second, so the drift time depends on frame rate.
	/// </summary>
	public float froBallMovementDecay;
	internal float playerSpeed;
	public string playerName;
	
	/// <summary>
	/// Each InPlay flag is true for the length of that character's special move and blocks starting
	/// another one.
	/// </summary>
	internal bool froBallSpecialMoveInPlay;
	/// <summary>
	/// "Left" or "Right", chosen by which side of x = 0 the player stood on when the FroBall move
	/// began; Update uses it to keep the player on one side.
	/// </summary>
	internal string froBallSpecialMoveDirection;
	internal bool roboBallSpecialMoveInPlay;
	internal bool solarBallSpecialMoveInPlay;
	internal bool keeperBallSpecialMoveInPlay;

	/// <summary>
	/// Blocks movement and both action buttons; set and cleared by the opponent's RoboBall special
	/// move.
	/// </summary>
	internal bool frozen;
	public GameObject froBallSpecialMove;
	public GameObject roboBallSpecialMove;
	public GameObject solarBallSpecialMove;
	public GameObject keeperBallSpecialMove;
	
	/// <summary>
	/// Held-move flags that act like a held axis; set through
	/// KeepMovingLeftBool/KeepMovingRightBool and overwritten each frame under tilt control.
	/// </summary>
	internal bool keepMovingLeft;
	internal bool keepMovingRight;
	
	public GameObject energyAmount;
	internal GameObject newEnergyAmount;
	
	internal GameObject player;
	internal GameObject playerCharacter;
	internal GameObject playerCharacterEyes;
	internal GameObject playerCharacterMouth;
	public Texture keeperBallEnergyAmount;
	public Texture froBallEnergyAmount;
	public Texture solarBallEnergyAmount;
	public Texture roboBallEnergyAmount;

	/// <summary>
	/// True when this player has an on-screen energy meter and buttons: both players in a
	/// two-player match, only player 1 in a one-player match.
	/// </summary>
	internal bool uiPlayer;
	/// <summary>
	/// Holds the most recent special-move object; the KeeperBall branch of Update reads it while
	/// keeperBallSpecialMoveInPlay is true.
	/// </summary>
	internal GameObject newSpecialMove;

	public AudioClip keeperBallMovement;
	public AudioClip solarBallMovement;
	public AudioClip froBallMovement;
	public AudioClip roboBallMovement;

	/// <summary>
	/// True while a movement sound has started, so it plays once per stretch of movement instead of
	/// every frame.
	/// </summary>
	internal bool movingSound;
	internal SoundScript sound;

	internal Renderer energyRend;
	internal Renderer charEyesRend;
	internal Renderer charMouthRend;

	internal Animation charAnim;

	internal float speed = 10f;
	/// <summary>
	/// Tilt below this absolute accelerometer x value counts as no tilt.
	/// </summary>
	internal float moveThreshold = 0.01f;
	internal float movex;
	internal float iPx;
	internal float tiltSpeed;

	public virtual void Awake()
	{
		// Any name other than "Player 1" or "Player 2" leaves playerNumber at 0 and the input
		// names null, and Input.GetAxis then fails in Update.
		if(this.gameObject.name == "Player 1")
		{
			playerNumber = 1;
			
			leftInput = "Player 1 Left";
			rightInput = "Player 1 Right";
			energySurgeInput = "Player 1 Energy Surge";
			specialMoveInput = "Player 1 Special Move";
		}

		else if(this.gameObject.name == "Player 2")
		{
			playerNumber = 2;
			
			leftInput = "Player 2 Left";
			rightInput = "Player 2 Right";
			energySurgeInput = "Player 2 Energy Surge";
			specialMoveInput = "Player 2 Special Move";
		}
		
		froBallSpecialMoveInPlay = false;
		roboBallSpecialMoveInPlay = false;
		solarBallSpecialMoveInPlay = false;
		keeperBallSpecialMoveInPlay = false;
		movingSound = false;
		frozen = false;
		
		sound = (SoundScript)GetComponent(typeof(SoundScript));
	}
	
	/// <summary>
	/// Runs as a coroutine, so Update frames can run during the 0.1 s wait before the UI manager,
	/// speed and character references are set.
	/// </summary>
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		
		if(GameObject.Find("GameSystem"))
		{
			// With GameSystem present, only its playerAmount is read; a value other than 1 or 2
			// leaves uiManager unset.
			matchSettings = (MatchSettings)GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
			
			if(matchSettings.playerAmount == 1)
			{
				// In one-player mode only player 1 gets a UI, so player 2 never touches the meter
				// or buttons.
				uiManager = (UIManager)GameObject.Find("1PlayerUI(Clone)").GetComponent(typeof(UIManager));

				finalAmountOfPlayers = 1;
				if(playerNumber == 1)
					uiPlayer = true;
				else
					uiPlayer = false;
			}
			
			else if(matchSettings.playerAmount == 2)
			{
				uiManager = (UIManager)GameObject.Find("2PlayerUI(Clone)").GetComponent(typeof(UIManager));
				
				finalAmountOfPlayers = 2;
				uiPlayer = true;
			}
		}

		else if(playerAmount == 1)
		{
			uiManager = (UIManager)GameObject.Find("1PlayerUI(Clone)").GetComponent(typeof(UIManager));
			
			finalAmountOfPlayers = 1;
			if(playerNumber == 1)
				uiPlayer = true;
			else
				uiPlayer = false;
		}
		
		else if(playerAmount == 2)
		{
			uiManager = (UIManager)GameObject.Find("2PlayerUI(Clone)").GetComponent(typeof(UIManager));
			
			finalAmountOfPlayers = 2;
			uiPlayer = true;
		}
		
		// playerName is read from matchSettings when it was found above; without GameSystem the
		// inspector playerName stays.
		if(playerNumber == 1 && matchSettings != null)
			playerName = matchSettings.player1SelectedCharacter;
		
		else if(playerNumber == 2 && matchSettings != null)
			playerName = matchSettings.player2SelectedCharacter;
		
		if(uiPlayer == true)
		{
			// The energy meter is spawned, then parented and moved to local (0, -0.25, 1.2), so
			// the world position given here is replaced two lines below.
			newEnergyAmount = Instantiate(energyAmount, new Vector3(0,0,this.gameObject.transform.position.z + 1.2f), this.gameObject.transform.rotation);
			energyRend = newEnergyAmount.GetComponent<Renderer>();
			
			// A playerName that matches none of these four leaves the meter's default texture, and
			// later lookups below leave playerCharacter null.
			if(playerName == "KeeperBall")
				energyRend.material.mainTexture = keeperBallEnergyAmount;
			
			else if(playerName == "FroBall")
				energyRend.material.mainTexture = froBallEnergyAmount;
			
			else if(playerName == "SolarBall")
				energyRend.material.mainTexture = solarBallEnergyAmount;
			
			else if(playerName == "RoboBall")
				energyRend.material.mainTexture = roboBallEnergyAmount;
			
			// Offset (0, 0.5) is the empty-meter frame; the same offset is restored whenever
			// energy returns to 0.
			energyRend.material.SetTextureOffset("_MainTex", new Vector2(0,0.5f));
			newEnergyAmount.transform.parent = this.gameObject.transform;
			newEnergyAmount.transform.localPosition = new Vector3(0,-0.25f,1.2f);
		}
		
		// Each character sets its own speed in units per second, e.g. FroBall 12.5 and RoboBall
		// 7.5, and finds its body, eyes and mouth under its spawned model.
		if(playerName == "KeeperBall")
		{
			playerSpeed = 10f;
			playerCharacter = transform.Find("Nino La Vida(Clone)/NinoLaVida").gameObject;
			playerCharacterEyes = transform.Find("Nino La Vida(Clone)/NinoLaVidaEyes").gameObject;
			playerCharacterMouth = transform.Find("Nino La Vida(Clone)/NinoLaVidaMouth").gameObject;
		}
		
		else if(playerName == "FroBall")
		{
			playerSpeed = 12.5f;
			playerCharacter = transform.Find("FroBall(Clone)/FroBall").gameObject;
			playerCharacterEyes = transform.Find("FroBall(Clone)/FroBallEyes").gameObject;
			playerCharacterMouth = transform.Find("FroBall(Clone)/FroBallMouth").gameObject;
		}
		
		else if(playerName == "RoboBall")
		{
			playerSpeed = 7.5f;
			// Only RoboBall sets player; Update tilts this root object when RoboBall moves.
			player = transform.Find("RoboBall(Clone)").gameObject;
			playerCharacter = transform.Find("RoboBall(Clone)/RoboBall").gameObject;
			playerCharacterEyes = transform.Find("RoboBall(Clone)/RoboBallEyes").gameObject;
			// RoboBall has no mouth, so every mouth access below checks for null first, except the
			// KeeperBall rotation code.
			playerCharacterMouth = null;
		}
		
		else if(playerName == "SolarBall")
		{
			playerSpeed = 10f;
			playerCharacter = transform.Find("SolarBall(Clone)/SolarBall").gameObject;
			playerCharacterEyes = transform.Find("SolarBall(Clone)/SolarBallEyes").gameObject;
			playerCharacterMouth = transform.Find("SolarBall(Clone)/SolarBallMouth").gameObject;
		}

		charEyesRend = playerCharacterEyes.GetComponent<Renderer>();
		
		if(playerCharacterMouth != null)
			charMouthRend = playerCharacterMouth.GetComponent<Renderer>();
		
		// The animation lives on the model's root, the parent of the body object, which WonGame
		// and LostGame play clips on.
		charAnim = playerCharacter.transform.parent.GetComponent<Animation>();

		if(playerNumber == 1)
		{
			if(finalAmountOfPlayers == 1)
				opponentAI = (AIControl)GameObject.Find("Player 2").GetComponent(typeof(AIControl));
		
			else if(finalAmountOfPlayers == 2)
				opponentPlayer = (PlayerControl)GameObject.Find("Player 2").GetComponent(typeof(PlayerControl));
		}

		else if(playerNumber == 2)
			opponentPlayer = (PlayerControl)GameObject.Find("Player 1").GetComponent(typeof(PlayerControl));
	}
	
	/// <summary>
	/// Each frame: update tilt flags, move on held input, drift or reset when idle, handle the two
	/// action buttons, then clamp the position.
	/// </summary>
	public virtual void Update()
	{
		// Tilt Controls Overwrite and only works in Single
		if(PlayerPrefs.GetInt("TiltControls") == 1 && finalAmountOfPlayers == 1)
		{	

			movex = 0; 
			iPx = Input.acceleration.x;
			
			if(Mathf.Abs(iPx) <= moveThreshold)
			{ 
				keepMovingLeft = false;
				keepMovingRight = false;			
			}
			else
			{
				// Only the sign of the tilt sets the flags; the strength is read again in the move
				// code below.
				movex = Mathf.Sign(iPx);
				
				if(movex > 0)
				{	
					keepMovingRight = true;
					keepMovingLeft = false;
				}
				
				else if(movex < 0)
				{	
					keepMovingLeft = true;
					keepMovingRight = false;
				}
			}
		}
		
		// Because && binds before ||, this reads as (axis held and not frozen) or (flag set and
		// not frozen). If both directions are held, both blocks run in the same frame.
		if(Input.GetAxis (leftInput) != 0 && frozen == false || keepMovingLeft == true && frozen == false)
		{
			// The sound clip and volume depend on the character; FroBall plays at 0.15 volume, the
			// others at 0.5.
			if(playerName == "KeeperBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(keeperBallMovement, 0.5f);
				}
			}
			
			else if(playerName == "SolarBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(solarBallMovement, 0.5f);
				}
			}
			
			else if(playerName == "FroBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(froBallMovement, 0.15f);
				}
			}
			
			else if(playerName == "RoboBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(roboBallMovement, 0.5f);
				}
			}
			
			if(playerNumber == 1)
			{
				if(PlayerPrefs.GetInt("TiltControls") == 1 && finalAmountOfPlayers == 1)
				{
					// Tilt scales speed: with playerSpeed 10 and acceleration x -0.3, tiltSpeed is
					// -6, so the player moves +6 units/s; past 0.5 tilt the speed caps at
					// playerSpeed.
					tiltSpeed = playerSpeed * (Input.acceleration.x * 2);
					
					if(Mathf.Abs(tiltSpeed) > playerSpeed)
						transform.Translate(new Vector3(playerSpeed,0,0) * Time.deltaTime);
					
					else
						transform.Translate(new Vector3(-tiltSpeed,0,0) * Time.deltaTime);
				}
				
				else
					transform.Translate(new Vector3(playerSpeed,0,0) * Time.deltaTime);
				
				if(playerName == "KeeperBall")
				{
					if(keeperBallSpecialMoveInPlay == true)
						((KeeperBallSpecialMoveRotate)newSpecialMove.GetComponent(typeof(KeeperBallSpecialMoveRotate))).RotateLeft();
					
					// KeeperBall's body, eyes and mouth spin together at 500 degrees per second so
					// they stay aligned.
					playerCharacter.transform.Rotate(-500 * Time.deltaTime,0,0);
					playerCharacterEyes.transform.Rotate(-500 * Time.deltaTime,0,0);
					playerCharacterMouth.transform.Rotate(-500 * Time.deltaTime,0,0);
				}
				
				else if(playerName == "RoboBall")
				{
					Vector3 angles = player.transform.eulerAngles;
					// RoboBall leans by setting its x angle to -15 while moving left and 15 while
					// moving right; the idle branch resets it to 0.
					angles.x = -15;
					
					player.transform.eulerAngles = angles;
				}
				
				// Stores the drift that FroBall keeps after input stops; the idle branch applies
				// and decays it.
				froBallExtraMovement = 2;
			}
			
			else if(playerNumber == 2)
			{
				// Player 2 ignores tilt and always moves at full playerSpeed.
				transform.Translate(new Vector3(playerSpeed,0,0) * Time.deltaTime);
				
				if(playerName == "KeeperBall")
				{
					if(keeperBallSpecialMoveInPlay == true)
						((KeeperBallSpecialMoveRotate)newSpecialMove.GetComponent(typeof(KeeperBallSpecialMoveRotate))).RotateLeft();
					
					playerCharacter.transform.Rotate(-500 * Time.deltaTime,0,0);
					playerCharacterEyes.transform.Rotate(-500 * Time.deltaTime,0,0);
					playerCharacterMouth.transform.Rotate(-500 * Time.deltaTime,0,0);
				}

				else if(playerName == "RoboBall")
				{
					Vector3 angles = player.transform.eulerAngles;
					angles.x = -15;
					
					player.transform.eulerAngles = angles;
				}

				froBallExtraMovement = 2;
			}
		}

		if(Input.GetAxis (rightInput) != 0 && frozen == false || keepMovingRight == true && frozen == false)
		{
			if(playerName == "KeeperBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(keeperBallMovement, 0.5f);
				}
			}
			
			else if(playerName == "SolarBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(solarBallMovement, 0.5f);
				}
			}
			
			else if(playerName == "FroBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(froBallMovement, 0.15f);
				}
			}
			
			else if(playerName == "RoboBall")
			{
				if(movingSound == false)
				{
					movingSound = true;
					sound.PlayInstantly(roboBallMovement, 0.5f);
				}
			}
			
			if(playerNumber == 1)
			{
				if(PlayerPrefs.GetInt("TiltControls") == 1 && finalAmountOfPlayers == 1)
				{
					// Same tilt scaling as the left branch: acceleration x 0.3 with playerSpeed 10
					// gives tiltSpeed 6 and motion of -6 units/s; past 0.5 tilt it caps at
					// -playerSpeed.
					tiltSpeed = playerSpeed * (Input.acceleration.x * 2);
					
					if(Mathf.Abs(tiltSpeed) > playerSpeed)
						transform.Translate(new Vector3(-playerSpeed,0,0) * Time.deltaTime);
					
					else
						transform.Translate(new Vector3(-tiltSpeed,0,0) * Time.deltaTime);
				}
				
				else
					transform.Translate(new Vector3(-playerSpeed,0,0) * Time.deltaTime);
				
				if(playerName == "KeeperBall")
				{
					if(keeperBallSpecialMoveInPlay == true)
						((KeeperBallSpecialMoveRotate)newSpecialMove.GetComponent(typeof(KeeperBallSpecialMoveRotate))).RotateRight();
					
					playerCharacter.transform.Rotate(500 * Time.deltaTime,0,0);
					playerCharacterEyes.transform.Rotate(500 * Time.deltaTime,0,0);
					playerCharacterMouth.transform.Rotate(500 * Time.deltaTime,0,0);
				}
				
				else if(playerName == "RoboBall")
				{
					Vector3 angles = player.transform.eulerAngles;
					angles.x = 15;
					
					player.transform.eulerAngles = angles;
				}
				
				froBallExtraMovement = -2;
			}
			
			else if(playerNumber == 2)
			{
				transform.Translate(new Vector3(-playerSpeed,0,0) * Time.deltaTime);
				
				if(playerName == "KeeperBall")
				{
					if(keeperBallSpecialMoveInPlay == true)
						((KeeperBallSpecialMoveRotate)newSpecialMove.GetComponent(typeof(KeeperBallSpecialMoveRotate))).RotateRight();
					
					playerCharacter.transform.Rotate(500 * Time.deltaTime,0,0);
					playerCharacterEyes.transform.Rotate(500 * Time.deltaTime,0,0);
					playerCharacterMouth.transform.Rotate(500 * Time.deltaTime,0,0);
				}

				else if(playerName == "RoboBall")
				{
					Vector3 angles = player.transform.eulerAngles;
					angles.x = 15;
					
					player.transform.eulerAngles = angles;
				}

				froBallExtraMovement = -2;
			}
		}
		
		// Idle means no axis input and no held-move flag; this runs even while frozen.
		if(Input.GetAxis (leftInput) == 0 && Input.GetAxis (rightInput) == 0 && keepMovingLeft == false && keepMovingRight == false)
		{
			sound.Stop();
			movingSound = false;
			
			if(playerName == "FroBall")
			{
				// With drift 2 and froBallMovementDecay 0.1, FroBall keeps sliding for 20 frames,
				// at a speed that shrinks each frame.
				transform.Translate(new Vector3(froBallExtraMovement,0,0) * Time.deltaTime);
				
				froBallExtraMovement = Mathf.MoveTowards(froBallExtraMovement, 0, froBallMovementDecay);
			}
			
			else if(Input.GetAxis (leftInput) == 0 && Input.GetAxis (rightInput) == 0 && playerName == "RoboBall")
			{
				Vector3 angles = player.transform.eulerAngles;
				angles.x = 0;
				
				player.transform.eulerAngles = angles;
			}
		}
		
		// The energy button spends one charge even when the meter is full, which gives up the
		// chance of a special move.
		if(Input.GetButtonDown(energySurgeInput) && frozen == false)
		{
			UseEnergySurge();
		}
		
		if(Input.GetButtonDown(specialMoveInput) && frozen == false)
		{
			// A special move needs a full meter of 3 charges and no move of that character already
			// in play.
			if(playerName == "FroBall" && froBallSpecialMoveInPlay == false && energySurgeAmount == 3)
			{
				StartCoroutine(SpecialMove(playerName));
			}
			
			if(playerName == "RoboBall" && roboBallSpecialMoveInPlay == false && energySurgeAmount == 3)
			{
				StartCoroutine(SpecialMove(playerName));
			}
			
			if(playerName == "SolarBall" && solarBallSpecialMoveInPlay == false && energySurgeAmount == 3)
			{
				StartCoroutine(SpecialMove(playerName));
			}
			
			if(playerName == "KeeperBall" && keeperBallSpecialMoveInPlay == false && energySurgeAmount == 3)
			{
				StartCoroutine(SpecialMove(playerName));
			}
		}
		
		// World x clamps differ per character: KeeperBall ±4, FroBall and SolarBall ±3.75,
		// RoboBall ±3.5. Hitting a limit also stops the movement sound.
		if(playerName == "KeeperBall")
		{
			if(transform.position.x > 4)
			{
				Vector3 position = transform.position;
				position.x = 4;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		if(playerName == "FroBall")
		{
			if(transform.position.x > 3.75f)
			{
				Vector3 position = transform.position;
				position.x = 3.75f;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		if(playerName == "SolarBall")
		{
			if(transform.position.x > 3.75f)
			{
				Vector3 position = transform.position;
				position.x = 3.75f;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		if(playerName == "RoboBall")
		{
			if(transform.position.x > 3.5f)
			{
				Vector3 position = transform.position;
				position.x = 3.5f;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		if(playerName == "KeeperBall")
		{
			if(transform.position.x < -4)
			{
				Vector3 position = transform.position;
				position.x = -4;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		if(playerName == "FroBall")
		{
			if(transform.position.x < -3.75f)
			{
				Vector3 position = transform.position;
				position.x = -3.75f;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		if(playerName == "SolarBall")
		{
			if(transform.position.x < -3.75f)
			{
				Vector3 position = transform.position;
				position.x = -3.75f;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		if(playerName == "RoboBall")
		{
			if(transform.position.x < -3.5f)
			{
				Vector3 position = transform.position;
				position.x = -3.5f;
				
				transform.position = position;
				
				sound.Stop();
				movingSound = false;
			}
		}
		
		// During a FroBall move, the player is kept on the side it started from: at most x 0.9 for
		// "Left", at least -0.9 for "Right".
		if(playerName == "FroBall" && froBallSpecialMoveInPlay == true && froBallSpecialMoveDirection == "Left")
		{
			if(transform.position.x > 0.9f)
			{
				Vector3 position = transform.position;
				position.x = 0.9f;
				
				transform.position = position;
			}
		}
		
		if(playerName == "FroBall" && froBallSpecialMoveInPlay == true && froBallSpecialMoveDirection == "Right")
		{
			if(transform.position.x < -0.9f)
			{
				Vector3 position = transform.position;
				position.x = -0.9f;
				
				transform.position = position;
			}
		}
		
		// While KeeperBall's or RoboBall's move is in play, the tighter ±3 limit is applied after
		// the normal clamp above.
		if(playerName == "KeeperBall" && keeperBallSpecialMoveInPlay == true)
		{
			if(transform.position.x > 3)
			{
				Vector3 position = transform.position;
				position.x = 3;
				
				transform.position = position;
			}
		}
		
		if(playerName == "KeeperBall" && keeperBallSpecialMoveInPlay == true)
		{
			if(transform.position.x < -3)
			{
				Vector3 position = transform.position;
				position.x = -3;
				
				transform.position = position;
			}
		}

		if(playerName == "RoboBall" && roboBallSpecialMoveInPlay == true)
		{
			if(transform.position.x > 3)
			{
				Vector3 position = transform.position;
				position.x = 3;
				
				transform.position = position;
			}
		}
		
		if(playerName == "RoboBall" && roboBallSpecialMoveInPlay == true)
		{
			if(transform.position.x < -3)
			{
				Vector3 position = transform.position;
				position.x = -3;
				
				transform.position = position;
			}
		}
	}
	
	/// <summary>
	/// Sets the held-move flag that Update treats like holding the left axis; it stays set until
	/// called again with false.
	/// </summary>
	public virtual void KeepMovingLeftBool(bool newBool)
	{
		keepMovingLeft = newBool;
	}
	
	public virtual void KeepMovingRightBool(bool newBool)
	{
		keepMovingRight = newBool;
	}
	
	/// <summary>
	/// Adds one charge up to the cap of 3; any call at 3 changes nothing.
	/// </summary>
	public virtual void IncreaseEnergySurge ()
	{
		// The first charge enables the energy button; this check runs before the increment, while
		// the count is still 0.
		if(energySurgeAmount == 0 && uiPlayer == true)
		{
			uiManager.EnableEnergySurgeButton(playerNumber - 1);
		}
		
		if(energySurgeAmount != 3)
		{
			energySurgeAmount ++;
			
			if(energySurgeAmount == 1 && uiPlayer == true)
			{
				// Meter frames by charge: 1 → (0.5, 0.5), 2 → (1, 1), 3 → (0.5, 1); UseEnergySurge
				// reuses the same offsets going down.
				energyRend.material.SetTextureOffset("_MainTex", new Vector2(0.5f,0.5f));
			}

			else if(energySurgeAmount == 2 && uiPlayer == true)
			{
				energyRend.material.SetTextureOffset("_MainTex", new Vector2(1,1));
			}

			else if(energySurgeAmount == 3 && uiPlayer == true)
			{
				energyRend.material.SetTextureOffset("_MainTex", new Vector2(0.5f,1));
				
				// Reaching 3 also enables the special-move button, since only a full meter allows
				// a special move.
				uiManager.EnableSpecialMoveButton(playerNumber - 1);
			}
		}
	}
	
	/// <summary>
	/// Spends one charge and spawns the surge effect; at 0 charges nothing happens.
	/// </summary>
	public virtual void UseEnergySurge()
	{
		// Leaving a full meter means a special move is no longer possible, so its button is
		// disabled before the decrement.
		if(energySurgeAmount == 3 && uiPlayer == true)
		{
			uiManager.DisableSpecialMoveButton(playerNumber - 1);
		}
	
		if(energySurgeAmount > 0)
		{
			energySurgeAmount --;

			if(energySurgeAmount == 0 && uiPlayer == true)
			{
				energyRend.material.SetTextureOffset("_MainTex", new Vector2(0,0.5f));
				
				uiManager.DisableEnergySurgeButton(playerNumber - 1);
			}

			else if(energySurgeAmount == 1 && uiPlayer == true)
			{
				energyRend.material.SetTextureOffset("_MainTex", new Vector2(0.5f,0.5f));
			}

			else if(energySurgeAmount == 2 && uiPlayer == true)
			{
				energyRend.material.SetTextureOffset("_MainTex", new Vector2(1,1));
			}
		
			GameObject energySurgeObject = null;

			energySurgeObject = Instantiate(energySurge, gameObject.transform.position, gameObject.transform.rotation);
			// The effect is parented to the player so it follows it, then lowered 0.45 below the
			// player's position.
			energySurgeObject.transform.parent = gameObject.transform;
			
			float surgeY = energySurgeObject.transform.position.y - 0.45f;
			Vector3 surgePosition = energySurgeObject.transform.position;
			surgePosition.y = surgeY;
			
			energySurgeObject.transform.position = surgePosition;
		}
	}
	
	/// <summary>
	/// Runs the same checks as the special-move button in Update, without the frozen test, for
	/// callers outside this class.
	/// </summary>
	public virtual void SpecialMoveCheck ()
	{
		if(playerName == "FroBall" && froBallSpecialMoveInPlay == false && energySurgeAmount == 3)
		{
			StartCoroutine(SpecialMove(playerName));
		}

		if(playerName == "RoboBall" && roboBallSpecialMoveInPlay == false && energySurgeAmount == 3)
		{
			StartCoroutine(SpecialMove(playerName));
		}

		if(playerName == "SolarBall" && solarBallSpecialMoveInPlay == false && energySurgeAmount == 3)
		{
			StartCoroutine(SpecialMove(playerName));
		}

		if(playerName == "KeeperBall" && keeperBallSpecialMoveInPlay == false && energySurgeAmount == 3)
		{
			StartCoroutine(SpecialMove(playerName));
		}
	}
	
	/// <summary>
	/// Called only with a full meter: it empties the meter and buttons, shows the happy face, then
	/// runs the move for its character and clears that move's InPlay flag when it ends.
	/// </summary>
	public virtual IEnumerator SpecialMove(string name)
	{
		StartCoroutine(Happy ());
		
		energySurgeAmount = 0;
		
		if(uiPlayer == true)
		{
			uiManager.DisableEnergySurgeButton(playerNumber - 1);		
			uiManager.DisableSpecialMoveButton(playerNumber - 1);
			energyRend.material.SetTextureOffset("_MainTex", new Vector2(0,0.5f));
		}

		if(name == "FroBall")
		{
			froBallSpecialMoveInPlay = true;
			
			if(playerNumber == 1)
			{
				// The FroBall move spawns on the far side of the player's half: player 1 uses z 8,
				// player 2 z -8, and x depends on the side of x = 0 the player is on.
				if(gameObject.transform.position.x < 0)
				{
					newSpecialMove = Instantiate(froBallSpecialMove, new Vector3(1.95f, -3, 8), gameObject.transform.rotation);
					froBallSpecialMoveDirection = "Left";
				}
				
				else if(gameObject.transform.position.x >= 0)
				{
					newSpecialMove = Instantiate(froBallSpecialMove, new Vector3(-4, -3, 8), gameObject.transform.rotation);
					froBallSpecialMoveDirection = "Right";
				}
			}
			
			else if(playerNumber == 2)
			{
				if(gameObject.transform.position.x < 0)
				{
					newSpecialMove = Instantiate(froBallSpecialMove, new Vector3(4, -3, -8), gameObject.transform.rotation);
					froBallSpecialMoveDirection = "Left";
				}
				
				else if(gameObject.transform.position.x >= 0)
				{
					newSpecialMove = Instantiate(froBallSpecialMove, new Vector3(-1.95f, -3, -8), gameObject.transform.rotation);
					froBallSpecialMoveDirection = "Right";
				}
			}
			
			yield return new WaitForSeconds(0.1f);
			
			// After 0.1 s the move is raised to y = 1; with the 9.9 s wait below, the move stays
			// in play for 10 s.
			Vector3 movePosition = newSpecialMove.transform.position;
			movePosition.y = 1;
			
			newSpecialMove.transform.position = movePosition;
			
			yield return new WaitForSeconds(9.9f);
			
			froBallSpecialMoveInPlay = false;
		}
		
		else if(name == "RoboBall")
		{
			roboBallSpecialMoveInPlay = true;
			// The RoboBall move is parented to the player and turned -90 degrees about y.
			newSpecialMove = Instantiate(roboBallSpecialMove, gameObject.transform.position, Quaternion.Euler(new Vector3(0, -90, 0)));
			newSpecialMove.transform.parent = gameObject.transform;
			
			yield return new WaitForSeconds(1);
			
			// After 1 s, the opponent is frozen for 5 s, using opponentAI only for player 1 in a
			// one-player match; the in-play flag clears 1.5 s after the thaw, 7.5 s in all.
			if(playerNumber == 1)
			{
				if(finalAmountOfPlayers == 1)
					opponentAI.frozen = true;
				
				else if(finalAmountOfPlayers == 2)
					opponentPlayer.frozen = true;
			}
			
			else if(playerNumber == 2)
				opponentPlayer.frozen = true;
			
			yield return new WaitForSeconds(5);
			
			if(playerNumber == 1)
			{
				if(finalAmountOfPlayers == 1)
					opponentAI.frozen = false;
				
				else if(finalAmountOfPlayers == 2)
					opponentPlayer.frozen = false;
			}
			
			else if(playerNumber == 2)
				opponentPlayer.frozen = false;
			
			yield return new WaitForSeconds(1.5f);
			
			roboBallSpecialMoveInPlay = false;
		}
		
		else if(name == "SolarBall")
		{
			solarBallSpecialMoveInPlay = true;
			// The SolarBall move spawns at the body's position and is not parented, so it does not
			// follow the player.
			newSpecialMove = Instantiate(solarBallSpecialMove, playerCharacter.transform.position, playerCharacter.transform.rotation);
		
			yield return new WaitForSeconds(10);
			
			solarBallSpecialMoveInPlay = false;
		}

		else if(name == "KeeperBall")
		{
			keeperBallSpecialMoveInPlay = true;
			newSpecialMove = Instantiate(keeperBallSpecialMove, gameObject.transform.position, gameObject.transform.rotation);
			// The KeeperBall move follows the player as a child; while in play, Update rotates it
			// with each move and tightens the limits to ±3.
			newSpecialMove.transform.parent = gameObject.transform;
			
			yield return new WaitForSeconds(10);
			
			keeperBallSpecialMoveInPlay = false;
		}
	}
	
	/// <summary>
	/// Sets the eyes, and the mouth if there is one, to the same frame Happy uses, and plays the
	/// win clip on the model root; this state is not reset here.
	/// </summary>
	public virtual void WonGame()
	{
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f,0));
		
		if(playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f,0));
		
		charAnim.Play("NinoLaVidaWin");
	}
	
	/// <summary>
	/// Like WonGame but with offset (1.7, 0), the frame Sad uses, and the lose clip.
	/// </summary>
	public virtual void LostGame()
	{
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f,0));
		
		if(playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f,0));
		
		charAnim.Play("NinoLaVidaLose");
	}
	
	/// <summary>
	/// Shows the (0.45, 0) face for 3 s, then returns to (1, 1); SpecialMove starts it, and
	/// overlapping runs may reset the face early.
	/// </summary>
	public virtual IEnumerator Happy ()
	{
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f,0));
		
		if(playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f,0));
		
		yield return new WaitForSeconds(3);
		
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1,1));
		
		if(playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1,1));
	}
	
	/// <summary>
	/// Shows the (1.7, 0) face for 3 s, then returns to (1, 1); nothing in this class starts it.
	/// </summary>
	public virtual IEnumerator Sad ()
	{
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f,0));
		
		if(playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f,0));
		
		yield return new WaitForSeconds(3);
		
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1,1));
		
		if(playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1,1));
	}
}
