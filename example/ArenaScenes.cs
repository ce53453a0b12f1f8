// The host's part: the four arena scenes (FieldZone, IceZone, DesertZone, RobotZone), built in code
// with blank placeholder art and sound. Player 1 plays at +z (north), Player 2 at -z (south).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds the arena of that name; GameSystem comes from the main menu.</summary>
	static void Arena(string name)
	{
		// Build.Mat gives a blank Standard-shader material named after the arena plus "Sky", so
		// "IceZone" gets "IceZoneSky".
		RenderSettings.skybox = Build.Mat(name + "Sky");

		// The LevelManager must exist before the builders below, because they fill its fields.
		// FieldZoneMove also reads the ball templates back out of it.
		GameObject level = Build.Obj("LevelSystem", null, typeof(LevelManager));
		LevelManager manager = level.GetComponent<LevelManager>();
		manager.arena = name;
		manager.amountOfPlayers = 1;
		manager.timeLimit = 60;
		manager.ballLimit = 5;
		manager.ballInterval = 6;
		// launchers and launchPoints are parallel arrays. Slot i of launchPoints is the child of
		// launcher i named exactly "LaunchPoint". If Launcher ever renamed that child, Find would
		// return null and reading .gameObject would throw.
		manager.launchers = new GameObject[2];
		manager.launchPoints = new GameObject[2];
		for (int i = 0; i < manager.launchers.Length; i++)
		{
			manager.launchers[i] = Launcher(name, i);
			manager.launchPoints[i] = manager.launchers[i].transform.Find("LaunchPoint").gameObject;
		}

		// One smoke template and four contact-particle templates are shared by all six ball kinds.
		// The contact array's order is fixed: Ball reads slot 0 as FieldZone, 1 as IceZone, 2 as
		// DesertZone and 3 as RobotZone.
		ParticleSystem smoke = Particles("Smoke");
		ParticleSystem[] contact = { Particles("FieldZoneContactParticles"), Particles("IceZoneContactParticles"), Particles("DesertZoneContactParticles"), Particles("RobotZoneContactParticles") };
		// The six ball templates differ here only by name. Ball gives each the same speeds,
		// particles and clips.
		manager.ball = Ball("Sphere", smoke, contact);
		manager.doublePointsBall = Ball("DoublePointsSphere", smoke, contact);
		manager.energySurgeBall = Ball("EnergySurgeSphere", smoke, contact);
		manager.zapperBall = Ball("ZapperSphere", smoke, contact);
		manager.surgePylonsBall = Ball("SurgePylonsSphere", smoke, contact);
		manager.neutraliserBall = Ball("NeutraliserSphere", smoke, contact);

		// One arena surge template is handed to the zapper, the surge pylons, the neutraliser and,
		// in RobotZone, both side events. The crystal template exists only in DesertZone and is
		// null elsewhere. Both DesertZoneMove and Scenery receive it.
		GameObject surge = Surge("ArenaEnergySurge");
		GameObject crystal = name == "DesertZone" ? Build.Prefab("Crystal", typeof(MeshRenderer)) : null;
		SpecialMoves(manager, surge);

		// FieldZone, DesertZone and IceZone each get one environment move. RobotZone gets none
		// here and instead gets the two side events built further down. FieldZoneMove has to run
		// after the ball fields are set, since it copies three of them.
		if (name == "FieldZone")
			manager.fieldZoneEnvironmentMove = FieldZoneMove(manager);
		else if (name == "DesertZone")
			manager.desertZoneEnvironmentMove = DesertZoneMove(crystal);
		else if (name == "IceZone")
			manager.iceZoneEnvironmentMove = IceZoneMove();

		// Build.Sound's second argument is the clip length in seconds. The level music lasts 60
		// seconds, the same as timeLimit above.
		manager.levelMusic = Build.Sound(name + "Music", 60);
		manager.playerWinsMusic = Build.Sound("PlayerWins", 3);
		manager.compWinsMusic = Build.Sound("CompWins", 3);
		manager.gameOverMusic = Build.Sound("GameOver", 30);
		// Each MilestonePrefab call adds a new "MilestoneCanvas" under Prefabs. This one is
		// separate from the one TutorialPrefab makes, and the two UI templates each build their
		// own pause and tutorial templates too.
		manager.milestoneCanvas = MilestonePrefab();
		manager.singlePlayerUI = UIPrefab(1);
		manager.multiplayerUI = UIPrefab(2);

		// MusicSource sets startLoop only on the source named "MusicSource1".
		GameObject music = Build.Obj("Music", null);
		MusicSource("MusicSource1", music);
		MusicSource("MusicSource2", music);
		// The camera sits at height 3.7 and z 13.75, behind Player 1's end of the arena at +z.
		Build.At(Build.Obj("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(CameraShake)), 0, 3.7f, 13.75f);

		// Both calls share the cached player kit. Along z the layout runs players at ±9, stumps at
		// ±9.5, end colliders at ±10.5 and crowds at ±12. The side walls are at x ±10.5, so the
		// arena floor spans about -10.5 to 10.5 on both axes.
		Player(name, 1);
		Player(name, 2);
		Crowd("Player1Crowd", 12);
		Crowd("Player2Crowd", -12);
		Stumps("Player1Stumps", 9.5f, name);
		Stumps("Player2Stumps", -9.5f, name);
		Build.At(Build.Obj("ColNorth", null, typeof(Collider)), 0, 0.5f, 10.5f);
		Build.At(Build.Obj("ColSouth", null, typeof(Collider)), 0, 0.5f, -10.5f);
		GameObject environment = Build.Obj("Environment", null);
		Build.At(Build.Tagged(Build.Obj("WallEast", environment, typeof(Collider)), "Environment"), 10.5f, 0.5f, 0);
		Build.At(Build.Tagged(Build.Obj("WallWest", environment, typeof(Collider)), "Environment"), -10.5f, 0.5f, 0);
		// EscapeBoundary is placed 5 units below the origin, under the arena floor.
		Build.At(Build.Tagged(Build.Obj("EscapeBoundary", null, typeof(Collider)), "EscapeBoundary"), 0, -5, 0);
		Build.Tagged(Build.Obj("Ground", null, typeof(Collider), typeof(MeshRenderer)), "Ground");

		// RobotZone's two side events sit at x ±8.6, just inside the walls at ±10.5. Both are
		// given the shared arena surge.
		if (name == "RobotZone")
		{
			RobotZoneMove(0, 8.6f, surge);
			RobotZoneMove(1, -8.6f, surge);
		}
		// Scenery runs last; it also adds the root "EventSystem" and "KeptAcrossScenes" objects.
		Scenery(name, crystal);
	}

	/// <summary>A launcher on the west side with its LaunchPoint. LevelManager turns launcher 0 by -15 to -45 degrees
	/// and launcher 1 by 15 to 45, so launcher 0 stands on a base turned round: it serves Player 2, launcher 1 Player 1.</summary>
	static GameObject Launcher(string arena, int number)
	{
		// Launcher 0 becomes a child of "Launcher0Base" at (-9.5, 0, -1), and Obj zeroes its local
		// position and rotation. Turning the base 180 degrees therefore turns launcher 0 in place.
		// Launcher 1 has no parent and is placed at (-9.5, 0, 1).
		GameObject launcher = Build.Obj("Launcher" + number, number == 0 ? Build.At(Build.Obj("Launcher0Base", null), -9.5f, 0, -1) : null);
		if (number == 0)
			launcher.transform.parent.rotation = Quaternion.Euler(0, 180, 0);
		else
			Build.At(launcher, -9.5f, 0, 1);
		Build.Sounds(launcher);
		// LaunchPoint sits half a unit up and one unit along the launcher's local z. For launcher
		// 1 that is world (-9.5, 0.5, 2). For the turned launcher 0 it is (-9.5, 0.5, -2).
		Build.Obj("LaunchPoint", launcher).transform.localPosition = new Vector3(0, 0.5f, 1);
		// Each arena adds its own animation and launcher script. Any other arena name leaves the
		// launcher with only its sounds and LaunchPoint.
		if (arena == "FieldZone")
		{
			Build.Anim(launcher, "FieldZoneLauncher");
			TotemPole totem = launcher.AddComponent<TotemPole>();
			totem.totemOpen = Build.Sound("TotemOpen");
			totem.totemClose = Build.Sound("TotemClose");
		}
		else if (arena == "IceZone")
		{
			Build.Anim(launcher, "IceZoneLaunchers");
			IceZoneLaunchers ice = launcher.AddComponent<IceZoneLaunchers>();
			ice.launcherStart = Build.Sound("IceLauncherStart");
			ice.launcherEnd = Build.Sound("IceLauncherEnd");
		}
		else if (arena == "DesertZone")
		{
			Build.Anim(launcher, "DesertZoneLauncher");
			// The fan and its sounds live on a FanPoint child, so it gets its own AudioSource and
			// SoundScript separate from the launcher's.
			GameObject fanPoint = Build.Obj("FanPoint", launcher);
			Build.Sounds(fanPoint);
			FanScript fan = fanPoint.AddComponent<FanScript>();
			fan.speed = 360;
			fan.fanStart = Build.Sound("FanStart");
			fan.fanSustain = Build.Sound("FanSustain");
			fan.fanStop = Build.Sound("FanStop");
		}
		else if (arena == "RobotZone")
		{
			Build.Anim(launcher, "RobotZoneLauncher");
			launcher.AddComponent<RobotZoneLaunchers>().launcherStart = Build.Sound("RobotLauncherStart");
			// The three lights are children of a child that is itself named "Launcher", and each
			// starts inactive.
			GameObject lights = Build.Obj("Launcher", launcher);
			foreach (string light in new[] { "RedLight", "YellowLight", "GreenLight" })
				Build.Obj(light, lights).SetActive(false);
		}
		return launcher;
	}

	/// <summary>A ball template: tag Ball, BallScript with its speeds, particles and clips.</summary>
	static GameObject Ball(string name, ParticleSystem smoke, ParticleSystem[] contact)
	{
		// The trail renderer starts disabled on every ball template.
		GameObject ball = Build.Tagged(Build.Prefab(name, typeof(Rigidbody), typeof(MeshRenderer), typeof(TrailRenderer), typeof(Collider)), "Ball");
		ball.GetComponent<TrailRenderer>().enabled = false;
		Build.Sounds(ball);
		BallScript script = ball.AddComponent<BallScript>();
		// Every ball kind gets the same speed settings: minimum 4, maximum 12, increase step 2,
		// decrease step 1.
		script.minSpeed = 4;
		script.maxSpeed = 12;
		script.speedIncreaseAmount = 2;
		script.speedDecreaseAmount = 1;
		script.smoke = smoke;
		script.fieldZoneContactParticles = contact[0];
		script.iceZoneContactParticles = contact[1];
		script.desertZoneContactParticles = contact[2];
		script.robotZoneContactParticles = contact[3];
		script.fieldZoneKnock = Build.Sound("FieldZoneKnock");
		script.iceZoneKnock = Build.Sound("IceZoneKnock");
		script.desertZoneKnock = Build.Sound("DesertZoneKnock");
		script.robotZoneKnock = Build.Sound("RobotZoneKnock");
		script.keeperBallHit = Build.Sound("KeeperBallHit");
		script.solarBallHit = Build.Sound("SolarBallHit");
		script.froBallHit = Build.Sound("FroBallHit");
		script.roboBallHit = Build.Sound("RoboBallHit");
		return ball;
	}

	/// <summary>A particle template that removes itself a second after it appears.</summary>
	static ParticleSystem Particles(string name)
	{
		// The template sits under the inactive Prefabs root, so its ParticleSystem does not run
		// there. The returned component is what BallScript's particle fields hold.
		GameObject particles = Build.Prefab(name, typeof(ParticleSystem));
		Build.RemovedAfter(particles, 1);
		return particles.GetComponent<ParticleSystem>();
	}

	/// <summary>An energy-surge template (tag EnergySurge) that lasts five seconds.</summary>
	static GameObject Surge(string name)
	{
		GameObject surge = Build.Tagged(Build.Prefab(name, typeof(Collider), typeof(MeshRenderer)), "EnergySurge");
		Build.RemovedAfter(surge, 5);
		return surge;
	}

	/// <summary>The zapper (Hammers, a child tagged Zapper), the surge pylons and the neutraliser (with its fading wave and hum).</summary>
	static void SpecialMoves(LevelManager manager, GameObject surge)
	{
		// The zapper and the surge pylons find "Pylon1" and "Pylon2" by name. Those children come
		// from SpecialMove, so that helper must run first and keep those names.
		manager.zapperSpecialMove = SpecialMove("Zapper", typeof(Hammers));
		Hammers hammers = manager.zapperSpecialMove.GetComponent<Hammers>();
		hammers.energySurge = surge;
		hammers.pylon1 = manager.zapperSpecialMove.transform.Find("Pylon1").gameObject;
		hammers.pylon2 = manager.zapperSpecialMove.transform.Find("Pylon2").gameObject;
		hammers.crank = Build.Sound("Crank");
		hammers.latch = Build.Sound("Latch");
		// The zapper's hitting part is a separate child collider tagged Zapper.
		Build.Tagged(Build.Obj("Hammer", manager.zapperSpecialMove, typeof(Collider)), "Zapper");

		manager.surgePylonsSpecialMove = SpecialMove("SurgePylons", typeof(SurgePylons));
		SurgePylons pylons = manager.surgePylonsSpecialMove.GetComponent<SurgePylons>();
		pylons.energySurge = surge;
		pylons.pylon1 = manager.surgePylonsSpecialMove.transform.Find("Pylon1").gameObject;
		pylons.pylon2 = manager.surgePylonsSpecialMove.transform.Find("Pylon2").gameObject;
		pylons.surgePylonsDown = Build.Sound("SurgePylonsDown");
		pylons.surgePylonsUp = Build.Sound("SurgePylonsUp");

		manager.neutraliserSpecialMove = SpecialMove("Neutraliser", typeof(Neutraliser));
		manager.neutraliserSpecialMove.GetComponent<Neutraliser>().energySurge = surge;
		NeutraliserShockwave wave = manager.neutraliserSpecialMove.AddComponent<NeutraliserShockwave>();
		wave.shockwave = Build.Obj("NeutraliserWave", manager.neutraliserSpecialMove, typeof(MeshRenderer));
		wave.speed = 0.2f;
		// This SoundScript exists only because SpecialMove called Build.Sounds on the move;
		// without that, hum would be null. The hum starts at once, loops, and plays at half
		// volume.
		SoundScript hum = manager.neutraliserSpecialMove.GetComponent<SoundScript>();
		hum.startClip = Build.Sound("NeutraliserHum");
		hum.startVolume = 0.5f;
		hum.instantStart = true;
		hum.startLoop = true;
	}

	/// <summary>A special move's template with its script, SpecialMoveInPlayScript, sound and two pylons (none on the neutraliser); it goes after ten seconds.</summary>
	static GameObject SpecialMove(string name, System.Type script)
	{
		GameObject move = Build.Prefab(name, script, typeof(SpecialMoveInPlayScript));
		Build.Sounds(move);
		Build.Anim(move, name + "Anim");
		Build.RemovedAfter(move, 10);
		// Build.At sets world positions. The pylons land at local x -3 and 3 only because the
		// template and the Prefabs root both sit at the origin unturned.
		if (script != typeof(Neutraliser))
		{
			Build.At(Build.Obj("Pylon1", move), -3, 0, 0);
			Build.At(Build.Obj("Pylon2", move), 3, 0, 0);
		}
		return move;
	}

	/// <summary>FieldZone's event: a mole under a totem firing five balls from its launcher.</summary>
	static GameObject FieldZoneMove(LevelManager manager)
	{
		GameObject move = Build.Prefab("FieldZoneEnvironmentMove");
		Build.Sounds(move);
		Build.Anim(move, "FieldZoneEnvironmentMoveIntroAnim", "FieldZoneEnvironmentMoveAnim");
		FieldZoneEnvironmentMove script = move.AddComponent<FieldZoneEnvironmentMove>();
		script.moleEmpty = Build.Obj("MoleEmpty", move);
		script.mole = Build.Obj("Mole", script.moleEmpty, typeof(MeshRenderer));
		// As with the pylons, world (0, 1, 0.5) equals the mole launcher's local offset only while
		// its parents stay at the origin.
		script.launcher = Build.At(Build.Obj("MoleLauncher", script.moleEmpty), 0, 1, 0.5f);
		script.ball = manager.ball;
		script.doublePointsBall = manager.doublePointsBall;
		script.energySurgeBall = manager.energySurgeBall;
		script.pop = Build.Sound("Pop");
		script.soil = Build.Sound("Soil");
		return move;
	}

	/// <summary>DesertZone's event: three comets, each leaving an energy surge with a crystal where it lands.</summary>
	static GameObject DesertZoneMove(GameObject crystal)
	{
		// This is a second surge template, separate from the arena surge. EnergySurgeScript
		// carries the crystal and bounds of -10 to 10 on x and z, inside the walls at ±10.5.
		GameObject surge = Surge("CometEnergySurge");
		EnergySurgeScript surgeScript = surge.AddComponent<EnergySurgeScript>();
		surgeScript.crystal = crystal;
		surgeScript.xMin = -10;
		surgeScript.xMax = 10;
		surgeScript.zMin = -10;
		surgeScript.zMax = 10;
		GameObject comet = Build.Prefab("Comet", typeof(Rigidbody), typeof(Collider), typeof(MeshRenderer), typeof(Comet));
		// The template's Rigidbody starts falling at 5 units a second.
		comet.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
		comet.GetComponent<Comet>().energySurge = surge;
		GameObject move = Build.Prefab("DesertZoneEnvironmentMove", typeof(DesertZoneEnvironmentMove));
		move.GetComponent<DesertZoneEnvironmentMove>().comet = comet;
		return move;
	}

	/// <summary>IceZone's event: three icebergs (tag Iceberg) rising at random places.</summary>
	static GameObject IceZoneMove()
	{
		GameObject move = Build.Prefab("IceZoneEnvironmentMove");
		Build.Sounds(move);
		Build.Anim(move, "IceZoneEnvironmentMoveAnim");
		IceZoneEnvironmentMove script = move.AddComponent<IceZoneEnvironmentMove>();
		// The three icebergs are children named "Iceberg1" to "Iceberg3", tagged Iceberg and
		// stored in the field as it is spelled.
		script.iceburgs = new GameObject[3];
		for (int i = 0; i < script.iceburgs.Length; i++)
			script.iceburgs[i] = Build.Tagged(Build.Obj("Iceberg" + (i + 1), move, typeof(Collider), typeof(MeshRenderer)), "Iceberg");
		script.iceberg = Build.Sound("Iceberg");
		return move;
	}

	/// <summary>RobotZone's event on one side: red, yellow and green lights, then an energy surge.</summary>
	static void RobotZoneMove(int number, float x, GameObject surge)
	{
		// The number keeps the two sides' names apart, and x puts each side's event on its own
		// wall. All three light groups start inactive.
		GameObject move = Build.At(Build.Obj("RobotZoneEnvironmentMove " + number, null), x, 0, 0);
		Build.Sounds(move);
		RobotZoneEnvironmentMove script = move.AddComponent<RobotZoneEnvironmentMove>();
		script.redLights = Build.Obj("RedLights", move);
		script.yellowLights = Build.Obj("YellowLights", move);
		script.greenLights = Build.Obj("GreenLights", move);
		script.redLights.SetActive(false);
		script.yellowLights.SetActive(false);
		script.greenLights.SetActive(false);
		script.energySurge = surge;
		script.beepSound = Build.Sound("Beep");
	}

	static void MusicSource(string name, GameObject parent)
	{
		GameObject source = Build.Obj(name, parent, typeof(AudioSource), typeof(MusicScript));
		MusicScript music = source.GetComponent<MusicScript>();
		music.musicFadeRate = 2;
		music.musicPitchRate = 2;
		// Only "MusicSource1" starts looping; the second source is set up with the same rates but
		// no loop.
		music.startLoop = name == "MusicSource1";
	}

	/// <summary>A side's crowd: CrowdManager with its sound and textures, and four figures with Crowd.</summary>
	static void Crowd(string name, float z)
	{
		GameObject stand = Build.At(Build.Obj(name, null), 0, 1, z);
		Build.Sounds(stand);
		CrowdManager manager = stand.AddComponent<CrowdManager>();
		manager.crowd = new GameObject[4];
		for (int i = 0; i < manager.crowd.Length; i++)
		{
			manager.crowd[i] = Build.Obj("CrowdFigure" + i, stand, typeof(MeshRenderer));
			// Local x is i * 2 - 3, giving -3, -1, 1 and 3, so the four figures are centred on
			// their stand.
			manager.crowd[i].transform.localPosition = new Vector3(i * 2 - 3, 0, 0);
			Build.Anim(manager.crowd[i], "CrowdNeutralAnim", "CrowdCheerAnim", "CrowdBooAnim");
			manager.crowd[i].AddComponent<Crowd>();
		}
		// Build.Texs names the four textures "CrowdTexture 0" to "CrowdTexture 3".
		manager.textures = Build.Texs("CrowdTexture", 4);
		manager.cheering = Build.Sound("Cheering", 4);
		manager.booing = Build.Sound("Booing", 4);
	}

	static void Stumps(string name, float z, string arena)
	{
		GameObject stumps = Build.At(Build.Obj(name, null), 0, 0, z);
		Build.Sounds(stumps);
		Build.Anim(stumps, "StumpsFall");
		Stumps script = stumps.AddComponent<Stumps>();
		script.stumpsOpen = Build.Sound("StumpsOpen");
		script.stumpsClose = Build.Sound("StumpsClose");
		// IceZone's stumps get an extra IceZoneStumps script on top of the Stumps script every
		// arena has.
		if (arena == "IceZone")
			stumps.AddComponent<IceZoneStumps>();
	}

	/// <summary>Each arena's moving texture and sky camera, the desert's crystals and floating rocks, and two kept objects.</summary>
	static void Scenery(string arena, GameObject crystal)
	{
		// Any arena name other than FieldZone, IceZone or DesertZone falls through to
		// "ConveyorBelt".
		string surface = arena == "FieldZone" ? "Clouds" : arena == "IceZone" ? "Water" : arena == "DesertZone" ? "Sandstorm" : "ConveyorBelt";
		Build.Obj(surface, null, typeof(MeshRenderer), typeof(MovingTexture)).GetComponent<MovingTexture>().offsetSpeed = 0.1f;
		Build.Obj("SkyBoxCamera", null, typeof(Camera), typeof(SkyBoxCamera)).GetComponent<SkyBoxCamera>().speed = 2;
		if (arena == "DesertZone")
		{
			for (int i = 0; i < 2; i++)
				Build.At(Build.Obj("CrystalCluster" + i, null, typeof(Crystal)), i * 14 - 7, 0, 4).GetComponent<Crystal>().crystal = crystal;
			GameObject rocks = Build.At(Build.Obj("FloatingRocks", null), 0, 6, -14);
			// The three rocks are children at local zero under "FloatingRocks" at (0, 6, -14).
			for (int i = 0; i < 3; i++)
				Build.Obj("Rock" + i, rocks, typeof(MeshRenderer), typeof(RotatingRocks));
		}
		Build.Obj("EventSystem", null, typeof(SingleInstance));
		Build.Obj("KeptAcrossScenes", null, typeof(DontDestroy));
	}
}
