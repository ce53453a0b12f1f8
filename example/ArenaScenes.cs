// The host's part: the four arena scenes (FieldZone, IceZone, DesertZone, RobotZone), built in code
// with blank placeholder art and sound. PLACEHOLDER
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds the arena of that name; GameSystem comes from the main menu.</summary>
	static void Arena(string name)
	{
		GameObject player1 = Player(name, 1);
		GameObject player2 = Player(name, 2);
		GameObject singlePlayerUI = UIPrefab(1, name);
		GameObject multiplayerUI = UIPrefab(2, name);
		Canvas milestone = MilestonePrefab();
	}
}
