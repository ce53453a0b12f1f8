/*
 * Holds the choices made in the menus (player count, both characters, level, time limit, AI
 * difficulty) in one object that survives scene loads, and seeds saved preferences with defaults.
 * The setters fill the fields one at a time. LoadLevel then reads selectedLevel to open the
 * matching scene, and other scripts find the object named GameSystem to read the rest.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MatchSettings : MonoBehaviour 
{
	internal string player1SelectedCharacter;
	internal string player2SelectedCharacter;
	internal string selectedLevel;
	internal float selectedTimeLimit;
	internal int playerAmount;
	internal string aiDifficulty;
	
	/// <summary>
	/// Set by the first instance to wake; any later copy finds it already set and destroys itself,
	/// so only one object keeps the settings.
	/// </summary>
	[NonSerialized] public static MatchSettings gameSystemInstance;
	
	public virtual void Awake()
	{
		if (gameSystemInstance)
			Destroy(gameObject);
		else
		{
			gameSystemInstance = this;
			// Keeps the object alive across scene changes, so values chosen in the menus are still
			// present when a match scene reads them.
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public virtual void Start()
	{
		// Each key is written only when absent, so stats and options saved by earlier runs are
		// kept. A fresh install gets intro and tilt off, sound and effects on, and zero counts and
		// milestone flags.
		if (!PlayerPrefs.HasKey("PlayIntro"))
			PlayerPrefs.SetInt("PlayIntro", 0);			
		if (!PlayerPrefs.HasKey("TiltControls"))
			PlayerPrefs.SetInt("TiltControls", 0);
		if (!PlayerPrefs.HasKey("Sound"))
			PlayerPrefs.SetInt("Sound", 1);
		if (!PlayerPrefs.HasKey("SoundEffects"))
			PlayerPrefs.SetInt("SoundEffects", 1);
			
		if (!PlayerPrefs.HasKey("Wins"))
			PlayerPrefs.SetInt("Wins", 0);
		if (!PlayerPrefs.HasKey("Loses"))
			PlayerPrefs.SetInt("Loses", 0);
		if (!PlayerPrefs.HasKey("Draws"))
			PlayerPrefs.SetInt("Draws", 0);
			
		if (!PlayerPrefs.HasKey("GoalsScored"))
			PlayerPrefs.SetInt("GoalsScored", 0);
		if (!PlayerPrefs.HasKey("GoalsConceded"))
			PlayerPrefs.SetInt("GoalsConceded", 0);
			
		if (!PlayerPrefs.HasKey("NinoLaVidaMilestone"))
			PlayerPrefs.SetInt("NinoLaVidaMilestone", 0);
		if (!PlayerPrefs.HasKey("FroBallMilestone"))
			PlayerPrefs.SetInt("FroBallMilestone", 0);
		if (!PlayerPrefs.HasKey("SolarBallMilestone"))
			PlayerPrefs.SetInt("SolarBallMilestone", 0);
		if (!PlayerPrefs.HasKey("RoboBallMilestone"))
			PlayerPrefs.SetInt("RoboBallMilestone", 0);
		if (!PlayerPrefs.HasKey("TwiceAsManyMilestone"))
			PlayerPrefs.SetInt("TwiceAsManyMilestone", 0);
		
		// Runs after the defaults, so on Windows tilt is forced to 0 on every start, even if a
		// saved value says otherwise.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
			PlayerPrefs.SetInt("TiltControls", 0);
		
		// Persists the seeded and overridden values to storage.
		PlayerPrefs.Save();
	}
	
	public virtual void SetPlayerAmount(int amount)
	{
		playerAmount = amount;
	}
	
	public virtual void SetPlayer1Character(string character)
	{
		player1SelectedCharacter = character;
	}
	
	public virtual void SetPlayer2Character(string character)
	{
		player2SelectedCharacter = character;
	}
	
	public virtual void SetLevel(string level)
	{
		selectedLevel = level;
	}
	
	public virtual void SetTimeLimit(float timeLimit)
	{
		selectedTimeLimit = timeLimit;
	}
	
	public virtual void SetAIDifficulty(string difficulty)
	{
		if (difficulty == "Random")
		{
			int randomAI;
		
				// The integer overload excludes the upper bound, so this yields 1, 2 or 3, picking
				// easy, medium or hard with equal odds.
				randomAI = UnityEngine.Random.Range(1, 4);
				if (randomAI == 1)
					aiDifficulty = "Easy";
				else if (randomAI == 2)
					aiDifficulty = "Medium";
				else if (randomAI == 3)
					aiDifficulty = "Hard";
				else
					aiDifficulty = "Medium";
		}
		else
			aiDifficulty = difficulty;
	}
	
	public virtual void LoadLevel()
	{
		// Only these four names load a scene; any other value, including null when SetLevel was
		// never called, loads nothing.
		if (selectedLevel == "FieldZone")
			Application.LoadLevel("FieldZone");
		else if (selectedLevel == "IceZone")
			Application.LoadLevel("IceZone");
		else if (selectedLevel == "DesertZone")
			Application.LoadLevel("DesertZone");
		else if (selectedLevel == "RobotZone")
			Application.LoadLevel("RobotZone");
	}
}
