using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelManager : MonoBehaviour
{

	//Game System
	internal GameObject gameSystem;
	internal MatchSettings matchSettings;
	
	//Game Info
	internal GameObject mainCamera;
	internal Camera mainCameraComponent;
	internal GameObject player1;
	internal PlayerControl player1Control;
	internal GameObject player2;
	internal PlayerControl player2Control;
	internal AIControl aiControl;
	
	//Crowds
	internal CrowdManager player1Crowd;
	internal CrowdManager player2Crowd;
	
	internal GameObject player1Stumps;
	internal GameObject player2Stumps;
	
	//Launchers & Launch Points	
	public GameObject[] launchers;
	public GameObject[] launchPoints;
	internal float launcher0Min;
	internal float launcher0Max;
	internal float launcher1Min;
	internal float launcher1Max;
	
	//Balls
	public GameObject ball;
	public GameObject doublePointsBall;
	public GameObject energySurgeBall;
	public GameObject zapperBall;
	public GameObject surgePylonsBall;
	public GameObject neutraliserBall;
	
	//Special Moves
	internal int randomLauncher;
	
	internal bool specialMoveInPlay;
	
	internal bool player1NeutraliserInPlay;
	internal bool player2NeutraliserInPlay;
	
	public GameObject zapperSpecialMove;
	public GameObject surgePylonsSpecialMove;
	public GameObject neutraliserSpecialMove;
	        
	//Arena Environment Move
	public string arena;
	
	internal float environmentMoveTimer;
	internal float environmentMoveTimerIncrement;
	
	public GameObject fieldZoneEnvironmentMove;
	public GameObject desertZoneEnvironmentMove;
	public GameObject iceZoneEnvironmentMove;
	
	//Ball Interval & Limit
	public int ballLimit;
	internal int ballCount;
	
	public float ballInterval;
	internal float ballIntervalTimer;
	internal float ballIntervalIncrement	;
	internal float ballIntervalIncrementAmount;
	
	//Score & Timer
	internal int player1Score;
	internal int player2Score;

	internal float timer;
	public float timeLimit;
	
	//States
	internal int state;
		
	internal bool multiBallDeploy;
	internal bool multiBallDeployFinished;
	
	//UI
	internal GameObject newUI;
	public GameObject multiplayerUI;
	public GameObject singlePlayerUI;
	
	internal UIManager uiManager;
	
	//How many Players will be in the Game?
	public int amountOfPlayers = 0;
	internal int finalAmountOfPlayers;
	
	internal int multiBallAmount = 0;
	
	//Game-Over Sequence
	internal bool gameOverSequence;
	
	//Music Sources
	internal MusicScript musicSource1;
	internal MusicScript musicSource2;
	
	//Music Clips
	public AudioClip levelMusic;
	public AudioClip playerWinsMusic;
	public AudioClip compWinsMusic;
	public AudioClip gameOverMusic;
	
	internal float pitchIncrement;
	
	//Environment Move-Controlled Variables
	internal float minBallSpeedIncrement;
	internal float currentMinBallSpeed;
	internal float launcherForceIncrement;
	internal float launcherForce = 250;
	
	//Milestone Unlock Messages
	public Canvas milestoneCanvas;
	
	//Launcher & Stumps Animations
	internal Animation launcher0Anim;
	internal Animation launcher1Anim;
	internal Animation player1StumpAnim;
	internal Animation player2StumpAnim;

    // Use this for initialization
    public void  Awake()
    {
	    multiBallDeploy = false;
	    multiBallDeployFinished = false;
	    
	    specialMoveInPlay = false;
	    player1NeutraliserInPlay = false;
	    player2NeutraliserInPlay = false;
	    
	    gameOverSequence = false;
	    
	    state = 0;
	    
	    
    }

    public IEnumerator Start()
    {
    	//Find Game System
	    if(GameObject.Find("GameSystem"))
		{
			gameSystem = GameObject.Find("GameSystem");
			matchSettings = (MatchSettings) gameSystem.GetComponent(typeof(MatchSettings));
		}
		
		musicSource1 = (MusicScript) GameObject.Find("Music/MusicSource1").GetComponent (typeof(MusicScript));
	    musicSource2 = (MusicScript) GameObject.Find("Music/MusicSource2").GetComponent (typeof(MusicScript));
	    
	    if(PlayerPrefs.GetInt("Sound") == 0)
	    {
	    	musicSource1.Mute(true);
	    	musicSource2.Mute(true);
	    }
    
	    //Setup UI
		if(GameObject.Find("GameSystem"))
		{
			if(matchSettings.playerAmount == 1)
			{
				newUI = Instantiate(singlePlayerUI, transform.position, transform.rotation);
				finalAmountOfPlayers = 1;
			}
			else if(matchSettings.playerAmount == 2)
			{
				newUI = Instantiate(multiplayerUI, transform.position, transform.rotation);
				finalAmountOfPlayers = 2;
			}
		}
		else
		{
			if(amountOfPlayers == 1)
			{
				newUI = Instantiate(singlePlayerUI, transform.position, transform.rotation);
				finalAmountOfPlayers = 1;
			}
			else if(amountOfPlayers == 2)
			{
				newUI = Instantiate(multiplayerUI, transform.position, transform.rotation);
				finalAmountOfPlayers = 2;
			}
			
		}
		
		uiManager = (UIManager) newUI.GetComponent(typeof(UIManager));

		//Setup Camera Position, Rotation & Orthographic Values based on Game Mode
		mainCamera = GameObject.Find("Main Camera");
		mainCameraComponent = (Camera) mainCamera.GetComponent(typeof(Camera));
		
		if(finalAmountOfPlayers == 1)
		{
			mainCamera.transform.position = new Vector3(0, 3.7f, 13.75f);
			mainCamera.transform.rotation = Quaternion.Euler(12.5f, 180f, 0);
			mainCameraComponent.orthographic = false;
			mainCameraComponent.fieldOfView = 65;
		}
		else if(finalAmountOfPlayers == 2)
		{
		
			if(arena == "DesertZone")
			{
				mainCamera.transform.position = new Vector3(0, 14.6f, 0);
				mainCamera.transform.rotation = Quaternion.Euler(90, 90, 0);
				mainCameraComponent.orthographic = true;
				mainCameraComponent.orthographicSize = 7.5f;	
			}
			else if(arena == "FieldZone")
			{
				mainCamera.transform.position = new Vector3(0, 14.6f, 0);
				mainCamera.transform.rotation = Quaternion.Euler(90, 90, 0);
				mainCameraComponent.orthographic = true;
				mainCameraComponent.orthographicSize = 7.5f;	
			}
			else if(arena == "IceZone" || arena == "RobotZone")
			{
				mainCamera.transform.position = new Vector3(0, 14.6f, 0);
				mainCamera.transform.rotation = Quaternion.Euler(90, 90, 0);
				mainCameraComponent.orthographic = true;
				mainCameraComponent.orthographicSize = 10;	
			}
		
		}
		
		//Setup Player 1 Control
		player1 = GameObject.Find("Player 1");
		player1Control = (PlayerControl) player1.GetComponent(typeof(PlayerControl));
		
		//Setup Player 2 Control
		player2 = GameObject.Find("Player 2");
		if(finalAmountOfPlayers == 2)
			player2Control = (PlayerControl) player2.GetComponent(typeof(PlayerControl));
		else if(finalAmountOfPlayers == 1)
			aiControl = (AIControl) player2.GetComponent(typeof(AIControl));

		//Setup Player 1 & 2 Crowds
		player1Crowd = (CrowdManager) GameObject.Find("Player1Crowd").GetComponent(typeof(CrowdManager));
		player2Crowd = (CrowdManager) GameObject.Find("Player2Crowd").GetComponent(typeof(CrowdManager));
		
		//Setup Player 1 & 2 Stumps
		player1Stumps = GameObject.Find("Player1Stumps");
		player2Stumps = GameObject.Find("Player2Stumps");
		
		
		//Setup Launcher Min/Max Values & Ball Limit (field zone, icezone & desert zone all have the same settings)
		if(arena == "FieldZone" || arena == "IceZone" || arena == "DesertZone" || arena == "RobotZone")
		{
			launcher0Min = -15;
			launcher0Max = -45;
			
			launcher1Min = 15;
			launcher1Max = 45;
		}
		else
		{
			launcher0Min = -15;
			launcher0Max = -45;
			
			launcher1Min = 15;
			launcher1Max = 45;
		}
		
		if(arena == "DesertZone")
		    ballLimit = 15;
		
		//Set Time Limit
		if(GameObject.Find("GameSystem"))
		{
			timer = matchSettings.selectedTimeLimit;
		}
		else
		{
			timer = timeLimit;
		}
		
		
		//Setup Time Limit Text
		uiManager.SetTimeLimitTexts(timer);
		
		//Set Ball Interval & Environment Move Timer & Ball Interval based on Time Limit
		if(timer == 60)
		{
			environmentMoveTimerIncrement = 30;
			ballIntervalIncrementAmount = 20;
			pitchIncrement = 0.2f;
			minBallSpeedIncrement = 5;
			launcherForceIncrement = 187.5f;
		}
		else if(timer == 120)
		{
			environmentMoveTimerIncrement = 60;
			ballIntervalIncrementAmount = 40;
			pitchIncrement = 0.2f;
			minBallSpeedIncrement = 5;
			launcherForceIncrement = 187.5f;
		}
		else if(timer == 180)
		{
			environmentMoveTimerIncrement = 60;
			ballIntervalIncrementAmount = 60;
			pitchIncrement = 0.15f;
			minBallSpeedIncrement = 2.5f;
			launcherForceIncrement = 93.25f;
		}
		else if(timer == 240)
		{
			environmentMoveTimerIncrement = 80;
			ballIntervalIncrementAmount = 80;
			pitchIncrement = 0.15f;
			minBallSpeedIncrement = 2.5f;
			launcherForceIncrement = 93.25f;
		}
		else if(timer == 300)
		{
			environmentMoveTimerIncrement = 75;
			ballIntervalIncrementAmount = 100;
			pitchIncrement = 0.1f;
			minBallSpeedIncrement = 1.5f;
			launcherForceIncrement = 63f;
		}
		else
		{
			environmentMoveTimerIncrement = 10;
			ballIntervalIncrementAmount = 7;
			pitchIncrement = 0.2f;
			minBallSpeedIncrement = 5;
			launcherForceIncrement = 187.5f;
		}
		
		//Setup Launcher & Stumps Animations
		launcher0Anim = launchers[0].GetComponent<Animation>();
		launcher1Anim = launchers[1].GetComponent<Animation>();
		
		player1StumpAnim = player1Stumps.GetComponent<Animation>();
		player2StumpAnim = player2Stumps.GetComponent<Animation>();
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(musicSource1.ChangePitch(1, "Instant"));
	    StartCoroutine(musicSource1.MusicFadeIn(levelMusic, 1));
	    
    }

    // Update is called once per frame
    public void  Update()
    {
	    switch(state)
	    {
		    case 0:
				// State 0 only re-arms the three timers from Time.time every frame; nothing here
				// leaves state 0, so another component must set state to 1 to start play, and the
				// timers then begin from that frame rather than from scene load.
				environmentMoveTimer = Time.time + environmentMoveTimerIncrement;
				ballIntervalTimer = ballInterval + Time.time;
				ballIntervalIncrement = Time.time + ballIntervalIncrementAmount;
				
				break;

		    case 1:
		    
			    if(Input.GetButtonDown("Pause/Back"))
			    {
				    uiManager.PauseGame();
			    }
			    //  Timer set to decrement only if greater than 0 seconds
			    if(timer > 0)
			    {
				    //  Decrement Timer and update text
				    timer -= Time.deltaTime;
				    uiManager.SetTimeLimitTexts(timer);
			    }
			    //If the ball interval has passed and Timer is greater than 0 create a new ball
			    if(ballIntervalTimer < Time.time && timer > 0)
			    {
				    //Ball type is randomly selected
				    StartCoroutine(NewBall(false));
			    }
			    
			    if(environmentMoveTimer < Time.time && timer > 0)
			    {
				    StartCoroutine(EnvironmentMove());
				    // Re-arming from Time.time rather than adding to the old deadline means a late
				    // frame pushes every later arena event back by the same delay.
				    environmentMoveTimer = Time.time + environmentMoveTimerIncrement; //reset timer
			    }
			    
			    //If the increment time has passed, decrease the ball interval time
			    if(ballIntervalIncrement < Time.time && timer > 0)
			    {
				    // Each step takes one second off the gap between balls, with no lower limit
				    // here; after enough steps ballInterval reaches zero or below and a ball is
				    // due every frame, held back only by the ball limit.
				    ballInterval -= 1;
				    ballIntervalIncrement = Time.time + ballIntervalIncrementAmount;
			    }
			    
			    //If time is up and there are no balls on screen, start the added-time multi-ball
			    if(timer <= 0 && ballCount == 0)
			    {
				    StartCoroutine(uiManager.AddedTimeMultiBall());
				    // State 4 has no case in Update, so this controller sits idle until the
				    // added-time sequence moves it on, presumably to state 2.
				    state = 4;
			    }
			    			    
			    break;
			    
			    
			case 2:
			
				// MultiBallDeploy sets multiBallDeploy on its first line, so this starts exactly
				// one deploy even though Update runs every frame.
				if(!multiBallDeploy)	
				{
					StartCoroutine(MultiBallDeploy());
				}
				
				// Waiting for multiBallDeployFinished stops the match ending in the gap between
				// half-second spawns, when ballCount can briefly fall to zero.
				if(ballCount == 0 && multiBallDeployFinished == true)
				{
					state = 3;
				}
				
			    break;
			
			
			case 3:
			
				// The coroutine raises gameOverSequence before its first yield, so the sequence
				// runs once even though state 3 stays set.
				if(!gameOverSequence)
				{
					StartCoroutine(GameOverInitialSequence());
				}
				
				break;
				
				
		}
    }


    public IEnumerator GameOverInitialSequence()
    {
	    // Must be set before the yield below, or Update would start a new copy of this sequence
	    // every frame for the next 1.5 seconds.
	    gameOverSequence = true;
	    
	    yield return new WaitForSeconds(1.5f);
	    
	    
	    if(player1Score > player2Score)
	    {
		    //Unlock New Milestones
		    if(finalAmountOfPlayers == 1)
		    {
			    Canvas newMilestone = null;
			    
			    // Opponent milestones read matchSettings, so without GameSystem only the
			    // twice-as-many milestone below can unlock.
			    if(arena == "IceZone" && matchSettings != null && matchSettings.player2SelectedCharacter == "FroBall" && PlayerPrefs.GetInt("FroBallMilestone") == 0)
			    {
				    newMilestone = Instantiate(milestoneCanvas);
				    ((Milestone)newMilestone.GetComponent(typeof(Milestone))).MilestoneUnlocked(1);
				    PlayerPrefs.SetInt("FroBallMilestone", 1);
				    PlayerPrefs.Save();
			    }
			    else if(arena == "DesertZone" && matchSettings != null && matchSettings.player2SelectedCharacter == "SolarBall" && PlayerPrefs.GetInt("SolarBallMilestone") == 0)
			    {
				    newMilestone = Instantiate(milestoneCanvas);
				    ((Milestone)newMilestone.GetComponent(typeof(Milestone))).MilestoneUnlocked(2);
				    PlayerPrefs.SetInt("SolarBallMilestone", 1);
				    PlayerPrefs.Save();
				    
			    }
			    else if(arena == "RobotZone" && matchSettings != null && matchSettings.player2SelectedCharacter == "RoboBall" && PlayerPrefs.GetInt("RoboBallMilestone") == 0)
			    {
				    newMilestone = Instantiate(milestoneCanvas);
				    ((Milestone)newMilestone.GetComponent(typeof(Milestone))).MilestoneUnlocked(3);
				    PlayerPrefs.SetInt("RoboBallMilestone", 1);
				    PlayerPrefs.Save();
				    
			    }
			    
			    
			    
			    
			    // Checked apart from the opponent milestones, so one win can unlock two. With
			    // player2Score at 0 any win passes, e.g. 3 against 0 meets 3 >= 0.
			    if(player1Score >= player2Score * 2 && PlayerPrefs.GetInt("TwiceAsManyMilestone") == 0)
			    {
				    newMilestone = Instantiate(milestoneCanvas);
				    ((Milestone)newMilestone.GetComponent(typeof(Milestone))).MilestoneUnlocked(4);
				    PlayerPrefs.SetInt("TwiceAsManyMilestone", 1);
				    PlayerPrefs.Save();
			    }
		    }
		    
		    PlayerPrefs.SetInt("Wins", PlayerPrefs.GetInt("Wins") + 1);
		    PlayerPrefs.Save();


		    player1Crowd.Win();
		    player1Control.WonGame();
		    
		    player2Crowd.Lose();
		    
		    if(finalAmountOfPlayers == 2)
		    	player2Control.LostGame();
		    else if(finalAmountOfPlayers == 1)
		    	aiControl.LostGame();
		    
		   	uiManager.GameOver(1, finalAmountOfPlayers);
		   	
		   	StartCoroutine(musicSource1.MusicFadeOut());
		    StartCoroutine(musicSource2.MusicFadeIn(playerWinsMusic, 1));
		    StartCoroutine(player1Crowd.WinCheer());
		    
		    // Holding the whole length of the win clip makes the game-over loop start just as the
		    // fanfare ends.
		    yield return new WaitForSeconds(playerWinsMusic.length);
		    
		    StartCoroutine(musicSource1.ChangePitch(1, "Instant"));
		    musicSource1.PlayInstantly(gameOverMusic, 1);
		   	 
	    }
	    else if(player2Score > player1Score)
	    {
		    PlayerPrefs.SetInt("Loses", PlayerPrefs.GetInt("Loses") + 1);
		    PlayerPrefs.Save();
	    
		    player1Crowd.Lose();
		    player1Control.LostGame();
		    
		    player2Crowd.Win();
		    
		    uiManager.GameOver(2, finalAmountOfPlayers);
		    
		    if(finalAmountOfPlayers == 2)
		    {
			    player2Control.WonGame();
			    
			    StartCoroutine(musicSource1.MusicFadeOut());
			    StartCoroutine(musicSource2.MusicFadeIn(playerWinsMusic, 1));
			    StartCoroutine(player2Crowd.WinCheer());
			    
			    yield return new WaitForSeconds(playerWinsMusic.length);
			    
			    StartCoroutine(musicSource1.ChangePitch(1, "Instant"));
			    musicSource1.PlayInstantly(gameOverMusic, 1);
		   	    
		   	}
		   	else if(finalAmountOfPlayers == 1)
		   	{
			   	aiControl.WonGame();
			   	
			   	StartCoroutine(musicSource1.MusicFadeOut());
			    StartCoroutine(musicSource2.MusicFadeIn(compWinsMusic, 1));
			    StartCoroutine(player1Crowd.LoseBoo());
			    
			    yield return new WaitForSeconds(compWinsMusic.length);
			    
			    StartCoroutine(musicSource1.ChangePitch(1, "Instant"));
			    musicSource1.PlayInstantly(gameOverMusic, 1);
		   	}
		    
	    }
	    else
	    {
		    uiManager.GameOver(0, finalAmountOfPlayers);
		    
		   	StartCoroutine(musicSource1.MusicFadeOut());
		    StartCoroutine(musicSource2.MusicFadeIn(compWinsMusic, 1));
		    StartCoroutine(player1Crowd.LoseBoo());
		    
		    yield return new WaitForSeconds(compWinsMusic.length);
		    
		    StartCoroutine(musicSource1.ChangePitch(1, "Instant"));
		    musicSource1.PlayInstantly(gameOverMusic, 1);
		    
		    //Increase Draw Number
		    PlayerPrefs.SetInt("Draws", PlayerPrefs.GetInt("Draws") + 1);
		    PlayerPrefs.Save();
	    }
    }
    
    /// <summary>
    /// Spawns one ball from a random launcher. ignoreBallLimit lets callers skip the cap; outside
    /// state 1 the cap is never checked.
    /// </summary>
    public IEnumerator NewBall(bool ignoreBallLimit)
    {
    
	    if(ballCount >= ballLimit && state == 1 && !ignoreBallLimit)
		    yield break;
		    
	    // The next spawn deadline is pushed back before any yield. Otherwise Update, which checks
	    // the deadline every frame, would start another NewBall during the 1.5 second wind-up.
	    ballIntervalTimer = ballInterval + Time.time;//set ball interval timer
	        			    
	    // The ball is counted before it exists, so the cap above and the ballCount == 0 checks in
	    // Update already treat it as in play during the wind-up.
	    ballCount++; //increase current ball total
	    
	    //randomly select a launcher
	    int randomLauncher = Random.Range(0, 2);
	    
	    //if launcher chosen is launcher0, pick a random direction for that launcher and assign it to selected launcher
	    float randomLauncherDirection = 0;
	    if (randomLauncher == 0)
	    {
		    // Min and max may be passed high-before-low (-15 and -45); Random.Range still returns
		    // a value between them, here an angle from -45 to -15 degrees.
		    randomLauncherDirection = Random.Range(launcher0Min, launcher0Max);
		    Vector3 launcherAngles = launchers[randomLauncher].transform.localEulerAngles;
		    launcherAngles.y = randomLauncherDirection;
		    launchers[randomLauncher].transform.localEulerAngles = launcherAngles;
	    }
	    //else if launcher chosen is launcher1, pick a random direction for launcher1 and assingn it to that launcher
	    else if(randomLauncher == 1)
	    {
		    randomLauncherDirection = Random.Range(launcher1Min, launcher1Max);
		    Vector3 launcherAngles = launchers[randomLauncher].transform.localEulerAngles;
		    launcherAngles.y = randomLauncherDirection;
		    launchers[randomLauncher].transform.localEulerAngles = launcherAngles;
	    }
	    
	    
	    FanScript fanPoint0 = null;
	    FanScript fanPoint1 = null;
	    
	    if (arena == "DesertZone")
	    {
		    //Desert Zone Only - wind up the fan power
		    if(randomLauncher == 0)
		    {
			    Transform launcherFan0 = launchers[0].transform.Find("FanPoint");
			    fanPoint0 = (FanScript) launcherFan0.GetComponent(typeof(FanScript));
			    // The fan is spun up here and turned off after launch, but only while state is
			    // still 1. If the state changes during the wait, the fan is left running.
			    fanPoint0.state = 1;
						
			    yield return new WaitForSeconds(1.5f);
		    }
		    else if(randomLauncher == 1)
		    {
			    Transform launcherFan1 = launchers[1].transform.Find("FanPoint");
			    fanPoint1 = (FanScript) launcherFan1.GetComponent(typeof(FanScript));
			    fanPoint1.state = 1;
						
			    yield return new WaitForSeconds(1.5f);
		    }
	    }
	
		//Ice Zone, Field Zone & Robot Zone Only - play launcher opening animation
		if(arena == "FieldZone" || arena == "IceZone" || arena == "RobotZone")
		{
			string animationName = null; //temporary string to store the animation name
		    if(randomLauncher == 0)
		    {
			    animationName = launcher0Anim.clip.name;

				launcher0Anim[animationName].time = 0;
				launcher0Anim[animationName].speed = 1;
				launcher0Anim.Play();
				
				yield return new WaitForSeconds(1.5f);
		    }
		    else if(randomLauncher == 1)
		    {
			    animationName = launcher1Anim.clip.name;

				launcher1Anim[animationName].time = 0;
				launcher1Anim[animationName].speed = 1;
				launcher1Anim.Play();
				
				yield return new WaitForSeconds(1.5f);
		    }
		}
    	
        
        //Select a random ball type, randomly select a special move in that random ball type
        int randomBallType = Random.Range(1, 101);
	    GameObject newBall = null; //temporary game object to store new game object (before assigning to launch point)
	    
        // Drawn on every call but used only when the special-move band is hit; it gives 1, 2 or 3,
        // one per special ball.
        int randomSpecialMove = Random.Range(1, 4);
        
        if (arena == "RobotZone")
	    {

			//If BallType is between 0 and 35, spawn a "Double Points" ball (35%)
			if(randomBallType <= 35)
			{
				newBall = Instantiate(doublePointsBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
			}
			//If BallType is between 36 and 70, spawn a "Energy Surge" ball (35%)
			else if(randomBallType > 35 && randomBallType <= 70)
			{
				newBall = Instantiate(energySurgeBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
			}
			else if(randomBallType > 70 && randomBallType <= 85)
			{
				// Only one special ball at a time. This flag is never cleared in this class, so
				// some other component must reset it when the special move ends.
				if(!specialMoveInPlay)
				{
					specialMoveInPlay = true;
					
					if(randomSpecialMove == 1)
					{
						newBall = Instantiate(zapperBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
					}
					else if(randomSpecialMove == 2)
					{
						newBall = Instantiate(surgePylonsBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
					}
					else if(randomSpecialMove == 3)
					{
						newBall = Instantiate(neutraliserBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
					}
				}
				else
				{
					//If Special Move was chosen, but special move ball is already in play, spawn a "Regular Ball"
					newBall = Instantiate(ball, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
				}
			}
			else
			{
				//If BallType is between 86 and 100, spawn a "Regular Ball" (15%)
				newBall = Instantiate(ball, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
			}
			
	    }
	    else
	    {
		    //Regular Mode
		    
		    //If BallType is between 0 and 25, spawn a "Double Points" ball (25%)
			if(randomBallType <= 25)
			{
				newBall = Instantiate(doublePointsBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
			}
			//If BallType is between 26 and 50, spawn a "Energy Surge" ball (25%)
			else if(randomBallType > 25 && randomBallType <= 50)
			{
				newBall = Instantiate(energySurgeBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
			}
			else if(randomBallType > 50 && randomBallType <= 75)
			{
				if(!specialMoveInPlay)
				{
					specialMoveInPlay = true;
					
					if(randomSpecialMove == 1)
					{
						newBall = Instantiate(zapperBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
					}
					else if(randomSpecialMove == 2)
					{
						newBall = Instantiate(surgePylonsBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
					}
					else if(randomSpecialMove == 3)
					{
						newBall = Instantiate(neutraliserBall, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
					}
				}
				else
				{
					//If Special Move was chosen, but special move ball is already in play, spawn a "Regular Ball"
					newBall = Instantiate(ball, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
				}
			}
			else
			{
				//If BallType is between 76 and 100, spawn a "Regular Ball" (25%)
				newBall = Instantiate(ball, launchPoints[randomLauncher].transform.position,
													launchPoints[randomLauncher].transform.rotation);
			}
	    }		    
		    
	    //Launch Ball Forward
	    
	    //this code launches the ball in the direction of the launcher without using force, launch.transform.forward
	    newBall.GetComponent<Rigidbody>().velocity = (newBall.transform.forward * 10);
	    
	    
	    //Make sure the fan is off
		if(arena == "DesertZone")
	    {
	    	//Desert Zone Only - make sure the fan is off
		    if(randomLauncher == 0 && state == 1)
		    	fanPoint0.state = 0;
		    else if(randomLauncher == 1 && state == 1)
		    	fanPoint1.state = 0;
	    }
	        

		//Close launch points (Field & Icezone only)
		if(arena == "FieldZone" || arena == "IceZone")
		{
			string animationName = null; //temporary string to store the animation name
		    if(randomLauncher == 0)
		    {
			    animationName = launcher0Anim.clip.name;

				// Starting at time 1 with speed -1 plays the opening clip backwards to close the
				// launcher. This assumes the clip is about one second long.
				launcher0Anim[animationName].time = 1;
				launcher0Anim[animationName].speed = -1;
				launcher0Anim.Play();
		    }
		    else if(randomLauncher == 1)
		    {
			    animationName = launcher1Anim.clip.name;

				launcher1Anim[animationName].time = 1;
				launcher1Anim[animationName].speed = -1;
				launcher1Anim.Play();
		    }
			
			yield return new WaitForSeconds(1.5f);
		}
	    
    }
    
    /// <summary>
    /// Spawns one ball at once with no wind-up, cap or special balls, for the multi-ball deploy;
    /// ballCount still goes up so the end-of-match check waits for these balls.
    /// </summary>
    public void MultiBallNewBall(int launcherNumber)
    {
	    ballCount++; //increase current ball total
	    
	    //if launcher chosen is launcher0, pick a random direction for that launcher and assign it to selected launcher
	    float randomLauncherDirection = 0;
	    if (launcherNumber == 0)
	    {
		    randomLauncherDirection = Random.Range(launcher0Min, launcher0Max);
		    launchers[launcherNumber].transform.localEulerAngles = new Vector3 (0, randomLauncherDirection, 0);
	    }
	    //else if launcher chosen is launcher1, pick a random direction for launcher1 and assingn it to that launcher
	    else if(launcherNumber == 1)
	    {
		    randomLauncherDirection = Random.Range(launcher1Min, launcher1Max);
		    launchers[launcherNumber].transform.localEulerAngles = new Vector3 (0, randomLauncherDirection, 0);
	    }
	    
	       
        int randomBallType = Random.Range(1, 101);
	    GameObject newBall = null; //temporary game object to store new game object (before assigning to launch point)
	    
	    

			//If BallType is between 0 and 25, spawn a "Double Points" ball (25%)
			if(randomBallType <= 25)
			{
				newBall = Instantiate(doublePointsBall, launchPoints[launcherNumber].transform.position,
													launchPoints[launcherNumber].transform.rotation);
			}
			//If BallType is between 26 and 50, spawn a "Energy Surge" ball (25%)
			else if(randomBallType > 25 && randomBallType <= 50)
			{
				newBall = Instantiate(energySurgeBall, launchPoints[launcherNumber].transform.position,
													launchPoints[launcherNumber].transform.rotation);
			}
			else
			{
				//If BallType is between 51 and 100, spawn a "Regular Ball" (50%)
				newBall = Instantiate(ball, launchPoints[launcherNumber].transform.position,
													launchPoints[launcherNumber].transform.rotation);
			}
	    
		    
	    //Launch Ball Forward
	    
	    //this code launches the ball with force in the direction of the launch point
	    newBall.GetComponent<Rigidbody>().AddForce(launchPoints[launcherNumber].transform.forward * launcherForce);
	    
  
    }

    /// <summary>
    /// Called when a ball goes in. player is the scorer (1 or 2) and ballType is the GameObject
    /// name, which includes Unity's "(Clone)" suffix, so renaming a prefab stops it matching here.
    /// </summary>
    public void  BallScored(int player, string ballType)
    {
	    // Decreased for every call, even when the name matches no branch; each ball must report
	    // only once or ballCount goes negative and the zero checks in Update never match.
	    ballCount--; //decrease current ball total

		// While the opponent's neutraliser is active, a scorer gets a flat 1 point and none of the
		// ball's effects. The flags are never cleared in this class.
		if(player == 1 && player2NeutraliserInPlay == true)
		{
			player1Score = player1Score + 1;
			PlayerPrefs.SetInt("GoalsScored", PlayerPrefs.GetInt("GoalsScored") + 1);
			PlayerPrefs.Save();
		}
		else if(player == 2 && player1NeutraliserInPlay == true)
		{
			player2Score = player2Score + 1;
			PlayerPrefs.SetInt("GoalsConceded", PlayerPrefs.GetInt("GoalsConceded") + 1);
		    PlayerPrefs.Save();
		}
		//Normal Ball, Add 1 Point to the Player's score
		else if(ballType == "Sphere(Clone)")
		{
			if(player == 1)
			{
				player1Score = player1Score + 1;
				PlayerPrefs.SetInt("GoalsScored", PlayerPrefs.GetInt("GoalsScored") + 1);
				PlayerPrefs.Save();
			}
			else if(player == 2)
			{
				player2Score = player2Score + 1;
				PlayerPrefs.SetInt("GoalsConceded", PlayerPrefs.GetInt("GoalsConceded") + 1);
		    	PlayerPrefs.Save();
			}
		}
		//Double Points Ball, Add 2 Points to the Player's score
		else if(ballType == "DoublePointsSphere(Clone)")
		{
			if(player == 1)
			{
				player1Score = player1Score + 2;
				PlayerPrefs.SetInt("GoalsScored", PlayerPrefs.GetInt("GoalsScored") + 1);
				// A double-points ball adds 2 to the score but only 1 to the lifetime GoalsScored
				// stat.
				PlayerPrefs.Save();
			}
			else if(player == 2)
			{
				player2Score = player2Score + 2;
				PlayerPrefs.SetInt("GoalsConceded", PlayerPrefs.GetInt("GoalsConceded") + 1);
		    	PlayerPrefs.Save();
			}
		}
		//Energy Surge Ball, Add 1 Point to the Player's score and increase their energy surge level by 1
		else if(ballType == "EnergySurgeSphere(Clone)")
		{
			if(player == 1)
			{
				player1Score = player1Score + 1;
				PlayerPrefs.SetInt("GoalsScored", PlayerPrefs.GetInt("GoalsScored") + 1);
				PlayerPrefs.Save();
				player1Control.IncreaseEnergySurge();
			}
			else if(player == 2)
			{
				player2Score = player2Score + 1;
				PlayerPrefs.SetInt("GoalsConceded", PlayerPrefs.GetInt("GoalsConceded") + 1);
		    	PlayerPrefs.Save();
		    	
		    	if(finalAmountOfPlayers == 2)
		    		player2Control.IncreaseEnergySurge();
		    	else if(finalAmountOfPlayers == 1)
		    		aiControl.IncreaseEnergySurge();
			}
		}
		//Zapper Ball, Add 1 Point to the Player's score, Spawn Zapper Special Move infront of scorers' post
		else if(ballType == "ZapperSphere(Clone)")
		{
			GameObject zapperSpecialMoveInstance = null;
			
			if(player == 1)
			{
				//Player Scores:
				player1Score = player1Score + 1;
				PlayerPrefs.SetInt("GoalsScored", PlayerPrefs.GetInt("GoalsScored") + 1);
				PlayerPrefs.Save();
				
				//Player & Game Feedback: (Player 1 Sprite Emoticon, Player 2 Sprite Emoticon, Player 1 Crowd Cheering, Player 1 Stumps Falling Animation)
				StartCoroutine(player1Control.Happy());
				
				if(finalAmountOfPlayers == 2)
					StartCoroutine(player2Control.Sad());
				else if(finalAmountOfPlayers == 1)
					StartCoroutine(aiControl.Sad());
					
				StartCoroutine(player1Crowd.BriefCheering());
			
				player1StumpAnim.Play();
				
				//Zapper Special Move:
				zapperSpecialMoveInstance = Instantiate(zapperSpecialMove, new Vector3(0, 0, 8), player1.transform.rotation);
			
			}
			else if(player == 2)
			{
				player2Score = player2Score + 1;
				
				PlayerPrefs.SetInt("GoalsConceded", PlayerPrefs.GetInt("GoalsConceded") + 1);
		    	PlayerPrefs.Save();
		    	
				if(finalAmountOfPlayers == 2)
		    		StartCoroutine(player2Control.Happy());
		    	else if(finalAmountOfPlayers == 1)
		    		StartCoroutine(aiControl.Happy());
		    		
		    	StartCoroutine(player1Control.Sad());
				StartCoroutine(player2Crowd.BriefCheering());
			
				player2StumpAnim.Play();
				
				zapperSpecialMoveInstance = Instantiate(zapperSpecialMove, new Vector3(0, 0, -8), 
																			Quaternion.Euler(0, 180, 0));
			}
		}
		//Surge Pylons Ball, Add 1 Point to the Player's score, Spawn Surge Pylons Special Move infront of scorers' post
		else if(ballType == "SurgePylonsSphere(Clone)")
		{
			GameObject surgePylonsSpecialMoveInstance = null;

			if(player == 1)
			{
				//Player Scores:
				player1Score = player1Score + 1;
				PlayerPrefs.SetInt("GoalsScored", PlayerPrefs.GetInt("GoalsScored") + 1);
				PlayerPrefs.Save();
				
				//Player & Game Feedback: (Player 1 Sprite Emoticon, Player 2 Sprite Emoticon, Player 1 Crowd Cheering, Player 1 Stumps Falling Animation)
				StartCoroutine(player1Control.Happy());
				
				if(finalAmountOfPlayers == 2)
					StartCoroutine(player2Control.Sad());
				else if(finalAmountOfPlayers == 1)
					StartCoroutine(aiControl.Sad());
					
				StartCoroutine(player1Crowd.BriefCheering());
			
				player1StumpAnim.Play();
				
				//Surge Pylons Special Move:
				surgePylonsSpecialMoveInstance = Instantiate(surgePylonsSpecialMove, new Vector3(0, 0, 8), player1.transform.rotation);
			}
			else if(player == 2)
			{
				player2Score = player2Score + 1;
				PlayerPrefs.SetInt("GoalsConceded", PlayerPrefs.GetInt("GoalsConceded") + 1);
		    	PlayerPrefs.Save();
		    	
				if(finalAmountOfPlayers == 2)
		    		StartCoroutine(player2Control.Happy());
		    	else if(finalAmountOfPlayers == 1)
		    		StartCoroutine(aiControl.Happy());
		    		
		    	StartCoroutine(player1Control.Sad());
				StartCoroutine(player2Crowd.BriefCheering());
			
				player2StumpAnim.Play();
				
				surgePylonsSpecialMoveInstance = Instantiate(surgePylonsSpecialMove, new Vector3(0, 0, -8), player2.transform.rotation);
			}
		}
		//Neutraliser Ball, Add 1 Point to the Player's score, Spawn Neutraliser Special Move infront of scorers' post
		else if(ballType == "NeutraliserSphere(Clone)")
		{
			GameObject neutraliserSpecialMoveInstance = null;
			
			if(player == 1)
			{
				//Player Scores:			
				player1Score = player1Score + 1;
				PlayerPrefs.SetInt("GoalsScored", PlayerPrefs.GetInt("GoalsScored") + 1);
				PlayerPrefs.Save();

				//Player Feedback: (Player 1 Sprite Emoticon Happy, Player 2 Sprite Emoticon Sad, Player 1 Crowd Cheering)
				StartCoroutine(player1Control.Happy());
				
				if(finalAmountOfPlayers == 2)
					StartCoroutine(player2Control.Sad());
				else if(finalAmountOfPlayers == 1)
					StartCoroutine(aiControl.Sad());
					
				StartCoroutine(player1Crowd.BriefCheering());
				
				//stop opponent's balls from scoring
				player1NeutraliserInPlay = true;
				
				player1StumpAnim.Play();
			
				//Special Move:
				neutraliserSpecialMoveInstance = Instantiate(neutraliserSpecialMove, new Vector3(0, 0, 8), player1.transform.rotation);
			}
			else if(player == 2)
			{
				player2Score = player2Score + 1;
				
				PlayerPrefs.SetInt("GoalsConceded", PlayerPrefs.GetInt("GoalsConceded") + 1);
		    	PlayerPrefs.Save();

				if(finalAmountOfPlayers == 2)
		    		StartCoroutine(player2Control.Happy());
		    	else if(finalAmountOfPlayers == 1)
		    		StartCoroutine(aiControl.Happy());
		    		
		    	StartCoroutine(player1Control.Sad());
				StartCoroutine(player2Crowd.BriefCheering());
				
				player2NeutraliserInPlay = true;
			
				player2StumpAnim.Play();
			
				neutraliserSpecialMoveInstance = Instantiate(neutraliserSpecialMove, new Vector3(0, 0, -8), player2.transform.rotation);
				
			}
		}
		
		uiManager.UpdateScoreTexts(player1Score, player2Score);
		
		//Create New Ball only if Timer is greater than 0
		if(timer > 0 && ballCount == 0 && state == 1)
		{
			StartCoroutine(NewBall(false));
		}
    }
    
    /// <summary>
    /// Added-time multi-ball: it narrows the launcher arcs, opens both launchers, and spawns
    /// multiBallAmount balls from alternating launchers, each 0.5 seconds apart.
    /// </summary>
    public IEnumerator MultiBallDeploy()
    {
	    multiBallDeploy = true;
	    
	    StartCoroutine(musicSource1.ChangePitch(1.4f, "Change"));
	    
		// These angles are overwritten for the rest of the scene; Start is the only place that
		// sets the wider arcs.
		launcher0Min = -5;
		launcher0Max = -20;
		
		launcher1Min = 5;
		launcher1Max = 20;
	    
	    
	    if(arena == "DesertZone")
	    {
		    Transform launcherFan0 = launchers[0].transform.Find("FanPoint");
		    FanScript fanPoint0 = (FanScript) launcherFan0.GetComponent(typeof(FanScript));
		    fanPoint0.state = 1;
		    
		    Transform launcherFan1 = launchers[1].transform.Find("FanPoint");
		    FanScript fanPoint1 = (FanScript) launcherFan1.GetComponent(typeof(FanScript));
		    fanPoint1.state = 1;
	    }
	    
	    if(arena == "FieldZone" || arena == "IceZone")
		{
			string animationName = null; //temporary string to store the animation name
		    
		    animationName = launcher0Anim.clip.name;

			launcher0Anim[animationName].time = 0;
			// Speed 4 plays the opening clip four times as fast, so both launchers open before the
			// first ball comes out 0.5 seconds later.
			launcher0Anim[animationName].speed = 4;
			launcher0Anim.Play();
				
		    animationName = launcher1Anim.clip.name;

			launcher1Anim[animationName].time = 0;
			launcher1Anim[animationName].speed = 4;
			launcher1Anim.Play();
		}
	    
	    if(arena == "RobotZone")
	    {
		    launchers[0].transform.Find("Launcher/RedLight").gameObject.SetActive(true);
		    launchers[0].transform.Find("Launcher/YellowLight").gameObject.SetActive(true);
		    launchers[0].transform.Find("Launcher/GreenLight").gameObject.SetActive(true);
		    
		    launchers[1].transform.Find("Launcher/RedLight").gameObject.SetActive(true);
		    launchers[1].transform.Find("Launcher/YellowLight").gameObject.SetActive(true);
		    launchers[1].transform.Find("Launcher/GreenLight").gameObject.SetActive(true);
	    }
	    
	    //0 =< launcher 1 | 1 => launcher 2
	    int launcher = Random.Range(0, 2);
	    
	    //repeat for as many balls need to be spawned to fill the arena equal to the control balls
	    for(int i = 0; i < multiBallAmount; i++)
	    {
		    
		    if(launcher == 0)
			    launcher = 1;
		    else if(launcher == 1)
			    launcher = 0;
		    
		    MultiBallNewBall(launcher);
		    
		    yield return new WaitForSeconds(0.5f);


	    }
	    
	    multiBallDeployFinished = true;
	    
    }
    
    /// <summary>
    /// An arena event on each environment-move tick: music pitch rises, currentMinBallSpeed goes up
    /// and launcherForce goes down by the amounts set from the time limit, then the arena's own
    /// effect runs.
    /// </summary>
    public IEnumerator EnvironmentMove()
    {
		StartCoroutine(musicSource1.ChangePitch(pitchIncrement, "Increase"));
		
		currentMinBallSpeed += minBallSpeedIncrement;
		launcherForce -= launcherForceIncrement;
	    
	    if(arena == "RobotZone")
	    {
		    RobotZoneEnvironmentMove robotZoneScript0 = null;
		    RobotZoneEnvironmentMove robotZoneScript1 = null;
		    
		    robotZoneScript0 = (RobotZoneEnvironmentMove) GameObject.Find("RobotZoneEnvironmentMove 0").GetComponent(typeof(RobotZoneEnvironmentMove));
		    robotZoneScript1 = (RobotZoneEnvironmentMove) GameObject.Find("RobotZoneEnvironmentMove 1").GetComponent(typeof(RobotZoneEnvironmentMove));
		    
		    
			StartCoroutine(robotZoneScript0.ExecuteMove());
			StartCoroutine(robotZoneScript1.ExecuteMove());
	    }
	    else if(arena == "FieldZone")
	    {
		    GameObject newFieldZoneEnvironmentMove = null;
			newFieldZoneEnvironmentMove = Instantiate(fieldZoneEnvironmentMove);
	    }
	    else if(arena == "DesertZone")
	    {
		    GameObject newDesertZoneEnvironmentMove = null;
			newDesertZoneEnvironmentMove = Instantiate(desertZoneEnvironmentMove);
		
			// Desert and ice effects destroy themselves after a set time, while the field effect
			// is left for its own object to remove.
			yield return new WaitForSeconds(10);
			
			Destroy(newDesertZoneEnvironmentMove);	
	    }
	    else if(arena == "IceZone")
	    {
		    GameObject newIceZoneEnvironmentMove = null;
			newIceZoneEnvironmentMove = Instantiate(iceZoneEnvironmentMove);
			
			int yLocStart = -3;
			Vector3 icePosition = newIceZoneEnvironmentMove.transform.position;
			// Spawning 3 units below and lifting to 0 after 0.1 seconds gives the ice a frame or
			// so to settle. The two waits add up to 16 seconds of lifetime.
			icePosition.y = yLocStart;
			newIceZoneEnvironmentMove.transform.position = icePosition;
			
			yield return new WaitForSeconds(0.1f);
			
			int yLocEnd = 0;
			icePosition = newIceZoneEnvironmentMove.transform.position;
			icePosition.y = yLocEnd;
			newIceZoneEnvironmentMove.transform.position = icePosition;
			
			yield return new WaitForSeconds(15.9f);
			
			Destroy(newIceZoneEnvironmentMove);
			
	    }
		
    }
    
    public void LoadFieldZone()
    {
	    Application.LoadLevel("FieldZone");
    }
}
