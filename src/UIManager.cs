/*
 * Runs the in-match HUD for a one- or two-player game. Start reads the player count and chosen
 * characters from MatchSettings on a "GameSystem" object when one exists, and otherwise uses the
 * inspector playerAmount. It then sets score and portrait images, finds the LevelManager and both
 * sides by object name, and puts surge, special-move, winner and game-over controls into their
 * hidden or disabled state. Later calls step the intro countdown and hand off to the tutorial or
 * the first ball, run the added-time multi-ball roll, and route button input to player1, player2
 * or the AI according to finalAmountOfPlayers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class UIManager : MonoBehaviour
{
    internal GameObject gameSystem;
    internal MatchSettings matchSettings;

    internal LevelManager levelManager;

    internal GameObject mainCamera;

    /// <summary>
    /// Used only when no GameSystem object is in the scene.
    /// </summary>
    public int playerAmount;
    /// <summary>
    /// Stays 0 when the source count is neither 1 nor 2; then neither player2 nor ai is looked up,
    /// and every side-2 handler does nothing.
    /// </summary>
    internal int finalAmountOfPlayers;

    internal PlayerControl player1;
    internal PlayerControl player2;
    internal AIControl ai;

    public Text[] timeLimitTexts;

    /// <summary>
    /// Start loops to player1ScoreImages.Length and indexes player1Pics with the same index, so
    /// player1Pics needs at least as many entries; player2 arrays follow the same rule.
    /// </summary>
    public RawImage[] player1ScoreImages;
    public RawImage[] player2ScoreImages;

    public Texture2D keeperBallImage;
    public Texture2D froBallImage;
    public Texture2D solarBallImage;
    public Texture2D roboBallImage;

    public Text[] player1ScoreTexts;
    public Text[] player2ScoreTexts;

    /// <summary>
    /// ContinueCountdowns indexes this with countdownNumber, one texture per call.
    /// </summary>
    public Texture[] introCountdowns;
    public RawImage[] countdowns;
    internal int countdownNumber;

    /// <summary>
    /// Start loops to energySurgeButtons.Length over energySurgeText, specialMoveButtons and
    /// specialMoveText too, so all four arrays need at least that many entries.
    /// </summary>
    public Button[] energySurgeButtons;
    public Text[] energySurgeText;

    public Button[] specialMoveButtons;
    public Text[] specialMoveText;

    public GameObject addedTimeMultiBall;
    public Text[] addedTimeMultiBallNumbers;

    public Image gameOverPanel;
    public Text[] winnerTexts;
    public Button[] gameOverButtons;

    public string player1Character;
    public string player2Character;

    public Button[] pauseButtons;
    public Canvas pauseCanvas;

    public RawImage[] player1Pics;
    public RawImage[] player2Pics;
    public Texture2D keeperBallPic;
    public Texture2D froBallPic;
    public Texture2D solarBallPic;
    public Texture2D roboBallPic;

    public Canvas tutorialCanvas;

    public AudioClip normalBleep;
    public AudioClip longBleep;
    public AudioClip addedTimeSound;
    public AudioClip buttonSelect;

    internal SoundScript sound;

    internal Animation anim;

    public Button[] leftAndRightButtons;

    /// <summary>
    /// PauseGame returns early while this holds an instance. Once that instance is destroyed,
    /// Unity's overloaded null check treats it as null again, so pausing works again.
    /// </summary>
    internal Canvas newPauseCanvas;

    public void Start() // Unity invoked function
    {


        // When GameSystem is absent, matchSettings stays null and the character images keep the
        // textures set in the scene.
        if (GameObject.Find("GameSystem"))
        {
            gameSystem = GameObject.Find("GameSystem");
            matchSettings = gameSystem.GetComponent(typeof(MatchSettings)) as MatchSettings;
        }

        sound = GetComponent(typeof(SoundScript)) as SoundScript;
        mainCamera = GameObject.Find("Main Camera");

        anim = GetComponent<Animation>();

        if (GameObject.Find("GameSystem"))
        {
            // A count other than 1 or 2 leaves finalAmountOfPlayers at its default of 0.
            if (matchSettings.playerAmount == 1)
                finalAmountOfPlayers = 1;
            else if (matchSettings.playerAmount == 2)
                finalAmountOfPlayers = 2;
        }
        else
        {
            if (playerAmount == 1)
                finalAmountOfPlayers = 1;
            else if (playerAmount == 2)
                finalAmountOfPlayers = 2;
        }



        if (GameObject.Find("GameSystem"))
        {
            // Names must match exactly; an unmatched name leaves this side's images unchanged.
            if (matchSettings.player1SelectedCharacter == "KeeperBall")
            {
                for (int i = 0; i < player1ScoreImages.Length; i++)
                {
                    player1ScoreImages[i].texture = keeperBallImage;
                    player1Pics[i].texture = keeperBallPic;
                }
            }
            else if (matchSettings.player1SelectedCharacter == "FroBall")
            {
                for (int i = 0; i < player1ScoreImages.Length; i++)
                {
                    player1ScoreImages[i].texture = froBallImage;
                    player1Pics[i].texture = froBallPic;
                }
            }
            else if (matchSettings.player1SelectedCharacter == "SolarBall")
            {
                for (int i = 0; i < player1ScoreImages.Length; i++)
                {
                    player1ScoreImages[i].texture = solarBallImage;
                    player1Pics[i].texture = solarBallPic;
                }
            }
            else if (matchSettings.player1SelectedCharacter == "RoboBall")
            {
                for (int i = 0; i < player1ScoreImages.Length; i++)
                {
                    player1ScoreImages[i].texture = roboBallImage;
                    player1Pics[i].texture = roboBallPic;
                }
            }




            if (matchSettings.player2SelectedCharacter == "KeeperBall")
            {
                for (int i = 0; i < player2ScoreImages.Length; i++)
                {
                    player2ScoreImages[i].texture = keeperBallImage;
                    player2Pics[i].texture = keeperBallPic;
                }
            }
            else if (matchSettings.player2SelectedCharacter == "FroBall")
            {
                for (int i = 0; i < player2ScoreImages.Length; i++)
                {
                    player2ScoreImages[i].texture = froBallImage;
                    player2Pics[i].texture = froBallPic;
                }
            }
            else if (matchSettings.player2SelectedCharacter == "SolarBall")
            {
                for (int i = 0; i < player2ScoreImages.Length; i++)
                {
                    player2ScoreImages[i].texture = solarBallImage;
                    player2Pics[i].texture = solarBallPic;
                }
            }
            else if (matchSettings.player2SelectedCharacter == "RoboBall")
            {
                for (int i = 0; i < player2ScoreImages.Length; i++)
                {
                    player2ScoreImages[i].texture = roboBallImage;
                    player2Pics[i].texture = roboBallPic;
                }
            }
        }

        // GameObject.Find returns null for a missing name, so each of these objects must exist or
        // the GetComponent call throws.
        levelManager = GameObject.Find("LevelSystem").GetComponent(typeof(LevelManager)) as LevelManager;

        player1 = GameObject.Find("Player 1").GetComponent(typeof(PlayerControl)) as PlayerControl;
        // The "Player 2" object is read as PlayerControl in a two-player match and as AIControl in
        // a one-player match; only the matching field is filled.
        if (finalAmountOfPlayers == 2)
            player2 = GameObject.Find("Player 2").GetComponent(typeof(PlayerControl)) as PlayerControl;
        else if (finalAmountOfPlayers == 1)
            ai = GameObject.Find("Player 2").GetComponent(typeof(AIControl)) as AIControl;

        // Surge and special-move controls start off; the Enable methods turn them on for one side.
        for (int i = 0; i < energySurgeButtons.Length; i++)
        {
            energySurgeButtons[i].interactable = false;
            energySurgeText[i].enabled = false;
            specialMoveButtons[i].interactable = false;
            specialMoveText[i].enabled = false;
        }

        for (int i = 0; i < winnerTexts.Length; i++)
            winnerTexts[i].enabled = false;

        for (int i = 0; i < gameOverButtons.Length; i++)
            gameOverButtons[i].interactable = false;

        // Tilt replaces the on-screen left and right buttons in a one-player match.
        if (PlayerPrefs.GetInt("TiltControls") == 1 && finalAmountOfPlayers == 1)
        {
            for (int i = 0; i < leftAndRightButtons.Length; i++)
                leftAndRightButtons[i].gameObject.SetActive(false);
        }


        // On the Windows player and editor the on-screen movement buttons are hidden whatever the
        // player count.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            for (int i = 0; i < leftAndRightButtons.Length; i++)
                leftAndRightButtons[i].gameObject.SetActive(false);

        }

        addedTimeMultiBall.SetActive(false);

        gameOverPanel.enabled = false;

        // Reset so the first ContinueCountdowns shows introCountdowns[0].
        countdownNumber = 0;
    }

    public void PauseGame()
    {
        if (newPauseCanvas != null)
            return;

        // The click sound plays before the time scale and audio listener are paused.
        sound.PlayInstantly(buttonSelect, 0.75f);

        // With timeScale 0, Time.time stops advancing and WaitForSeconds in running coroutines
        // stalls until the scale is raised again.
        Time.timeScale = 0;
        newPauseCanvas = Instantiate(pauseCanvas);
        AudioListener.pause = true;
    }

    public void GameOver(int winner, int numberOfPlayers)
    {

        gameOverPanel.enabled = true;

        // winner 1 or 2 names a side and 0 a draw; any other value plays no animation, but the
        // panel still shows and pause is still disabled.
        if (numberOfPlayers == 2)
        {
            if (winner == 1)
                anim.Play("2PlayerUIPlayer1Wins");

            else if (winner == 2)
                anim.Play("2PlayerUIPlayer2Wins");

            else if (winner == 0)
                anim.Play("2PlayerUIDraw");
        }

        else if (numberOfPlayers == 1)
        {
            if (winner == 1)
                anim.Play("1PlayerUIPlayer1Wins");

            else if (winner == 2)
                anim.Play("1PlayerUIPlayer2Wins");

            else if (winner == 0)
                anim.Play("1PlayerUIDraw");
        }

        // Disabling pause keeps PauseGame from being reached through these buttons on the results
        // screen.
        for (int i = 0; i < pauseButtons.Length; i++)
            pauseButtons[i].interactable = false;
    }

    /// <summary>
    /// Shows the same text on every winner label; Start leaves them disabled until this call.
    /// </summary>
    public void UpdateGameOverTexts(string winnerText)
    {
        for (int i = 0; i < winnerTexts.Length; i++)
        {
            winnerTexts[i].enabled = true;
            winnerTexts[i].text = winnerText;
        }
    }

    public void UpdateGameOverButtons()
    {
        for (int i = 0; i < gameOverButtons.Length; i++)
            gameOverButtons[i].interactable = true;

    }

    /// <summary>
    /// Coroutine that shows the banner, flashes random numbers for 1.5 seconds, settles on a final
    /// count and hands it to the LevelManager.
    /// </summary>
    public IEnumerator AddedTimeMultiBall()
    {
        Animation anim = addedTimeMultiBall.GetComponent<Animation>();

        addedTimeMultiBall.SetActive(true);
        anim.Play();

        yield return new WaitForSeconds(1);

        int newBallAmount = 0;

        // Measured with Time.time, so a timeScale of 0 stops the flashing from ending.
        float endTime = Time.time + 1.5f;
        sound.PlayInstantly(addedTimeSound, 0.75f);
        // Yielding null once per pass shows a new number each frame.
        while (endTime >= Time.time)
        {
            // Random.Range with int arguments excludes the upper bound, so this gives 1 to 20.
            newBallAmount = Random.Range(1, 21);

            for (int i = 0; i < addedTimeMultiBallNumbers.Length; i++)
                addedTimeMultiBallNumbers[i].text = "" + newBallAmount;

            yield return null;
        }

        sound.Stop();

        // The final count is 10 to 20, e.g. a roll of 14 shows "14" and becomes multiBallAmount.
        newBallAmount = Random.Range(10, 21);
        for (int i = 0; i < addedTimeMultiBallNumbers.Length; i++)
            addedTimeMultiBallNumbers[i].text = "" + newBallAmount;

        yield return new WaitForSeconds(1);

        string animName;
        animName = anim.clip.name ;
        // Time 1 with speed -1 plays the banner clip backward from its one-second mark to hide it.
        anim[animName].time = 1;
        anim[animName].speed = -1;
        anim.Play();

        yield return new WaitForSeconds(1);

        // multiBallAmount is set before state changes to 2, so the LevelManager already has the
        // count when the new state takes effect.
        levelManager.multiBallAmount = newBallAmount;
        levelManager.state = 2;
    }

    /// <summary>
    /// player is used directly as an array index here, unlike EnergySurgeButton, which takes 1 or
    /// 2.
    /// </summary>
    public void EnableEnergySurgeButton(int player)
    {
        Animation anim = energySurgeButtons[player].GetComponent<Animation>();

            energySurgeButtons[player].interactable = true;
            energySurgeText[player].enabled = true;

        string animName;
        animName = anim.clip.name;
        anim[animName].speed = 1;
        anim.Play();
    }

    /// <summary>
    /// Only plays the button clip backward from one second; interactable and the text are not
    /// changed here.
    /// </summary>
    public void DisableEnergySurgeButton(int player)
    {
        Animation anim = energySurgeButtons[player].GetComponent<Animation>();

        string animName;
        animName = anim.clip.name;
        anim[animName].time = 1;
        anim[animName].speed = -1;
        anim.Play();
    }

    /// <summary>
    /// Same pattern as EnableEnergySurgeButton: enable the control and text, then play the clip
    /// forward at speed 1.
    /// </summary>
    public void EnableSpecialMoveButton(int player)
    {
        Animation anim = specialMoveButtons[player].GetComponent<Animation>();

        specialMoveButtons[player].interactable = true;
        specialMoveText[player].enabled = true;

        string animName;
        animName = anim.clip.name;
        anim[animName].speed = 1;
        anim.Play();
    }
    public void DisableSpecialMoveButton(int player)
    {
        Animation anim = specialMoveButtons[player].GetComponent<Animation>();

        string animName;
        animName = anim.clip.name;
        anim[animName].time = 1;
        anim[animName].speed = -1;
        anim.Play();
    }

    /// <summary>
    /// Each call consumes the next texture, so calls beyond introCountdowns.Length go past the end
    /// of the array.
    /// </summary>
    public void ContinueCountdowns()
    {
        for (int i = 0; i < countdowns.Length; i++)
            countdowns[i].texture = introCountdowns[countdownNumber];
        countdownNumber++;
    }

    /// <summary>
    /// type 1 plays the short bleep, 2 the long one, and any other value plays nothing.
    /// </summary>
    public void CountdownBleep(int type)
    {
        if (type == 1)
            sound.PlayInstantly(normalBleep, 0.5f);
        else if (type == 2)
            sound.PlayInstantly(longBleep, 0.5f);
    }

    /// <summary>
    /// Destroy here removes the RawImage components, not their GameObjects.
    /// </summary>
    public void CountdownFinished()
    {
        for (int i = 0; i < countdowns.Length; i++)
            Destroy(countdowns[i]);

        // GetInt returns 0 for a key that was never saved, so the tutorial canvas shows until that
        // key holds a nonzero value.
        if (PlayerPrefs.GetInt("NinoLaVidaMilestone") == 0)
        {
            Canvas newTutorialCanvas;
            newTutorialCanvas = Instantiate(tutorialCanvas);

        }
        else
        {
            // In that case the coroutine starts the first ball and state becomes 1 with no
            // tutorial step.
            StartCoroutine(levelManager.NewBall(false));
            levelManager.state = 1;
        }
    }

    /// <summary>
    /// "F0" rounds to a whole number, e.g. 59.6 shows as "60".
    /// </summary>
    public void SetTimeLimitTexts(float newTime)
    {
        for (int i = 0; i < timeLimitTexts.Length; i++)
            timeLimitTexts[i].text = newTime.ToString("F0");
    }

    public void UpdateScoreTexts(int player1Score, int player2Score)
    {
        for (int i = 0; i < player1ScoreTexts.Length; i++)
            player1ScoreTexts[i].text = string.Empty + player1Score;
        for (int i = 0; i < player2ScoreTexts.Length; i++)
            player2ScoreTexts[i].text = string.Empty + player2Score;
    }

    /// <summary>
    /// Side 2 goes to player2 in a two-player match and to the AI in a one-player match.
    /// </summary>
    public void EnergySurgeButton(int player)
    {
        if (player == 1)
            player1.UseEnergySurge();
        else if (player == 2 && finalAmountOfPlayers == 2)
            player2.UseEnergySurge();
        else if (player == 2 && finalAmountOfPlayers == 1)
            ai.UseEnergySurge();

    }
    /// <summary>
    /// No AI branch here, so side 2 does nothing in a one-player match.
    /// </summary>
    public void SpecialMoveButton(int player)
    {
        if (player == 1)
            player1.SpecialMoveCheck();
        else if (player == 2 && finalAmountOfPlayers == 2)
            player2.SpecialMoveCheck();
    }

    public void Player1MoveLeft(bool newBool)
    {
        player1.KeepMovingLeftBool(newBool);
    }
    public void Player1MoveRight(bool newBool)
    {
        player1.KeepMovingRightBool(newBool);
    }

    /// <summary>
    /// Guarded because player2 is left unset outside a two-player match.
    /// </summary>
    public void Player2MoveLeft(bool newBool)
    {
        if (finalAmountOfPlayers == 2)
            player2.KeepMovingLeftBool(newBool);
    }
    public void Player2MoveRight(bool newBool)
    {
        if (finalAmountOfPlayers == 2)
            player2.KeepMovingRightBool(newBool);
    }

    public void MainMenuButtonPressed()
    {
        sound.PlayInstantly(buttonSelect, 0.75f);
        Application.LoadLevel("MainMenu");
    }
    public void RestartButtonPressed()
    {
        sound.PlayInstantly(buttonSelect, 0.75f);
        // Needs matchSettings, which is only set when GameSystem exists; a level name other than
        // these four loads nothing.
        if (matchSettings.selectedLevel == "FieldZone")
            Application.LoadLevel("FieldZone");
        else if (matchSettings.selectedLevel == "IceZone")
            Application.LoadLevel("IceZone");
        else if (matchSettings.selectedLevel == "DesertZone")
            Application.LoadLevel("DesertZone");
        else if (matchSettings.selectedLevel == "RobotZone")
            Application.LoadLevel("RobotZone");
    }
}
