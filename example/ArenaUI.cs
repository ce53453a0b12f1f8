// The host's part: the match UI prefabs (1PlayerUI, 2PlayerUI, pause, tutorial, milestone), built in
// code with blank placeholder art and sound.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The template "1PlayerUI" (players 1) or "2PlayerUI" (players 2): UIManager with one HUD per
	/// human player (the UI slot is playerNumber - 1), the added-time banner, the game-over panel,
	/// and the pause and tutorial prefabs it instantiates.
	/// </summary>
	static GameObject UIPrefab(int players)
	{
		// The template is named "1PlayerUI" or "2PlayerUI". Build.Anim makes the first clip
		// listed, "1PlayerUIPlayer1Wins", the default on both templates.
		GameObject ui = Build.Prefab(players + "PlayerUI", typeof(Canvas), typeof(UIManager));
		Build.Sounds(ui);
		Build.Anim(ui, "1PlayerUIPlayer1Wins", "1PlayerUIPlayer2Wins", "1PlayerUIDraw", "2PlayerUIPlayer1Wins", "2PlayerUIPlayer2Wins", "2PlayerUIDraw");
		UIManager manager = ui.GetComponent<UIManager>();
		manager.playerAmount = players;

		// Per-HUD arrays have one slot per player. gameOverButtons and leftAndRightButtons have
		// two slots per player, in pairs: HUD i uses slots 2i and 2i+1. With two players, Player
		// 2's right button is at slot 3.
		manager.timeLimitTexts = new Text[players];
		manager.player1ScoreImages = new RawImage[players];
		manager.player2ScoreImages = new RawImage[players];
		manager.player1Pics = new RawImage[players];
		manager.player2Pics = new RawImage[players];
		manager.player1ScoreTexts = new Text[players];
		manager.player2ScoreTexts = new Text[players];
		manager.countdowns = new RawImage[players];
		manager.energySurgeButtons = new Button[players];
		manager.energySurgeText = new Text[players];
		manager.specialMoveButtons = new Button[players];
		manager.specialMoveText = new Text[players];
		manager.winnerTexts = new Text[players];
		manager.gameOverButtons = new Button[players * 2];
		manager.pauseButtons = new Button[players];
		manager.leftAndRightButtons = new Button[players * 2];
		for (int i = 0; i < players; i++)
		{
			// HUD i is named "Player(i+1)HUD". Each HUD has its own copies of both players' score
			// images, pictures and score texts.
			GameObject hud = Build.Obj("Player" + (i + 1) + "HUD", ui);
			manager.timeLimitTexts[i] = Build.UI<Text>("TimeLimitText", hud);
			manager.player1ScoreImages[i] = Build.UI<RawImage>("Player1ScoreImage", hud);
			manager.player2ScoreImages[i] = Build.UI<RawImage>("Player2ScoreImage", hud);
			manager.player1Pics[i] = Build.UI<RawImage>("Player1Pic", hud);
			manager.player2Pics[i] = Build.UI<RawImage>("Player2Pic", hud);
			manager.player1ScoreTexts[i] = Build.UI<Text>("Player1ScoreText", hud);
			manager.player2ScoreTexts[i] = Build.UI<Text>("Player2ScoreText", hud);
			manager.countdowns[i] = Build.UI<RawImage>("Countdown", hud);
			manager.energySurgeButtons[i] = AnimatedButton("EnergySurgeButton", hud, "EnergySurgeButtonAnim");
			// Each label is a child of its button, so it goes with the button's object.
			manager.energySurgeText[i] = Build.UI<Text>("EnergySurgeText", manager.energySurgeButtons[i].gameObject);
			manager.specialMoveButtons[i] = AnimatedButton("SpecialMoveButton", hud, "SpecialMoveButtonAnim");
			manager.specialMoveText[i] = Build.UI<Text>("SpecialMoveText", manager.specialMoveButtons[i].gameObject);
			manager.winnerTexts[i] = Build.UI<Text>("WinnerText", hud);
			manager.gameOverButtons[i * 2] = Build.UI<Button>("RestartButton", hud);
			manager.gameOverButtons[i * 2 + 1] = Build.UI<Button>("MainMenuButton", hud);
			manager.pauseButtons[i] = Build.UI<Button>("PauseButton", hud);
			manager.leftAndRightButtons[i * 2] = Build.UI<Button>("LeftButton", hud);
			manager.leftAndRightButtons[i * 2 + 1] = Build.UI<Button>("RightButton", hud);
		}

		manager.keeperBallImage = Build.Tex("KeeperBallImage");
		manager.froBallImage = Build.Tex("FroBallImage");
		manager.solarBallImage = Build.Tex("SolarBallImage");
		manager.roboBallImage = Build.Tex("RoboBallImage");
		manager.keeperBallPic = Build.Tex("KeeperBallPic");
		manager.froBallPic = Build.Tex("FroBallPic");
		manager.solarBallPic = Build.Tex("SolarBallPic");
		manager.roboBallPic = Build.Tex("RoboBallPic");
		// The four countdown textures are stored in the order 3, 2, 1, Go.
		manager.introCountdowns = new Texture[] { Build.Tex("Countdown3"), Build.Tex("Countdown2"), Build.Tex("Countdown1"), Build.Tex("CountdownGo") };

		manager.addedTimeMultiBall = Build.Obj("AddedTimeMultiBall", ui);
		Build.Anim(manager.addedTimeMultiBall, "AddedTimeMultiBallAnim");
		// There is one number text per player, named "AddedTimeMultiBallNumber 0" upward.
		manager.addedTimeMultiBallNumbers = Build.UIs<Text>("AddedTimeMultiBallNumber", manager.addedTimeMultiBall, players);
		manager.gameOverPanel = Build.UI<Image>("GameOverPanel", ui);

		// Every UIPrefab call builds fresh pause and tutorial templates, so the 1-player and
		// 2-player UIs never share them.
		manager.pauseCanvas = PausePrefab();
		manager.tutorialCanvas = TutorialPrefab();
		// The second argument of each clip is its length in seconds.
		manager.normalBleep = Build.Sound("NormalBleep", 0.3f);
		manager.longBleep = Build.Sound("LongBleep", 0.8f);
		manager.addedTimeSound = Build.Sound("AddedTimeSound", 1.5f);
		manager.buttonSelect = Build.Sound("ButtonSelect", 0.2f);
		return ui;
	}

	/// <summary>A button whose Animation has one clip, its default, that shows or hides it.</summary>
	static Button AnimatedButton(string name, GameObject parent, string clip)
	{
		Button button = Build.UI<Button>(name, parent);
		Build.Anim(button.gameObject, clip);
		return button;
	}

	/// <summary>The pause menu template; the host's `send PauseCanvas(Clone) Destroy` ends PauseMenuOutro.</summary>
	static Canvas PausePrefab()
	{
		// Pause gets an Animator as well as Build.Sounds' AudioSource and SoundScript.
		GameObject pause = Build.Prefab("PauseCanvas", typeof(Canvas), typeof(Pause), typeof(Animator));
		Build.Sounds(pause);
		pause.GetComponent<Pause>().buttonSelect = Build.Sound("ButtonSelect", 0.2f);
		return pause.GetComponent<Canvas>();
	}

	/// <summary>The tutorial template: thirteen panels, the last one reached by skipping.</summary>
	static Canvas TutorialPrefab()
	{
		GameObject tutorial = Build.Prefab("TutorialCanvas", typeof(Canvas), typeof(Tutorial), typeof(MusicScript), typeof(AudioSource));
		Build.Anim(tutorial, "TutorialAnim");
		Tutorial script = tutorial.GetComponent<Tutorial>();
		// The panels are named "Panel 0" to "Panel 12". Thirteen slots are made in all.
		script.panel = new GameObject[13];
		for (int i = 0; i < script.panel.Length; i++)
			script.panel[i] = Build.Obj("Panel " + i, tutorial);
		// The tutorial keeps its own milestone template, separate from LevelManager's.
		script.milestoneCanvas = MilestonePrefab();
		script.select = Build.Sound("Select", 0.2f);
		return tutorial.GetComponent<Canvas>();
	}

	/// <summary>The milestone-unlock canvas template, milestones 0 to 4 as LevelManager and Tutorial number them.</summary>
	static Canvas MilestonePrefab()
	{
		GameObject canvas = Build.Prefab("MilestoneCanvas", typeof(Canvas), typeof(Milestone));
		Milestone milestone = canvas.GetComponent<Milestone>();
		milestone.milestonePic = Build.UI<Image>("MilestonePic", canvas);
		milestone.milestoneText = Build.UI<Text>("MilestoneText", canvas);
		// pics, texts and textSizes are parallel arrays of five, where slot k is milestone k, so
		// changing one needs the others changed too. For example, slot 2 pairs SolarBallMilestone
		// with the RoboBall-unlocked text at size 28.
		milestone.pics = new Sprite[] { Build.Pic("NinoLaVidaMilestone"), Build.Pic("FroBallMilestone"), Build.Pic("SolarBallMilestone"), Build.Pic("RoboBallMilestone"), Build.Pic("TwiceAsManyMilestone") };
		milestone.texts = new string[]
		{
			"Tutorial complete: FroBall unlocked",
			"FroBall beaten in the IceZone: SolarBall unlocked",
			"SolarBall beaten in the DesertZone: RoboBall unlocked",
			"RoboBall beaten in the RobotZone",
			"Won with twice as many goals"
		};
		milestone.textSizes = new int[] { 30, 28, 28, 30, 30 };
		return canvas.GetComponent<Canvas>();
	}
}
