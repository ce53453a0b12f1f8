using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with PlayerPrefs in a file of the test's own.</summary>
public static class Game
{
	/// <summary>A fresh start at the main menu, then the commands; returns everything printed.</summary>
	public static string Run(string commands, string prefs = null)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		if (prefs != null)
			File.WriteAllText(file, prefs.Replace(' ', '\n'));
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", file);
		return Again(commands);
	}

	/// <summary>A restart of the game on the same PlayerPrefs file.</summary>
	public static string Again(string commands)
	{
		Engine.Reset();
		Scenes.Register();
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(commands.Replace(';', '\n')), output);
		return output.ToString();
	}

	/// <summary>More commands on the game as it stands.</summary>
	public static string More(string commands)
	{
		StringWriter output = new StringWriter();
		Engine.Output = output.WriteLine;
		Program.Commands(new StringReader(commands.Replace(';', '\n')), output);
		return output.ToString();
	}

	/// <summary>A match started as the menu's choices start it, through MatchSettings, up to the countdown's end.</summary>
	public static string Match(int players, string player1, string player2, string level, int seconds = 60, string difficulty = "Medium", string prefs = "PlayIntro=1 NinoLaVidaMilestone=1")
	{
		return Run("frames 1; send GameSystem SetPlayerAmount " + players + "; send GameSystem SetPlayer1Character " + player1
			+ "; send GameSystem SetPlayer2Character " + player2 + "; send GameSystem SetLevel " + level + "; send GameSystem SetTimeLimit " + seconds
			+ "; send GameSystem SetAIDifficulty " + difficulty + "; send GameSystem LoadLevel; frames 1; wait 1.2; send " + players + "PlayerUI(Clone) CountdownFinished; frames 1", prefs);
	}

	/// <summary>The balls in play (served or launched ones: clones of a Sphere template).</summary>
	public static GameObject[] Balls { get { return Engine.RootObjects.Where(o => o.name.EndsWith("Sphere(Clone)")).ToArray(); } }

	public static LevelManager Level { get { return Find<LevelManager>("LevelSystem"); } }

	public static T Find<T>(string path) where T : Component
	{
		return Program.Find(path).GetComponent<T>();
	}
}
