// The host's part: the arena's two players, built in code with blank placeholder art and sound. PLACEHOLDER
using UnityEngine;

public static partial class Scenes
{
	/// <summary>"Player 1" or "Player 2" in the arena's scene, with their characters and moves.</summary>
	static GameObject Player(string arena, int number)
	{
		return Build.Obj("Player " + number, null);
	}
}
