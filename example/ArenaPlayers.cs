// The host's part: the arena's two players, built in code with blank placeholder art and sound.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The templates both players use, made once a scene (under the inactive "Prefabs" root).</summary>
	class PlayerKit
	{
		public GameObject energySurge;
		public GameObject energyAmount;
		public GameObject keeperBall, froBall, solarBall, roboBall;
		public GameObject keeperBallMove, froBallMove, solarBallMove, roboBallMove;
		public Texture keeperBallMeter, froBallMeter, solarBallMeter, roboBallMeter;
		public AudioClip keeperBallMovement, froBallMovement, solarBallMovement, roboBallMovement;
	}

	static PlayerKit playerKit;

	/// <summary>
	/// "Player 1" (z 9, nearest the one-player camera) or "Player 2" (z -9, turned round to face it, so
	/// that each one's left key moves it to its own left) in the arena's scene: PlayerControl,
	/// LoadPlayerCharacter, SoundScript and an AICharacterCollider child; Player 2 also AIControl,
	/// Player2ScriptDisable and its AITrigger child, "AITriggerMedium".
	/// </summary>
	static GameObject Player(string arena, int number)
	{
		if (playerKit == null || !playerKit.energySurge)
			playerKit = MakePlayerKit();
		PlayerKit kit = playerKit;

		GameObject player = Build.Obj("Player " + number, null, typeof(PlayerControl), typeof(LoadPlayerCharacter));
		Build.Sounds(player);
		Build.At(player, 0, 0.5f, number == 1 ? 9 : -9);
		player.transform.rotation = Quaternion.Euler(0, number == 1 ? 0 : 180, 0);

		PlayerControl control = player.GetComponent<PlayerControl>();
		control.playerAmount = 1;
		control.energySurge = kit.energySurge;
		control.energyAmount = kit.energyAmount;
		control.froBallMovementDecay = 0.1f;
		control.keeperBallSpecialMove = kit.keeperBallMove;
		control.froBallSpecialMove = kit.froBallMove;
		control.solarBallSpecialMove = kit.solarBallMove;
		control.roboBallSpecialMove = kit.roboBallMove;
		control.keeperBallEnergyAmount = kit.keeperBallMeter;
		control.froBallEnergyAmount = kit.froBallMeter;
		control.solarBallEnergyAmount = kit.solarBallMeter;
		control.roboBallEnergyAmount = kit.roboBallMeter;
		control.keeperBallMovement = kit.keeperBallMovement;
		control.froBallMovement = kit.froBallMovement;
		control.solarBallMovement = kit.solarBallMovement;
		control.roboBallMovement = kit.roboBallMovement;

		LoadPlayerCharacter load = player.GetComponent<LoadPlayerCharacter>();
		load.keeperBall = kit.keeperBall;
		load.froBall = kit.froBall;
		load.solarBall = kit.solarBall;
		load.roboBall = kit.roboBall;

		Build.Obj("AICharacterCollider", player, typeof(AICharacterCollider), typeof(Collider));

		if (number == 2)
		{
			AIControl ai = player.AddComponent<AIControl>();
			player.AddComponent<Player2ScriptDisable>();
			ai.playerAmount = 1;
			ai.energySurge = kit.energySurge;
			ai.energyAmount = kit.energyAmount;
			ai.froBallMovementDecay = 0.1f;
			ai.keeperBallSpecialMove = kit.keeperBallMove;
			ai.froBallSpecialMove = kit.froBallMove;
			ai.solarBallSpecialMove = kit.solarBallMove;
			ai.roboBallSpecialMove = kit.roboBallMove;
			ai.keeperBallEnergyAmount = kit.keeperBallMeter;
			ai.froBallEnergyAmount = kit.froBallMeter;

			// The zone in front of the computer's post where a ball is noticed (removed with two players).
			GameObject trigger = Build.Obj("AITriggerMedium", player, typeof(AITrigger), typeof(Collider));
			trigger.transform.localPosition = new Vector3(0, 0, -4);
		}
		return player;
	}

	static PlayerKit MakePlayerKit()
	{
		PlayerKit kit = new PlayerKit();

		// The surge under a player: a ball touching it goes to top speed; it goes after 3 s.
		kit.energySurge = Build.Tagged(Build.Prefab("EnergySurge", typeof(MeshRenderer), typeof(Collider)), "EnergySurge");
		Build.RemovedAfter(kit.energySurge, 3);

		// The meter: its texture offset shows the level (0 to 3).
		kit.energyAmount = Build.Prefab("EnergyAmount", typeof(MeshRenderer));
		kit.keeperBallMeter = Build.Tex("KeeperBallEnergyAmount");
		kit.froBallMeter = Build.Tex("FroBallEnergyAmount");
		kit.solarBallMeter = Build.Tex("SolarBallEnergyAmount");
		kit.roboBallMeter = Build.Tex("RoboBallEnergyAmount");

		kit.keeperBallMovement = Build.Sound("KeeperBallMovement");
		kit.froBallMovement = Build.Sound("FroBallMovement");
		kit.solarBallMovement = Build.Sound("SolarBallMovement");
		kit.roboBallMovement = Build.Sound("RoboBallMovement");

		kit.keeperBall = Character("Nino La Vida", "NinoLaVida", "NinoLaVidaEyes", "NinoLaVidaMouth");
		kit.froBall = Character("FroBall", "FroBall", "FroBallEyes", "FroBallMouth");
		kit.solarBall = Character("SolarBall", "SolarBall", "SolarBallEyes", "SolarBallMouth");
		kit.roboBall = Character("RoboBall", "RoboBall", "RoboBallEyes");

		// FroBall: a wall that keeps the player on one side, shaking the camera, 10 s.
		kit.froBallMove = Build.Tagged(Build.Prefab("FroBallSpecialMove", typeof(FroBallCameraShake), typeof(MeshRenderer), typeof(Collider)), "Environment");
		Build.RemovedAfter(kit.froBallMove, 10);

		// RoboBall: two guns beam at the opponent; the controller removes it after 6.5 s.
		kit.roboBallMove = Build.Prefab("RoboBallSpecialMove", typeof(RoboBallSpecialMoveController));
		Build.Sounds(kit.roboBallMove);
		Build.Anim(kit.roboBallMove, "RoboBallSpecialMoveAnim");
		RoboBallSpecialMoveController robo = kit.roboBallMove.GetComponent<RoboBallSpecialMoveController>();
		robo.gun1 = Build.Obj("Gun1", kit.roboBallMove, typeof(GunScript), typeof(LineRenderer));
		robo.gun2 = Build.Obj("Gun2", kit.roboBallMove, typeof(GunScript), typeof(LineRenderer));
		robo.gun1.transform.localPosition = new Vector3(-0.5f, 0.5f, 0);
		robo.gun2.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
		robo.soundClip = Build.Sound("RoboBallSpecialMoveMusic", 4);

		// SolarBall: four fading shockwaves, the arena's particles and small orbiting rocks, 10 s.
		kit.solarBallMove = Build.Prefab("SolarBallSpecialMove", typeof(Shockwave), typeof(ShockwavePC));
		Build.RemovedAfter(kit.solarBallMove, 10);
		Shockwave shockwave = kit.solarBallMove.GetComponent<Shockwave>();
		shockwave.speed = 0.5f;
		shockwave.shockwaves = new GameObject[4];
		for (int i = 0; i < shockwave.shockwaves.Length; i++)
			shockwave.shockwaves[i] = Build.Obj("Shockwave" + (i + 1), kit.solarBallMove, typeof(MeshRenderer));
		kit.solarBallMove.GetComponent<ShockwavePC>().shockwave2 = shockwave.shockwaves[1];
		kit.solarBallMove.GetComponent<ShockwavePC>().shockwave4 = shockwave.shockwaves[3];
		foreach (string zone in new[] { "FieldZone", "IceZone", "DesertZone", "RobotZone" })
			Build.Obj(zone + "Particles", kit.solarBallMove, typeof(ParticleSystem));
		for (int i = 1; i <= 3; i++)
			Build.Obj("Rock " + i, kit.solarBallMove, typeof(SpecialMoveRotatingRocks), typeof(MeshRenderer));

		// KeeperBall: a tag team of two more Nino La Vidas beside the player, turning as it rolls, 10 s.
		kit.keeperBallMove = Build.Prefab("KeeperBallSpecialMove", typeof(KeeperBallSpecialMoveRotate));
		Build.Sounds(kit.keeperBallMove);
		Build.RemovedAfter(kit.keeperBallMove, 10);
		kit.keeperBallMove.GetComponent<KeeperBallSpecialMoveRotate>().endSound = Build.Sound("KeeperBallSpecialMoveEnd");
		for (int i = 1; i <= 2; i++)
		{
			GameObject team = Build.Tagged(Build.Obj("TagTeam" + i, kit.keeperBallMove, typeof(Collider)), "Player");
			team.transform.localPosition = new Vector3(i == 1 ? -1.5f : 1.5f, 0, 0);
			Face(Build.Obj("NinoLaVida", team, typeof(MeshRenderer)));
			Face(Build.Obj("NinoLaVidaEyes", team, typeof(MeshRenderer)));
			Face(Build.Obj("NinoLaVidaMouth", team, typeof(MeshRenderer)));
		}
		return kit;
	}

	/// <summary>An in-game character: a root tagged Player with its win and lose clips, and its parts.</summary>
	static GameObject Character(string name, params string[] parts)
	{
		GameObject character = Build.Tagged(Build.Prefab(name, typeof(Collider)), "Player");
		Build.Anim(character, "NinoLaVidaWin", "NinoLaVidaLose");
		foreach (string part in parts)
			Face(Build.Obj(part, character, typeof(MeshRenderer)));
		return character;
	}

	/// <summary>Eyes and mouths start on the neutral face, offset (1, 1).</summary>
	static void Face(GameObject part)
	{
		if (part.name.EndsWith("Eyes") || part.name.EndsWith("Mouth"))
			part.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(1, 1);
	}
}
