using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class MainMenuScript : MonoBehaviour
{	
	//general stuff
	internal float matchTimeLimit;
	internal MatchSettings matchSettings;
	internal MusicScript musicSource1;
	internal MusicScript musicSource2;
	public AudioClip mainMenuMusic;
	public Button[] levelImages;
	public Sprite[] singlePlayerLevelImages;
	public Sprite[] multiplayerLevelImages;
	internal GameObject mainCamera;
	/// <summary>
	/// 1 while player 1 is choosing and 2 while player 2 is choosing. Back in state 2 reads it to
	/// decide between leaving character select and undoing player 1's pick.
	/// </summary>
	internal int playerSelect;
	internal MainMenuCharacterEmpty player1Empty;
	internal MainMenuCharacterEmpty player2Empty;
	internal GameObject player1;
	internal GameObject player2;
	
	
	//buttons
	public Button backButton;
	public Button quitButton;
	public Toggle tiltControlsToggle;
	public Image tiltControlsImage;
	public Toggle soundToggle;
	public Toggle soundEffectsToggle;
	public Image soundEffectsImage;
	public Button keeperBallButton;
	public Button froBallButton;
	public Button solarBallButton;
	public Button roboBallButton;
	public Button iceZoneButton;
	public Button desertZoneButton;
	public Button robotZoneButton;
	internal Canvas newCredits;
	public Canvas creditsCanvas;
	
	//levels skeleton
	public Material fieldSkybox;
	public Material desertSkybox;
	public Material iceSkybox;
	public GameObject fieldZoneMenu;
	public GameObject iceZoneMenu;
	public GameObject desertZoneMenu;
	public GameObject robotZoneMenu;
	internal GameObject newLevel;
	
	//sound stuff
	internal SoundScript sound;
	public AudioClip buttonSelect;
	
	//animation stuff
	internal Animation anim;
	/// <summary>
	/// The screen that led to the play screen (state 0): 4, 5 or 2. Back in state 0 returns to this
	/// screen. It is set only just before state becomes 0.
	/// </summary>
	internal int previousState;
	
	//buttons stuff - grabs the container for the objects we will be disabling/enabling per state
	internal float state;
	public Button state0Button;
	public Button[] state1Buttons;
	public Image state1Logo;
	public Button[] state2Buttons;
	public Button[] state3Buttons;
	public Button[] state4Buttons;
	public Button[] state5Buttons;
	public GameObject state6Panel;
	public Image[] state7Images;
	public Toggle[] state7Toggles;
	public GameObject milestone1Panel;
	public GameObject milestone2Panel;
	public GameObject milestone3Panel;
	public GameObject milestone4Panel;
	public GameObject milestone5Panel;
	
	public virtual void Awake()
	{
		// Hidden until StartGame shows them. This keeps them hidden during the intro and the first
		// logo bounce.
		backButton.gameObject.SetActive(false);
		quitButton.gameObject.SetActive(false);
	}
	
	public virtual void Start()
	{
		//grabs the matchSettings script in the scene
		matchSettings = (MatchSettings)GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
		
		//grabs the musicSource script in the music object
		musicSource1 = (MusicScript)GameObject.Find("Music/MusicSource1").GetComponent(typeof(MusicScript));
		musicSource2 = (MusicScript)GameObject.Find("Music/MusicSource2").GetComponent(typeof(MusicScript));
		
		
		//grabs and sets the main camera script
		mainCamera = GameObject.Find("Main Camera");
		
		//grabs the mainmenu and characterselect empty objects
		player1Empty = (MainMenuCharacterEmpty)GameObject.Find("Player1Empty").GetComponent(typeof(MainMenuCharacterEmpty));
		player2Empty = (MainMenuCharacterEmpty)GameObject.Find("Player2Empty").GetComponent(typeof(MainMenuCharacterEmpty));
		
		//grabs the soundScript script attached to the same object this is on
		sound = (SoundScript)this.GetComponent(typeof(SoundScript));
		
		//grabs the main animation attached to the same object this is on
		anim = this.GetComponent<Animation>();

		//loads playerprefs
		if (PlayerPrefs.GetInt("TiltControls") == 0)
			tiltControlsToggle.isOn = false;

		if (PlayerPrefs.GetInt("SoundEffects") == 0)
			soundEffectsToggle.isOn = false;

		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			musicSource1.Mute(true);
			musicSource2.Mute(true);
			soundToggle.isOn = false;
		}

		// The pitch is set back before the fade-in so the menu music plays at normal pitch.
		StartCoroutine(musicSource1.ChangePitch(1f, "Instant"));
		StartCoroutine(musicSource1.MusicFadeIn(mainMenuMusic, 1f));

		//RANDOMISER! - decides the level the player starts at, they must earn it!
		var randomLevel = Random.Range(1, 5);  //the upper bound is exclusive, so this gives a value from 1 to 4
		
		//sets the level based on the random number above
		if (randomLevel == 2 && PlayerPrefs.GetInt("FroBallMilestone") == 1)
		{
			RenderSettings.ambientLight = new Color32 (44, 51, 124, 255);
			RenderSettings.skybox = iceSkybox;
			newLevel = Instantiate(iceZoneMenu);
		}
		else if (randomLevel == 3 && PlayerPrefs.GetInt("SolarBallMilestone") == 1)
		{
			RenderSettings.ambientLight = new Color32 (255, 255, 255, 255);
			RenderSettings.skybox = desertSkybox;
			newLevel = Instantiate(desertZoneMenu);
		}
		else if (randomLevel == 4 && PlayerPrefs.GetInt("RoboBallMilestone") == 1)
		{
			// The robot zone sets no skybox, so the skybox from before stays in place. The same is
			// true in PlayerCharacter and Level.
			RenderSettings.ambientLight = new Color32 (73, 73, 73, 255);
			newLevel = Instantiate(robotZoneMenu);
		}
		else
		{
			// Each zone pairs an ambient colour with a skybox and a menu prefab. Keep these pairs
			// identical here, in PlayerCharacter and in Level.
			RenderSettings.ambientLight = new Color32 (122, 122, 122, 255);
			RenderSettings.skybox = fieldSkybox;
			newLevel = Instantiate(fieldZoneMenu);
		}
		
		//checks to see if the intro has not been played and then plays and flags as hasplayed or passes to startscreen
		if (PlayerPrefs.GetInt("PlayIntro") == 0)
		{
			anim.Play("MainMenuIntro");
			// Saved immediately so the intro is not replayed if the game closes before another
			// save.
			PlayerPrefs.SetInt("PlayIntro", 1);
			PlayerPrefs.Save();
		}
		else
			StartCoroutine(StartGame());
	}
	
	public virtual void Update()
	{
		//back button clicked - calls the back button timer and then the function
		if (Input.GetButtonDown("Pause/Back")
			&& backButton.interactable == true)
			StartCoroutine(Back());
	}
	
	//general stuff
	public virtual IEnumerator StartGame()
	{
		//sets the layers needed to be off on start off since player hasnt seen them
		this.transform.Find("Panel").gameObject.SetActive(false);
		this.transform.Find("LanviRio").gameObject.SetActive(false);
		this.transform.Find("CuriositySlogan").gameObject.SetActive(false);
		this.transform.Find("Quote Text").gameObject.SetActive(false);
		this.transform.Find("Quote Text 2").gameObject.SetActive(false);
		
		//first logo bounce without letters being seen, there is a pause of half of the total
		//goes away because the second time play the intro doesnt play, the intialiser script passes to this script instead
		anim["LogoAnim"].time = 0;
		anim["LogoAnim"].speed = 2;
		anim.Play("LogoAnim");
		// The clip runs at speed 2, so half the default clip length covers one full pass. For
		// example, a 1 s clip gives a 0.5 s wait. The same halving is used after every speed 2 or
		// -2 play below.
		yield return new WaitForSeconds(anim.clip.length / 2);
		
		//second logo bounce with the studio name and game slogan in view, followed by the play button being created and brought in as well and back ui
		anim["MainMenuIcons"].time = 0;
		anim["MainMenuIcons"].speed = 2;
		anim.Play("MainMenuIcons");
		
		//enables back button
		backButton.interactable = false;
		backButton.gameObject.SetActive(true);
		
		//enables the quit button depending on the platform
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
			quitButton.gameObject.SetActive(true);
		
		//resets the player selection for limiting characters per game type, the number is used to select which player select hes in
		playerSelect = 1;

		//final set of the state code
		state = 1;
	}
	
	public virtual void Quit()
	{
		Application.Quit();
	}
	
	//onbutton number calls
	public virtual void SetPlayerAmount(int players)
	{
		// Gives the button a void entry point. The coroutine is what waits on the animations.
		StartCoroutine(PlayerAmount(players));
	}
	
	public virtual IEnumerator PlayerAmount(int players)
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);
		
		//looks up whether the second player character button is enabled or not
		if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
			froBallButton.interactable = true;
		else
			froBallButton.interactable = false;
		if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
			solarBallButton.interactable = true;
		else
			solarBallButton.interactable = false;
		if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
			roboBallButton.interactable = true;
		else
			roboBallButton.interactable = false;
		
		//sets the amount of players
		matchSettings.SetPlayerAmount(players);
		
		//changes the level images based on player amount
		Image tempImage = null;
		// levelImages is indexed in step with singlePlayerLevelImages and multiplayerLevelImages.
		// Each sprite array must be at least as long as levelImages. Any player count other than 1
		// or 2 leaves the sprites unchanged.
		if (players == 1)
			for (var k = 0; k < levelImages.Length; k++)
			{
				tempImage = (Image)levelImages[k].GetComponent(typeof(Image));
				tempImage.sprite = singlePlayerLevelImages[k];
			}
		else if (players == 2)
			for (var l = 0; l < levelImages.Length; l++)
			{
				tempImage = (Image)levelImages[l].GetComponent(typeof(Image));
				tempImage.sprite = multiplayerLevelImages[l];
			}
		
		//prepares the back button
		backButton.interactable = false;
		
		//plays the animation only and waits for it to expire
		anim["MainMenuIcons"].time = 1;
		anim["MainMenuIcons"].speed = -2;
		anim.Play("MainMenuIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);
		anim["LogoMoveAnim"].time = 0;
		anim["LogoMoveAnim"].speed = 2;
		anim.Play("LogoMoveAnim");
		mainCamera.GetComponent<Animation>()["CameraTransition"].time = 0;
		mainCamera.GetComponent<Animation>()["CameraTransition"].speed = 2;
		mainCamera.GetComponent<Animation>().Play("CameraTransition");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to disabled
		for (var j = 0; j < state1Buttons.Length; j++)
		{
			//hides all the buttons in this state
			state1Buttons[j].gameObject.SetActive(false);
		}
		
		//changes all the objects in the button state to false
		for (var h = 0; h < state2Buttons.Length; h++)
		{
			//shows all the buttons in this state
			state2Buttons[h].gameObject.SetActive(true);
		}

		//sets player1
		player1 = GameObject.Find("Player 1");
		// Player 1 is hidden so the selected-character preview can stand in its place.
		player1.SetActive(false);

		//plays the animation for the categories and waits for it to expire
		anim["CharacterIcons"].time = 0;
		anim["CharacterIcons"].speed = 2;
		anim.Play("CharacterIcons");
		
		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 2;
	}
	
	public virtual void SetPlayerCharacter(string name)
	{
		StartCoroutine(PlayerCharacter(name));
	}
	
	public virtual IEnumerator PlayerCharacter(string name)
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);
		
		//if this is the first player, then update the first button
		if (playerSelect == 1)
		{
			//sets the button interactivity or not, chainlinked if a character has been unlocked/selected to be unable to be selected twice
			//if single player, only check char 1's milestone
			if (matchSettings.playerAmount == 1)
			{
				if (PlayerPrefs.GetInt("NinoLaVidaMilestone") == 1)
					froBallButton.interactable = true;
				else
					froBallButton.interactable = false;
				if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
					solarBallButton.interactable = true;
				else
					solarBallButton.interactable = false;
				if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
					roboBallButton.interactable = true;
				else
					roboBallButton.interactable = false;
			}
			else if (matchSettings.playerAmount == 2)
			{
				if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
					froBallButton.interactable = true;
				else
					froBallButton.interactable = false;
				if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
					solarBallButton.interactable = true;
				else
					solarBallButton.interactable = false;
				if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
					roboBallButton.interactable = true;
				else
					roboBallButton.interactable = false;
			}
			
			//updates the matchsettings to prepare to communicate with the next level what characters are being used
			matchSettings.SetPlayer1Character(name);
			
			//updates the mainmenu empty object to show the player the new character they've selected
			player1Empty.LoadCharacter(name);
			
			//increments to player 2 so when the next character selcted then second character picture
			playerSelect = playerSelect + 1;
		}
		//else if second player selected
		else if (playerSelect == 2)
		{
			//updates the matchsettings to prepare to communicate with teh next level what characters are being used
			matchSettings.SetPlayer2Character(name);

			//updates the mainmenu empty object to show teh player the new character they've selected
			player2Empty.LoadCharacter(name);
			
			//if the character is not unlocked, it cancels out the game state and routes straight to the zone select screen. simple enough code. note how this isnt connected to any buttons??
			//if character is keeper
			if (matchSettings.playerAmount == 1 && matchSettings.player2SelectedCharacter == "KeeperBall" && PlayerPrefs.GetInt("NinoLaVidaMilestone") == 0)
			{
				//defaults the level to sector 7 as its the first one, hits the end as the keeperball isnt unlocked either.
				Destroy(newLevel);
				RenderSettings.ambientLight = new Color32 (122, 122, 122, 255);
				RenderSettings.skybox = fieldSkybox;
				newLevel = Instantiate(fieldZoneMenu);
				// The freshly spawned zone prefab brings its own "Player 1", which is found and
				// hidden again.
				player1 = GameObject.Find("Player 1");
				player1.SetActive(false);
				matchSettings.SetLevel("FieldZone");
				matchSettings.SetTimeLimit(120f);
				matchSettings.SetAIDifficulty("SuperEasy");
				
				//the following sections are animations to show we are transitioning to play screen
				backButton.interactable = false;
				anim["CharacterIcons"].time = 1;
				anim["CharacterIcons"].speed = -2;
				anim.Play("CharacterIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);

				//changes the state objects
				for (var i = 0; i < state2Buttons.Length; i++)
				{
					//hides all the buttons in this state
					state2Buttons[i].gameObject.SetActive(false);
				}
				state0Button.gameObject.SetActive(true);

				//plays the animation for the categories and waits for it to expire
				anim["PlayIcon"].time = 0;
				anim["PlayIcon"].speed = 2;
				anim.Play("PlayIcon");

				//re-enables the back button once the animation has played
				backButton.interactable = true;

				//final set of the state code
				previousState = (int)state;
				state = 0;
			}
			//if character is ice
			else if (matchSettings.playerAmount == 1 && matchSettings.player2SelectedCharacter == "FroBall" && PlayerPrefs.GetInt("FroBallMilestone") == 0)
			{
				//defaults the level to the ice zone and routes straight to the play screen
				Destroy(newLevel);
				RenderSettings.ambientLight = new Color32 (44, 51, 124, 255);
				RenderSettings.skybox = iceSkybox;
				newLevel = Instantiate(iceZoneMenu);
				player1 = GameObject.Find("Player 1");
				player1.SetActive(false);
				matchSettings.SetLevel("IceZone");
				matchSettings.SetTimeLimit(120f);
				matchSettings.SetAIDifficulty("Easy");

				backButton.interactable = false;
				anim["CharacterIcons"].time = 1;
				anim["CharacterIcons"].speed = -2;
				anim.Play("CharacterIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);

				//changes the state objects
				for (var l = 0; l < state2Buttons.Length; l++)
				{
					//hides all the buttons in this state
					state2Buttons[l].gameObject.SetActive(false);
				}
				state0Button.gameObject.SetActive(true);

				//plays the animation for the categories and waits for it to expire
				anim["PlayIcon"].time = 0;
				anim["PlayIcon"].speed = 2;
				anim.Play("PlayIcon");

				//re-enables the back button once the animation has played
				backButton.interactable = true;

				//final set of the state code
				previousState = (int)state;
				state = 0;
			}
			//if character is solar
			else if (matchSettings.playerAmount == 1 && matchSettings.player2SelectedCharacter == "SolarBall" && PlayerPrefs.GetInt("SolarBallMilestone") == 0)
			{
				//defaults the level to the desert zone and routes straight to the play screen
				Destroy(newLevel);
				RenderSettings.ambientLight = new Color32 (255, 255, 255, 255);
				RenderSettings.skybox = desertSkybox;
				newLevel = Instantiate(desertZoneMenu);
				player1 = GameObject.Find("Player 1");
				player1.SetActive(false);

				backButton.interactable = false;
				matchSettings.SetLevel("DesertZone");
				matchSettings.SetTimeLimit(120f);
				matchSettings.SetAIDifficulty("Medium");
				anim["CharacterIcons"].time = 1;
				anim["CharacterIcons"].speed = -2;
				anim.Play("CharacterIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);

				//changes the state objects
				for (var m = 0; m < state2Buttons.Length; m++)
				{
					//hides all the buttons in this state
					state2Buttons[m].gameObject.SetActive(false);
				}
				state0Button.gameObject.SetActive(true);

				//plays the animation for the categories and waits for it to expire
				anim["PlayIcon"].time = 0;
				anim["PlayIcon"].speed = 2;
				anim.Play("PlayIcon");

				//re-enables the back button once the animation has played
				backButton.interactable = true;

				//final set of the state code
				previousState = (int)state;
				state = 0;
			}
			//if character is robo
			else if (matchSettings.playerAmount == 1 && matchSettings.player2SelectedCharacter == "RoboBall" && PlayerPrefs.GetInt("RoboBallMilestone") == 0)
			{
				//defaults the level to the robot zone and routes straight to the play screen
				Destroy(newLevel);
				RenderSettings.ambientLight = new Color32 (73, 73, 73, 255);
				newLevel = Instantiate(robotZoneMenu);
				player1 = GameObject.Find("Player 1");
				player1.SetActive(false);
				matchSettings.SetLevel("RobotZone");
				matchSettings.SetTimeLimit(120f);
				matchSettings.SetAIDifficulty("Hard");

				backButton.interactable = false;
				anim["CharacterIcons"].time = 1;
				anim["CharacterIcons"].speed = -2;
				anim.Play("CharacterIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);

				//changes the state objects
				for (var n = 0; n < state2Buttons.Length; n++)
				{
					//hides all the buttons in this state
					state2Buttons[n].gameObject.SetActive(false);
				}
				state0Button.gameObject.SetActive(true);

				//plays the animation for the categories and waits for it to expire
				anim["PlayIcon"].time = 0;
				anim["PlayIcon"].speed = 2;
				anim.Play("PlayIcon");

				//re-enables the back button once the animation has played
				backButton.interactable = true;

				//final set of the state code
				previousState = (int)state;
				state = 0;
			}
			//else if none of the above, go to the level select screen
			else
			{
				//sets the interactivity of the level buttons dependant on milestones
				if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
					iceZoneButton.interactable = true;
				else
					iceZoneButton.interactable = false;
				if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
					desertZoneButton.interactable = true;
				else
					desertZoneButton.interactable = false;
				if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
					robotZoneButton.interactable = true;
				else
					robotZoneButton.interactable = false;
				
				//prepares the back button
				backButton.interactable = false;
				
				//plays the animation only and waits for it to exique
				anim["CharacterIcons"].time = 1;
				anim["CharacterIcons"].speed = -2;
				anim.Play("CharacterIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);

				//changes all the objects in the button state to false
				for (var j = 0; j < state2Buttons.Length; j++)
				{
					//hides all the buttons in this state
					state2Buttons[j].gameObject.SetActive(false);
				}
				
				//changes all the objects in the button state to true
				for (var k = 0; k < state3Buttons.Length; k++)
				{
					//shows all the buttons in this state
					state3Buttons[k].gameObject.SetActive(true);
				}
				
				//plays the animation for the categories and waits for it to expire
				anim["LevelIcons"].time = 0;
				anim["LevelIcons"].speed = 2;
				anim.Play("LevelIcons");
				
				//re-enables the back button once the animation has played
				backButton.interactable = true;
				
				//final set of the state code
				state = 3;
			}
		}
	}
	
	public virtual void SetLevel(string level)
	{
		StartCoroutine(Level(level));
	}
	
	public virtual IEnumerator Level(string level)
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//sets skeleton level to off first
		Destroy(newLevel);
		
		//sets skeleton and updates matchsettings to communicate to the next screen
		if (level == "FieldZone")
		{
			RenderSettings.ambientLight = new Color32 (122, 122, 122, 255);
			RenderSettings.skybox = fieldSkybox;
			newLevel = Instantiate(fieldZoneMenu);
			player1 = GameObject.Find("Player 1");
			player1.SetActive(false);
		}
		else if (level == "DesertZone")
		{
			RenderSettings.ambientLight = new Color32 (255, 255, 255, 255);
			RenderSettings.skybox = desertSkybox;
			newLevel = Instantiate(desertZoneMenu);
			player1 = GameObject.Find("Player 1");
			player1.SetActive(false);
		}
		else if (level == "IceZone")
		{
			RenderSettings.ambientLight = new Color32 (44, 51, 124, 255);
			RenderSettings.skybox = iceSkybox;
			newLevel = Instantiate(iceZoneMenu);
			player1 = GameObject.Find("Player 1");
			player1.SetActive(false);
		}
		else if (level == "RobotZone")
		{
			RenderSettings.ambientLight = new Color32 (73, 73, 73, 255);
			newLevel = Instantiate(robotZoneMenu);
			player1 = GameObject.Find("Player 1");
			player1.SetActive(false);
		}

		//sets the level in the matchsettings
		matchSettings.SetLevel(level);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["LevelIcons"].time = 1;
		anim["LevelIcons"].speed = -2;
		anim.Play("LevelIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to disabled
		for (var j = 0; j < state3Buttons.Length; j++)
		{
			//hides all the buttons in this state
			state3Buttons[j].gameObject.SetActive(false);
		}

		//changes all the objects in the button state to true
		for (var k = 0; k < state4Buttons.Length; k++)
		{
			//shows all the buttons in this state
			state4Buttons[k].gameObject.SetActive(true);
		}

		//plays the animation for the categories and waits for it to expire
		anim["TimeIcons"].time = 0;
		anim["TimeIcons"].speed = 2;
		anim.Play("TimeIcons");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 4;
	}
	
	public virtual void SetTimeLimit(float time)
	{
		StartCoroutine(TimeLimit(time));
	}
	
	public virtual IEnumerator TimeLimit(float time)
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);
		
		//sets the time limit in the matchsettings
		matchSettings.SetTimeLimit(time);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["TimeIcons"].time = 1;
		anim["TimeIcons"].speed = -2;
		anim.Play("TimeIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);
		
		//checks for the amount of players, if single player, goes to ai choice, if not, goes to play screen
		if (matchSettings.playerAmount == 1)
		{
			//changes all the objects in the button state to false
			for (var j = 0; j < state4Buttons.Length; j++)
			{
				//hides all the buttons in this state
				state4Buttons[j].gameObject.SetActive(false);
			}

			//changes all the objects in the button state to true
			for (var k = 0; k < state5Buttons.Length; k++)
			{
				//shows all the buttons in this state
				state5Buttons[k].gameObject.SetActive(true);
			}

			//plays the animation for the categories and waits for it to expire
			anim["DifficultyIcons"].time = 0;
			anim["DifficultyIcons"].speed = 2;
			anim.Play("DifficultyIcons");

			//re-enables the back button once the animation has played
			backButton.interactable = true;

			//final set of the state code
			state = 5;
		}
		//if two players, jump to play screen
		else if (matchSettings.playerAmount == 2)
		{
			//changes all the objects in the button state to disabled
			for (var j = 0; j < state4Buttons.Length; j++)
			{
				//hides all the buttons in this state
				state4Buttons[j].gameObject.SetActive(false);
			}
			state0Button.gameObject.SetActive(true);

			//plays the animation for the categories and waits for it to expire
			anim["PlayIcon"].time = 0;
			anim["PlayIcon"].speed = 2;
			anim.Play("PlayIcon");

			//final set of the state code
			previousState = (int)state;

			//re-enables the back button once the animation has played
			backButton.interactable = true;

			//final set of the state code
			state = 0;
		}
	}
	
	public virtual void SetAIDifficulty(string difficulty)
	{
		StartCoroutine(AIDifficulty(difficulty));
	}
	
	public virtual IEnumerator AIDifficulty(string difficulty)
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);
		
		//sets the difficult in the matchsettings
		matchSettings.SetAIDifficulty(difficulty);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["DifficultyIcons"].time = 1;
		anim["DifficultyIcons"].speed = -2;
		anim.Play("DifficultyIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		for (var j = 0; j < state5Buttons.Length; j++)
		{
			//hides all the buttons in this state
			state5Buttons[j].gameObject.SetActive(false);
		}
		state0Button.gameObject.SetActive(true);

		//plays the animation for the categories and waits for it to expire
		anim["PlayIcon"].time = 0;
		anim["PlayIcon"].speed = 2;
		anim.Play("PlayIcon");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		previousState = (int)state;
		state = 0;
	}
	
	public virtual void SetMilestone()
	{
		StartCoroutine(Milestone());
	}
	
	public virtual IEnumerator Milestone()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);
		
		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MainMenuIcons"].time = 1;
		anim["MainMenuIcons"].speed = -2;
		anim.Play("MainMenuIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		for (var j = 0; j < state1Buttons.Length; j++)
		{
			//hides all the buttons in this state
			state1Buttons[j].gameObject.SetActive(false);
		}
		// Only the milestone and options screens hide the logo. Back in case 6 shows it again.
		state1Logo.enabled = false;
		state6Panel.SetActive(true);

		//plays the animation for the state
		anim["MilestoneIcons"].time = 0;
		anim["MilestoneIcons"].speed = 2;
		anim.Play("MilestoneIcons");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 6;
	}
	
	public virtual void SetOptions()
	{
		StartCoroutine(Options());
	}
	
	public virtual IEnumerator Options()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MainMenuIcons"].time = 1;
		anim["MainMenuIcons"].speed = -2;
		anim.Play("MainMenuIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		for (var j = 0; j < state1Buttons.Length; j++)
		{
			//hides all the buttons in this state
			state1Buttons[j].gameObject.SetActive(false);
		}
		
		//changes all the objects in the button state to true
		for (var k = 0; k < state7Images.Length; k++)
		{
			//shows all the images in this state
			state7Images[k].enabled = true;
			state7Toggles[k].gameObject.SetActive(true);
		}
		
		//disables tilt settings if windows
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			tiltControlsToggle.gameObject.SetActive(false);
			tiltControlsImage.gameObject.SetActive(false);
			soundEffectsToggle.transform.localPosition = new Vector2(30, -125);
			soundEffectsImage.transform.localPosition = new Vector2(-30, -125);
		}

		anim["OptionsIcons"].time = 0;
		anim["OptionsIcons"].speed = 2;
		anim.Play("OptionsIcons");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 7;
	}
	
	public virtual void SetCredits()
	{
		StartCoroutine(Credits());
	}
	
	public virtual IEnumerator Credits()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MainMenuIcons"].time = 1;
		anim["MainMenuIcons"].speed = -2;
		anim.Play("MainMenuIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);
		// After the icons hide, the logo moves away before the credits canvas appears.
		anim["LogoMoveAnim"].time = 0;
		anim["LogoMoveAnim"].speed = 2;
		anim.Play("LogoMoveAnim");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		for (var j = 0; j < state1Buttons.Length; j++)
		{
			//hides all the buttons in this state
			state1Buttons[j].gameObject.SetActive(false);
		}
		
		//creates the credits widget
		newCredits = Instantiate(creditsCanvas);

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 8;
	}
	
	public virtual void SetPlay()
	{
		StartCoroutine(Play());
	}
	
	public virtual IEnumerator Play()
	{
		//prepares the back button
		backButton.interactable = false;
		
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);
		
		//fade out the menu music
		StartCoroutine(musicSource1.MusicFadeOut());
		
		//plays the loading animation
		anim.Play("LoadingScreenIntro");
		
		//waits for the length of the animation
		yield return new WaitForSeconds(anim.clip.length * 2.5f);
		
		//reads the level clicked and loads the correct level, dependant on that levels script
		if (matchSettings.selectedLevel == "FieldZone")
			Application.LoadLevel("FieldZone");
		else if (matchSettings.selectedLevel == "IceZone")
			Application.LoadLevel("IceZone");
		else if (matchSettings.selectedLevel == "DesertZone")
			Application.LoadLevel("DesertZone");
		else if (matchSettings.selectedLevel == "RobotZone")
			Application.LoadLevel("RobotZone");
	}
	
	public virtual void SetBack()
	{
		StartCoroutine(Back());
	}
	
	public virtual IEnumerator Back()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);
		
		//sets the back functions for the state
		int i;
		switch (state)
		{
				//in play state
			case 0:  //special case if initiated from play button, goes back to the previous state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["PlayIcon"].time = 1;
				anim["PlayIcon"].speed = -2;
				anim.Play("PlayIcon");
				yield return new WaitForSeconds(anim.clip.length / 2);
				if (previousState == 4)
				{
					state0Button.gameObject.SetActive(false);
					for (i = 0; i < state4Buttons.Length; i++)
						state4Buttons[i].gameObject.SetActive(true);
					
					//plays the animation only
					anim["TimeIcons"].time = 0;
					anim["TimeIcons"].speed = 2;
					anim.Play("TimeIcons");
					
					//final set of the state code
					state = 4;
				}
				else if (previousState == 5)
				{
					state0Button.gameObject.SetActive(false);
					for (i = 0; i < state5Buttons.Length; i++)
						state5Buttons[i].gameObject.SetActive(true);
					
					//plays the animation only
					anim["DifficultyIcons"].time = 0;
					anim["DifficultyIcons"].speed = 2;
					anim.Play("DifficultyIcons");
					
					//final set of the state code
					state = 5;
				}
				else if (previousState == 2)
				{
					//sets the button interactivity or not, chainlinked if a character has been unlocked/selected to be unable to be selected twice
					if (matchSettings.playerAmount == 1)
					{
						if (PlayerPrefs.GetInt("NinoLaVidaMilestone") == 1)
							froBallButton.interactable = true;
						else
							froBallButton.interactable = false;
						if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
							solarBallButton.interactable = true;
						else
							solarBallButton.interactable = false;
						if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
							roboBallButton.interactable = true;
						else
							roboBallButton.interactable = false;
					}
					else if (matchSettings.playerAmount == 2)
					{
						if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
							froBallButton.interactable = true;
						else
							froBallButton.interactable = false;
						if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
							solarBallButton.interactable = true;
						else
							solarBallButton.interactable = false;
						if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
							roboBallButton.interactable = true;
						else
							roboBallButton.interactable = false;
					}
					//deletes the character select 2 object and goes to character select state instead
					player2Empty.DeleteCharacter();

					state0Button.gameObject.SetActive(false);
					for (i = 0; i < state2Buttons.Length; i++)
						state2Buttons[i].gameObject.SetActive(true);
					
					//plays the animation only
					anim["CharacterIcons"].time = 0;
					anim["CharacterIcons"].speed = 2;
					anim.Play("CharacterIcons");
					
					//final set of the state code
					state = 2;
				}
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				break;
				
				//in character select state
			case 2:  //when back button clicked, goes back to player amount state
				
				//if the player amount is 1, enable player1 object and disable the player2empty, then go back to player amount
				if (playerSelect == 1)
				{
					player1.SetActive(true);
					
					//disables the back button and plays the animation, waits for it to expire
					backButton.interactable = false;
					anim["CharacterIcons"].time = 1;
					anim["CharacterIcons"].speed = -2;
					anim.Play("CharacterIcons");
					yield return new WaitForSeconds(anim.clip.length / 2);
					
					//plays the animation only
					anim["LogoMoveAnim"].time = 1;
					anim["LogoMoveAnim"].speed = -2;
					anim.Play("LogoMoveAnim");
					mainCamera.GetComponent<Animation>()["CameraTransition"].time = 1;
					mainCamera.GetComponent<Animation>()["CameraTransition"].speed = -2;
					mainCamera.GetComponent<Animation>().Play("CameraTransition");
					yield return new WaitForSeconds(anim.clip.length / 2);
					
					//changes all the objects in the button state to disabled
					for (i = 0; i < state1Buttons.Length; i++)
						state1Buttons[i].gameObject.SetActive(true);
					for (i = 0; i < state2Buttons.Length; i++)
						state2Buttons[i].gameObject.SetActive(false);
					
					//plays the animation only, waits for it to expire
					anim["MainMenuIcons"].time = 0;
					anim["MainMenuIcons"].speed = 2;
					anim.Play("MainMenuIcons");

					//final set of the state code
					state = 1;
				}
				else if (playerSelect == 2)
				{
                    // These are the two-player rules, applied whatever the player count. They
                    // differ from the single-player chain used in PlayerCharacter.
                    if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
                        froBallButton.interactable = true;
                    else
                        froBallButton.interactable = false;
                    if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
                        solarBallButton.interactable = true;
                    else
                        solarBallButton.interactable = false;
                    if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
                        roboBallButton.interactable = true;
                    else
                        roboBallButton.interactable = false;
                    
                    //deletes the character select 1 object and goes back to selecting player 1
					player1Empty.DeleteCharacter();
					playerSelect = 1;
				}
				break;
				
				//in level select state
			case 3:  //when back button clicked, goes back to character select state
				
				//sets the button interactivity or not, chainlinked if a character has been unlocked/selected to be unable to be selected twice
				if (matchSettings.playerAmount == 1)
				{
					if (PlayerPrefs.GetInt("NinoLaVidaMilestone") == 1)
						froBallButton.interactable = true;
					else
						froBallButton.interactable = false;
					if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
						solarBallButton.interactable = true;
					else
						solarBallButton.interactable = false;
					if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
						roboBallButton.interactable = true;
					else
						roboBallButton.interactable = false;
				}
				else if (matchSettings.playerAmount == 2)
				{
					if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
						froBallButton.interactable = true;
					else
						froBallButton.interactable = false;
					if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
						solarBallButton.interactable = true;
					else
						solarBallButton.interactable = false;
					if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
						roboBallButton.interactable = true;
					else
						roboBallButton.interactable = false;
				}
				//deletes the character select 2 object and goes to character select state instead
				player2Empty.DeleteCharacter();
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["LevelIcons"].time = 1;
				anim["LevelIcons"].speed = -2;
				anim.Play("LevelIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				for (i = 0; i < state2Buttons.Length; i++)
					state2Buttons[i].gameObject.SetActive(true);
				for (i = 0; i < state3Buttons.Length; i++)
					state3Buttons[i].gameObject.SetActive(false);
				
				//plays the animation only
				anim["CharacterIcons"].time = 0;
				anim["CharacterIcons"].speed = 2;
				anim.Play("CharacterIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 2;
				break;
				
				//in time limit state
			case 4:  //when back button clicked, goes back to level select state
				//sets the button interactivity or not, chainlinked if a level has been unlocked/selected to be unable to be selected twice
				if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
					iceZoneButton.interactable = true;
				else
					iceZoneButton.interactable = false;
				if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
					desertZoneButton.interactable = true;
				else
					desertZoneButton.interactable = false;
				if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
					robotZoneButton.interactable = true;
				else
					robotZoneButton.interactable = false;
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["TimeIcons"].time = 1;
				anim["TimeIcons"].speed = -2;
				anim.Play("TimeIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				for (i = 0; i < state3Buttons.Length; i++)
					state3Buttons[i].gameObject.SetActive(true);
				for (i = 0; i < state4Buttons.Length; i++)
					state4Buttons[i].gameObject.SetActive(false);
				
				//plays the animation only
				anim["LevelIcons"].time = 0;
				anim["LevelIcons"].speed = 2;
				anim.Play("LevelIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 3;
				break;
				
				//in difficulty state
			case 5:  //when back button clicked (single player), goes back to time limit state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["DifficultyIcons"].time = 1;
				anim["DifficultyIcons"].speed = -2;
				anim.Play("DifficultyIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				for (i = 0; i < state4Buttons.Length; i++)
					state4Buttons[i].gameObject.SetActive(true);
				for (i = 0; i < state5Buttons.Length; i++)
					state5Buttons[i].gameObject.SetActive(false);
				
				//plays the animation only
				anim["TimeIcons"].time = 0;
				anim["TimeIcons"].speed = 2;
				anim.Play("TimeIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 4;
				break;
				
				//in milestone state
			case 6:  //when back button clicked, goes back to main menu state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["MilestoneIcons"].time = 1;
				anim["MilestoneIcons"].speed = -2;
				anim.Play("MilestoneIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				for (i = 0; i < state1Buttons.Length; i++)
					state1Buttons[i].gameObject.SetActive(true);
				state1Logo.enabled = true;
				state6Panel.SetActive(false);
				
				//plays the animation only, waits for it to expire
				anim["MainMenuIcons"].time = 0;
				anim["MainMenuIcons"].speed = 2;
				anim.Play("MainMenuIcons");
				
				//final set of the state code
				state = 1;
				break;
				
				//in keeper ball milestone state
			case 6.1f:  //when back button clicked, goes back to milestone state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["KeeperBallMilestoneIcons"].time = 1;
				anim["KeeperBallMilestoneIcons"].speed = -2;
				anim.Play("KeeperBallMilestoneIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				state6Panel.SetActive(true);
				milestone1Panel.SetActive(false);
				
				//plays the animation only, waits for it to expire
				anim["MilestoneIcons"].time = 0;
				anim["MilestoneIcons"].speed = 2;
				anim.Play("MilestoneIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 6;
				break;
				
				//in fro ball milestone state
			case 6.2f:  //when back button clicked, goes back to milestone state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["FroBallMilestoneIcons"].time = 1;
				anim["FroBallMilestoneIcons"].speed = -2;
				anim.Play("FroBallMilestoneIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				state6Panel.SetActive(true);
				milestone2Panel.SetActive(false);
				
				//plays the animation only, waits for it to expire
				anim["MilestoneIcons"].time = 0;
				anim["MilestoneIcons"].speed = 2;
				anim.Play("MilestoneIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 6;
				break;
				
				//in solar ball milestone state
			case 6.3f:  //when back button clicked, goes back to milestone state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["SolarBallMilestoneIcons"].time = 1;
				anim["SolarBallMilestoneIcons"].speed = -2;
				anim.Play("SolarBallMilestoneIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				state6Panel.SetActive(true);
				milestone3Panel.SetActive(false);
				
				//plays the animation only, waits for it to expire
				anim["MilestoneIcons"].time = 0;
				anim["MilestoneIcons"].speed = 2;
				anim.Play("MilestoneIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 6;
				break;
				
				//in roboball milestone state
			case 6.4f:  //when back button clicked, goes back to milestone state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["RoboBallMilestoneIcons"].time = 1;
				anim["RoboBallMilestoneIcons"].speed = -2;
				anim.Play("RoboBallMilestoneIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				state6Panel.SetActive(true);
				milestone4Panel.SetActive(false);
				
				//plays the animation only, waits for it to expire
				anim["MilestoneIcons"].time = 0;
				anim["MilestoneIcons"].speed = 2;
				anim.Play("MilestoneIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 6;
				break;
				
				//in 2x count milestone state
			case 6.5f:  //when back button clicked, goes back to milestone state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["TwiceAsManyMilestoneIcons"].time = 1;
				anim["TwiceAsManyMilestoneIcons"].speed = -2;
				anim.Play("TwiceAsManyMilestoneIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				state6Panel.SetActive(true);
				milestone5Panel.SetActive(false);
				
				//plays the animation only, waits for it to expire
				anim["MilestoneIcons"].time = 0;
				anim["MilestoneIcons"].speed = 2;
				anim.Play("MilestoneIcons");
				
				//enables the back button and resets the code for other states to access
				backButton.interactable = true;
				state = 6;
				break;
				
				//in options state
			case 7:  //when back button clicked, goes back to main menu state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				anim["OptionsIcons"].time = 1;
				anim["OptionsIcons"].speed = -2;
				anim.Play("OptionsIcons");
				yield return new WaitForSeconds(anim.clip.length / 2);

				//changes all the objects in the button state to false
				for (i = 0; i < state1Buttons.Length; i++)
					state1Buttons[i].gameObject.SetActive(true);
				// Hidden as well as disabled, so the option toggles cannot be clicked from the
				// main menu.
				for (i = 0; i < state7Toggles.Length; i++)
				{
					//disables all the toggles in this state so the user cant click them
					state7Toggles[i].gameObject.SetActive(false);
					state7Images[i].enabled = false;
				}

				//plays the animation only, waits for it to expire
				anim["MainMenuIcons"].time = 0;
				anim["MainMenuIcons"].speed = 2;
				anim.Play("MainMenuIcons");

				//final set of the state code
				state = 1;
				break;
				
				
				//in credits state
			case 8:  //when back button clicked, goes back to main menu state
				
				//disables the back button and plays the animation, waits for it to expire
				backButton.interactable = false;
				newCredits.GetComponent<Animation>()["CreditsPanel"].time = 1;
				// Plays at speed -1, one full clip length backwards, but the wait is twice the
				// credits clip length. For example, a 1 s clip waits 2 s before the canvas is
				// destroyed.
				newCredits.GetComponent<Animation>()["CreditsPanel"].speed = -1;
				newCredits.GetComponent<Animation>().Play("CreditsPanel");
				yield return new WaitForSeconds(newCredits.GetComponent<Animation>().clip.length * 2);
				Destroy(GameObject.Find("CreditsCanvas(Clone)"));
				
				//waits, then plays the logo animation and waits for it to expire
				yield return new WaitForSeconds(anim.clip.length / 2);
				anim["LogoMoveAnim"].time = 1;
				anim["LogoMoveAnim"].speed = -2;
				anim.Play("LogoMoveAnim");
				yield return new WaitForSeconds(anim.clip.length / 2);
				
				//changes all the objects in the button state to false
				for (i = 0; i < state1Buttons.Length; i++)
					state1Buttons[i].gameObject.SetActive(true);
				
				//plays the animation only, waits for it to expire
				anim["MainMenuIcons"].time = 0;
				anim["MainMenuIcons"].speed = 2;
				anim.Play("MainMenuIcons");

				//final set of the state code
				state = 1;
				break;
		}
	}
	
	//buttons sounds/music setting
	public virtual void PlayMinutesAnimation()
	{
		anim.Play("TestOptionsMinutesAnim");
	}
	
	public virtual void PlayDifficultyAnimation()
	{
		anim.Play("TestOptionsDifficultyAnim");
	}
	
	public virtual void PlayMinutes2Animation()
	{
		anim.Play("TestOptionsMinutes2Anim");
	}
	
	public virtual void PlayLevelAnimation()
	{
		anim.Play("TestOptionsLevelAnim");
	}
	
	public virtual void LoadLevel()
	{
		// Handed straight to matchSettings. This menu does no loading of its own here.
		matchSettings.LoadLevel();
	}
	
	public virtual void ToggleTiltControls()
	{
		//sets the playerprefs varible on off at a time
		if (PlayerPrefs.GetInt("TiltControls") == 1)
			PlayerPrefs.SetInt("TiltControls", 0);
		else if (PlayerPrefs.GetInt("TiltControls") == 0)
			PlayerPrefs.SetInt("TiltControls", 1);
		
		//saves playerprefs
		PlayerPrefs.Save();
	}
	
	public virtual void ToggleMusic()
	{
		//sets the playerprefs varible on off at a time, commands the gamemusic object to mute if the setting is off
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			musicSource1.Mute(true);
			musicSource2.Mute(true);
			PlayerPrefs.SetInt("Sound", 0);
		}
		else if (PlayerPrefs.GetInt("Sound") == 0)
		{
			musicSource1.Mute(false);
			musicSource2.Mute(false);
			PlayerPrefs.SetInt("Sound", 1);
		}
		
		//saves playerprefs
		PlayerPrefs.Save();
	}
	
	public virtual void ToggleSound()
	{
		//sets the playerprefs varible on off at a time
		if (PlayerPrefs.GetInt("SoundEffects") == 1)
		{
			PlayerPrefs.SetInt("SoundEffects", 0);

			//manually clears all pending objects that are playing, to minimise spam
			sound.DeleteAudio();
		}
		else if (PlayerPrefs.GetInt("SoundEffects") == 0)
		{
			PlayerPrefs.SetInt("SoundEffects", 1);

			//enables script useability
			sound.AddAudio();
		}
		
		//saves playerprefs
		PlayerPrefs.Save();
	}
	
	//milestones
	public virtual void SetMilestone1()
	{
		StartCoroutine(Milestone1());
	}
	
	public virtual IEnumerator Milestone1()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MilestoneIcons"].time = 1;
		anim["MilestoneIcons"].speed = -2;
		anim.Play("MilestoneIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		state6Panel.SetActive(false);
		milestone1Panel.SetActive(true);

		//plays the animation for the state
		anim["KeeperBallMilestoneIcons"].time = 0;
		anim["KeeperBallMilestoneIcons"].speed = 2;
		anim.Play("KeeperBallMilestoneIcons");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 6.1f;
	}
	
	public virtual void SetMilestone2()
	{
		StartCoroutine(Milestone2());
	}
	
	public virtual IEnumerator Milestone2()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MilestoneIcons"].time = 1;
		anim["MilestoneIcons"].speed = -2;
		anim.Play("MilestoneIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		state6Panel.SetActive(false);
		milestone2Panel.SetActive(true);
		
		//plays the animation for the state
		anim["FroBallMilestoneIcons"].time = 0;
		anim["FroBallMilestoneIcons"].speed = 2;
		anim.Play("FroBallMilestoneIcons");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 6.2f;
	}
	
	public virtual void SetMilestone3()
	{
		StartCoroutine(Milestone3());
	}
	
	public virtual IEnumerator Milestone3()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MilestoneIcons"].time = 1;
		anim["MilestoneIcons"].speed = -2;
		anim.Play("MilestoneIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		state6Panel.SetActive(false);
		milestone3Panel.SetActive(true);
		
		//plays the animation for the state
		anim["SolarBallMilestoneIcons"].time = 0;
		anim["SolarBallMilestoneIcons"].speed = 2;
		anim.Play("SolarBallMilestoneIcons");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 6.3f;
	}
	
	public virtual void SetMilestone4()
	{
		StartCoroutine(Milestone4());
	}
	
	public virtual IEnumerator Milestone4()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MilestoneIcons"].time = 1;
		anim["MilestoneIcons"].speed = -2;
		anim.Play("MilestoneIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		state6Panel.SetActive(false);
		milestone4Panel.SetActive(true);

		//plays the animation for the state
		anim["RoboBallMilestoneIcons"].time = 0;
		anim["RoboBallMilestoneIcons"].speed = 2;
		anim.Play("RoboBallMilestoneIcons");

		//re-enables the back button once the animation has played
		backButton.interactable = true;

		//final set of the state code
		state = 6.4f;
	}
	
	public virtual void SetMilestone5()
	{
		StartCoroutine(Milestone5());
	}
	
	public virtual IEnumerator Milestone5()
	{
		//plays the feedback sound
		sound.PlayInstantly(buttonSelect, 0.75f);

		//prepares the back button
		backButton.interactable = false;

		//plays the animation only and waits for it to expire
		anim["MilestoneIcons"].time = 1;
		anim["MilestoneIcons"].speed = -2;
		anim.Play("MilestoneIcons");
		yield return new WaitForSeconds(anim.clip.length / 2);

		//changes all the objects in the button state to false
		state6Panel.SetActive(false);
		milestone5Panel.SetActive(true);
		
		//plays the animation for the state
		anim["TwiceAsManyMilestoneIcons"].time = 0;
		anim["TwiceAsManyMilestoneIcons"].speed = 2;
		anim.Play("TwiceAsManyMilestoneIcons");
		
		//re-enables the back button once the animation has played
		backButton.interactable = true;
		
		//final set of the state code
		state = 6.5f;
	}
}
