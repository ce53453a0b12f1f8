// The host's part: the MainMenu scene, built in code with blank placeholder art and sound.
using UnityEngine;

public static partial class Scenes
{
	static void MainMenu()
	{
		GameObject system = Build.Obj("GameSystem", null, typeof(MatchSettings));
	}
}
