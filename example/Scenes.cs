// The host's part: the scene table, as Unity's build settings would list the scenes.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["FieldZone"] = () => Arena("FieldZone");
		Engine.Scenes["IceZone"] = () => Arena("IceZone");
		Engine.Scenes["DesertZone"] = () => Arena("DesertZone");
		Engine.Scenes["RobotZone"] = () => Arena("RobotZone");
	}
}
