// The host's part: the MainMenu scene, built in code with blank placeholder art and sound. The
// buttons' clicks and the animations' events are the host's `send` commands (send Canvas StartGame,
// send Canvas SetPlayerAmount 1, ...).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Runs as the MainMenu entry of Engine.Scenes. Engine.LoadScene first destroys the roots not
	/// kept on load, then calls this, then walks the roots with Awaken, so every field set here is
	/// already in place when that pass reaches the scripts.
	/// </summary>
	static void MainMenu()
	{
		Build.Obj("GameSystem", null, typeof(MatchSettings));
		GameObject music = Build.Obj("Music", null);
		// Both music sources hang under one Music object and get identical MusicScript settings
		// from MenuMusicSource.
		MenuMusicSource("MusicSource1", music);
		MenuMusicSource("MusicSource2", music);
		// Build.At is given 0, 6, -12: higher than the previews and crowds, and further back on z
		// than the previews at -4 and the crowds at 2.
		GameObject camera = Build.At(Build.Obj("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(CameraShake)), 0, 6, -12);
		Build.Anim(camera, "CameraTransition");

		// The four character models are built once and shared, so both previews below hold
		// references to these same objects. RoboBall passes null for its mouth, and MenuCharacter
		// then gives it only a body and eyes.
		GameObject keeperBall = MenuCharacter(Build.Prefab("Menu Nino La Vida"), "NinoLaVida", "NinoLaVidaEyes", "NinoLaVidaMouth");
		GameObject froBall = MenuCharacter(Build.Prefab("MenuFroBall"), "FroBall", "FroBallEyes", "FroBallMouth");
		GameObject solarBall = MenuCharacter(Build.Prefab("MenuSolarBall"), "SolarBall", "SolarBallEyes", "SolarBallMouth");
		GameObject roboBall = MenuCharacter(Build.Prefab("MenuRoboBall"), "RoboBall", "RoboBallEyes", null);
		foreach (string name in new[] { "Player1Empty", "Player2Empty" })
		{
			// Player1Empty goes to x -3 and Player2Empty to x 3, both at z -4, matching the sides
			// of the crowds at x -6 and 6.
			GameObject empty = Build.At(Build.Obj(name, null, typeof(MainMenuCharacterEmpty)), name == "Player1Empty" ? -3 : 3, 0, -4);
			MainMenuCharacterEmpty preview = empty.GetComponent<MainMenuCharacterEmpty>();
			preview.keeperBall = keeperBall;
			preview.froBall = froBall;
			preview.solarBall = solarBall;
			preview.roboBall = roboBall;
		}
		MenuCrowd("Player1Crowd", -6);
		MenuCrowd("Player2Crowd", 6);

		// MenuCanvas builds the object holding MainMenuScript; ReviewCanvas builds the separate
		// review notice.
		MenuCanvas();
		ReviewCanvas();
	}

	/// <summary>The menu's Canvas: MainMenuScript with every button, panel, picture, clip and zone it names.</summary>
	static void MenuCanvas()
	{
		// The host's send command looks objects up with GameObject.Find by name, so this object
		// must keep the name Canvas for commands such as send Canvas StartGame to reach
		// MainMenuScript.
		GameObject canvas = Build.Obj("Canvas", null, typeof(Canvas));
		Build.Sounds(canvas);
		// These are the clip names handed to Build.Anim for the Canvas. The stub Animation prints
		// an error and returns false for a name it does not hold, so any clip the menu plays on
		// this object has to appear in this list.
		Build.Anim(canvas, "MainMenuIntro", "LogoAnim", "MainMenuIcons", "LogoMoveAnim", "CharacterIcons", "LevelIcons",
			"TimeIcons", "DifficultyIcons", "PlayIcon", "MilestoneIcons", "OptionsIcons", "LoadingScreenIntro",
			"KeeperBallMilestoneIcons", "FroBallMilestoneIcons", "SolarBallMilestoneIcons", "RoboBallMilestoneIcons",
			"TwiceAsManyMilestoneIcons", "TestOptionsMinutesAnim", "TestOptionsMinutes2Anim", "TestOptionsDifficultyAnim",
			"TestOptionsLevelAnim");
		MainMenuScript menu = canvas.AddComponent<MainMenuScript>();
		// These pictures and the two quote texts are built but never stored in a MainMenuScript
		// field.
		foreach (string name in new[] { "Panel", "LanviRio", "CuriositySlogan" })
			Build.UI<Image>(name, canvas);
		Build.UI<Text>("Quote Text", canvas);
		Build.UI<Text>("Quote Text 2", canvas);

		// Back and Quit start shown and Play starts hidden, following the active flag passed to
		// MenuButton.
		menu.backButton = MenuButton("Back", canvas, true);
		menu.quitButton = MenuButton("Quit", canvas, true);
		menu.state0Button = MenuButton("Play", canvas, false);
		menu.state1Logo = Build.UI<Image>("Logo", canvas);
		// Only this state-1 row starts active; the rows for states 2 to 5 are built hidden.
		menu.state1Buttons = MenuButtons(canvas, true, "1 Player", "2 Players", "Milestones", "Options", "Credits");
		menu.state2Buttons = MenuButtons(canvas, false, "KeeperBallButton", "FroBallButton", "SolarBallButton", "RoboBallButton");
		// These four fields take the same Button objects as state2Buttons, by index. The order of
		// the names above therefore decides which field gets which button: index 0 is
		// KeeperBallButton and 3 is RoboBallButton.
		menu.keeperBallButton = menu.state2Buttons[0];
		menu.froBallButton = menu.state2Buttons[1];
		menu.solarBallButton = menu.state2Buttons[2];
		menu.roboBallButton = menu.state2Buttons[3];
		menu.state3Buttons = MenuButtons(canvas, false, "FieldZoneButton", "IceZoneButton", "DesertZoneButton", "RobotZoneButton");
		// levelImages is the same array object as state3Buttons, not a copy. FieldZoneButton at
		// index 0 has no field of its own; only the ice, desert and robot buttons do.
		menu.levelImages = menu.state3Buttons;
		menu.iceZoneButton = menu.state3Buttons[1];
		menu.desertZoneButton = menu.state3Buttons[2];
		menu.robotZoneButton = menu.state3Buttons[3];
		// Four pictures in each set, one per zone button above; the single-player and multiplayer
		// sets are separate.
		menu.singlePlayerLevelImages = Build.Pics("SinglePlayerLevel", 4);
		menu.multiplayerLevelImages = Build.Pics("MultiplayerLevel", 4);
		// There are five time choices and four difficulty choices, all built hidden.
		menu.state4Buttons = MenuButtons(canvas, false, "1 Minute", "2 Minutes", "3 Minutes", "4 Minutes", "5 Minutes");
		menu.state5Buttons = MenuButtons(canvas, false, "Easy", "Medium", "Hard", "Random");

		// The milestones panel and all five milestone pages start inactive, because
		// MilestonesPanel and MenuPanel deactivate them.
		menu.state6Panel = MilestonesPanel(canvas);
		menu.milestone1Panel = MenuPanel("KeeperBallMilestonePage", canvas);
		menu.milestone2Panel = MenuPanel("FroBallMilestonePage", canvas);
		menu.milestone3Panel = MenuPanel("SolarBallMilestonePage", canvas);
		menu.milestone4Panel = MenuPanel("RoboBallMilestonePage", canvas);
		menu.milestone5Panel = MenuPanel("TwiceAsManyMilestonePage", canvas);

		menu.tiltControlsToggle = MenuToggle("TiltControlsToggle", canvas);
		menu.soundToggle = MenuToggle("SoundToggle", canvas);
		menu.soundEffectsToggle = MenuToggle("SoundEffectsToggle", canvas);
		// The toggle array and the image array below share one order (tilt controls, sound, sound
		// effects), so index i of one pairs with index i of the other.
		menu.state7Toggles = new[] { menu.tiltControlsToggle, menu.soundToggle, menu.soundEffectsToggle };
		menu.tiltControlsImage = Build.UI<Image>("TiltControlsImage", canvas);
		menu.soundEffectsImage = Build.UI<Image>("SoundEffectsImage", canvas);
		// SoundImage, like the sound toggle, is reachable only through these arrays; no single
		// field names it.
		menu.state7Images = new[] { menu.tiltControlsImage, Build.UI<Image>("SoundImage", canvas), menu.soundEffectsImage };
		// The option images start as disabled components, while MenuToggle deactivates the
		// toggles' whole objects.
		foreach (Image image in menu.state7Images)
			image.enabled = false;

		// The credits Canvas comes from Build.Prefab as a template. The field takes a Canvas,
		// which is what CreditsPrefab returns.
		menu.creditsCanvas = CreditsPrefab();
		menu.fieldSkybox = Build.Mat("FieldSkybox");
		menu.iceSkybox = Build.Mat("IceSkybox");
		menu.desertSkybox = Build.Mat("DesertSkybox");
		// MenuBall fixes this order: it reads index 0 as smoke, and 1 to 4 as the field, ice,
		// desert and robot contact particles.
		ParticleSystem[] particles = { MenuParticles("Smoke"), MenuParticles("FieldZoneContactParticles"), MenuParticles("IceZoneContactParticles"),
			MenuParticles("DesertZoneContactParticles"), MenuParticles("RobotZoneContactParticles") };
		// MenuZone reads this order too: 0 is the plain ball, 1 the double-points ball and 2 the
		// energy-surge ball. All four zones share these same three ball templates.
		GameObject[] balls = { MenuBall("Sphere", particles), MenuBall("DoublePointsSphere", particles), MenuBall("EnergySurgeSphere", particles) };
		// The field zone passes the model Nino La Vida and the character KeeperBall. MenuZone maps
		// KeeperBall to the NinoLaVida part names, while the other zones use the character name
		// for both.
		menu.fieldZoneMenu = MenuZone("FieldZoneMenu", "Nino La Vida", "KeeperBall", balls);
		menu.iceZoneMenu = MenuZone("IceZoneMenu", "FroBall", "FroBall", balls);
		menu.desertZoneMenu = MenuZone("DesertZoneMenu", "SolarBall", "SolarBall", balls);
		menu.robotZoneMenu = MenuZone("RobotZoneMenu", "RoboBall", "RoboBall", balls);
		menu.mainMenuMusic = Build.Sound("MainMenuMusic", 60);
		menu.buttonSelect = Build.Sound("ButtonSelect", 0.25f);
	}

	/// <summary>The milestones panel (hidden): MilestonesPage with its five statistics and five milestone buttons.</summary>
	static GameObject MilestonesPanel(GameObject canvas)
	{
		GameObject panel = Build.Obj("MilestonesPanel", canvas, typeof(Image));
		MilestonesPage page = panel.AddComponent<MilestonesPage>();
		page.winsText = Build.UI<Text>("WinsText", panel);
		page.losesText = Build.UI<Text>("LosesText", panel);
		page.drawsText = Build.UI<Text>("DrawsText", panel);
		page.goalsScoredText = Build.UI<Text>("GoalsScoredText", panel);
		page.goalsConcededText = Build.UI<Text>("GoalsConcededText", panel);
		// The milestone buttons are created active, yet they are hidden along with their panel
		// until the panel is activated.
		page.keeperBallMilestone = MenuButton("KeeperBallMilestone", panel, true);
		page.froBallMilestone = MenuButton("FroBallMilestone", panel, true);
		page.solarBallMilestone = MenuButton("SolarBallMilestone", panel, true);
		page.roboBallMilestone = MenuButton("RoboBallMilestone", panel, true);
		page.twiceAsManyMilestone = MenuButton("TwiceAsManyMilestone", panel, true);
		// The panel is deactivated last, after its children exist, so they keep activeSelf true
		// and become active in the hierarchy once the panel is switched on.
		panel.SetActive(false);
		return panel;
	}

	/// <summary>The credits template: a Canvas with Credits showing its three panels in turn.</summary>
	static Canvas CreditsPrefab()
	{
		GameObject credits = Build.Prefab("CreditsCanvas", typeof(Canvas));
		Build.Anim(credits, "CreditsPanel", "CreditsOffScreen", "CreditsOnScreen");
		// Each credits panel starts hidden, and Credits receives them in the order 1, 2, 3.
		credits.AddComponent<Credits>().panel = new[] { MenuPanel("CreditsPanel1", credits), MenuPanel("CreditsPanel2", credits), MenuPanel("CreditsPanel3", credits) };
		// The menu's creditsCanvas field is a Canvas, so the method returns the component rather
		// than its GameObject.
		return credits.GetComponent<Canvas>();
	}

	/// <summary>The review-copy notice with its time-left and time-up panels.</summary>
	static void ReviewCanvas()
	{
		GameObject review = Build.Obj("ReviewCopyCanvas", null, typeof(Canvas));
		Build.Anim(review, "ReviewCanvasAnim");
		ReviewCopy copy = review.AddComponent<ReviewCopy>();
		// This code does not deactivate either panel, unlike the menu's pages; ReviewCopy is
		// handed both.
		copy.timeLeftPanel = Build.Obj("TimeLeftPanel", review, typeof(Image));
		copy.timeUpPanel = Build.Obj("TimeUpPanel", review, typeof(Image));
		// The OK button under the time-left panel is not stored in any field.
		MenuButton("OK", copy.timeLeftPanel, true);
	}

	/// <summary>A zone's background template: a MenuAI "Player 1" (model and character as MenuAI finds them), a MenuLauncher with the three balls, the walls.</summary>
	static GameObject MenuZone(string name, string model, string character, GameObject[] balls)
	{
		GameObject zone = Build.Prefab(name);
		GameObject player = Build.Obj("Player 1", zone);
		// The AI player sits at local z 8 and the launcher at z -8, just inside the north and
		// south colliders at z 10.5 and -10.5.
		player.transform.localPosition = new Vector3(0, 0.5f, 8);
		MenuAI ai = player.AddComponent<MenuAI>();
		// playerName takes the character name, which is KeeperBall for the field zone, not the
		// model name.
		ai.playerName = character;
		ai.froBallMovementDecay = 0.1f;
		// KeeperBall's parts are named NinoLaVida, while every other character names its own
		// parts. For example, FroBall gives FroBall, FroBallEyes and FroBallMouth, and RoboBall
		// gets eyes but no mouth.
		string prefix = character == "KeeperBall" ? "NinoLaVida" : character;
		MenuCharacter(Build.Obj(model, player), prefix, prefix + "Eyes", character == "RoboBall" ? null : prefix + "Mouth");
		// The player has two colliders: the trigger carries MenuAITrigger, and the character
		// collider carries MenuAICharacterCollider and the Player tag.
		Build.Obj("MenuAITrigger", player, typeof(Collider), typeof(MenuAITrigger));
		Build.Tagged(Build.Obj("MenuAICharacterCollider", player, typeof(Collider), typeof(MenuAICharacterCollider)), "Player");

		GameObject launcher = Build.Obj("MenuLauncher", zone, typeof(MenuLauncher));
		launcher.transform.localPosition = new Vector3(0, 0.5f, -8);
		MenuLauncher script = launcher.GetComponent<MenuLauncher>();
		script.ball = balls[0];
		script.doublePointsBall = balls[1];
		script.energySurgeBall = balls[2];

		// Only Wall and EscapeBoundary get tags; the north and south colliders are untagged.
		// EscapeBoundary lies 5 below the zone's origin.
		Build.Obj("ColNorth", zone, typeof(Collider)).transform.localPosition = new Vector3(0, 0.5f, 10.5f);
		Build.Obj("ColSouth", zone, typeof(Collider)).transform.localPosition = new Vector3(0, 0.5f, -10.5f);
		Build.Tagged(Build.Obj("Wall", zone, typeof(Collider)), "Environment").transform.localPosition = new Vector3(10.5f, 0.5f, 0);
		Build.Tagged(Build.Obj("EscapeBoundary", zone, typeof(Collider)), "EscapeBoundary").transform.localPosition = new Vector3(0, -5, 0);
		return zone;
	}

	/// <summary>A background ball template: tag Ball, MenuBalls with its speeds and particles (smoke, then the four zones' contact).</summary>
	static GameObject MenuBall(string name, ParticleSystem[] particles)
	{
		// The Ball tag is set on the template, and Engine.CloneObject copies tags, so every
		// instantiated ball is tagged Ball.
		GameObject ball = Build.Tagged(Build.Prefab(name, typeof(Rigidbody), typeof(MeshRenderer), typeof(TrailRenderer), typeof(Collider), typeof(MenuBalls)), "Ball");
		// The trail renderer starts switched off on the template.
		ball.GetComponent<TrailRenderer>().enabled = false;
		MenuBalls script = ball.GetComponent<MenuBalls>();
		script.minSpeed = 4;
		script.maxSpeed = 12;
		script.speedIncreaseAmount = 2;
		script.speedDecreaseAmount = 1;
		script.smoke = particles[0];
		script.fieldZoneContactParticles = particles[1];
		script.iceZoneContactParticles = particles[2];
		script.desertZoneContactParticles = particles[3];
		script.robotZoneContactParticles = particles[4];
		return ball;
	}

	/// <summary>A particle template that removes itself a second after it appears.</summary>
	static ParticleSystem MenuParticles(string name)
	{
		GameObject particles = Build.Prefab(name, typeof(ParticleSystem));
		Build.RemovedAfter(particles, 1);
		return particles.GetComponent<ParticleSystem>();
	}

	/// <summary>A character model: an Animation with its moods and a body, eyes and (unless null) mouth with Renderers.</summary>
	static GameObject MenuCharacter(GameObject model, string body, string eyes, string mouth)
	{
		// Every character, not only NinoLaVida, gets the same three NinoLaVida clip names.
		Build.Anim(model, "NinoLaVidaIdle", "NinoLaVidaWin", "NinoLaVidaLose");
		// A null part is skipped, which is how RoboBall ends up without a mouth.
		foreach (string part in new[] { body, eyes, mouth })
			if (part != null)
				Build.Obj(part, model, typeof(MeshRenderer));
		return model;
	}

	/// <summary>A side's crowd: CrowdManager with its sound, textures and four figures with Crowd.</summary>
	static void MenuCrowd(string name, float x)
	{
		GameObject stand = Build.At(Build.Obj(name, null), x, 1, 2);
		Build.Sounds(stand);
		CrowdManager manager = stand.AddComponent<CrowdManager>();
		// Four figures at local x i - 1.5, that is -1.5, -0.5, 0.5 and 1.5, centred on the stand.
		manager.crowd = new GameObject[4];
		for (int i = 0; i < manager.crowd.Length; i++)
		{
			manager.crowd[i] = Build.Obj("CrowdFigure" + i, stand, typeof(MeshRenderer), typeof(Crowd));
			manager.crowd[i].transform.localPosition = new Vector3(i - 1.5f, 0, 0);
			Build.Anim(manager.crowd[i], "CrowdNeutralAnim", "CrowdCheerAnim", "CrowdBooAnim");
		}
		manager.textures = Build.Texs("CrowdTexture", 3);
		manager.cheering = Build.Sound("Cheering", 4);
		manager.booing = Build.Sound("Booing", 4);
	}

	/// <summary>
	/// Builds one music source under parent; MainMenu calls this twice, so both sources start from
	/// the same fade rate, pitch rate, volume and looping.
	/// </summary>
	static void MenuMusicSource(string name, GameObject parent)
	{
		GameObject source = Build.Obj(name, parent, typeof(AudioSource), typeof(MusicScript));
		MusicScript music = source.GetComponent<MusicScript>();
		music.musicFadeRate = 2;
		music.musicPitchRate = 2;
		music.startVolume = 1;
		music.startLoop = true;
	}

	/// <summary>A button with its Image, shown or hidden.</summary>
	static Button MenuButton(string name, GameObject parent, bool active)
	{
		GameObject button = Build.Obj(name, parent, typeof(Image), typeof(Button));
		button.SetActive(active);
		return button.GetComponent<Button>();
	}

	/// <summary>
	/// Makes one button per name, in the same order and with the same active flag; an empty names
	/// array gives an empty result.
	/// </summary>
	static Button[] MenuButtons(GameObject parent, bool active, params string[] names)
	{
		Button[] buttons = new Button[names.Length];
		for (int i = 0; i < names.Length; i++)
			buttons[i] = MenuButton(names[i], parent, active);
		return buttons;
	}

	/// <summary>An option toggle, hidden until the options screen shows it.</summary>
	static Toggle MenuToggle(string name, GameObject parent)
	{
		Toggle toggle = Build.UI<Toggle>(name, parent);
		// This deactivates the toggle's whole GameObject, not just the Toggle component.
		toggle.gameObject.SetActive(false);
		return toggle;
	}

	/// <summary>A hidden panel with its Image.</summary>
	static GameObject MenuPanel(string name, GameObject parent)
	{
		GameObject panel = Build.Obj(name, parent, typeof(Image));
		panel.SetActive(false);
		return panel;
	}
}
