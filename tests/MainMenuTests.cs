/*
 * Tests of the main menu that run text command scripts through Game.Run, Game.Again and Game.More,
 * then read the MainMenuScript on Canvas, the shared MatchSettings instance and PlayerPrefs. Run
 * starts a fresh game on a new prefs file seeded from a space-separated key=value string. Again
 * restarts on that same file, so settings saved by one launch can be checked in the next. More
 * keeps feeding commands to the game as it stands. Most scripts follow each menu send with a wait
 * long enough for the menu's transition, and the tests compare the numeric Menu.state they end in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu: settings, intro and start, setting up a match, back, options, milestones, credits, quit, the review-copy notice and the background play, played through the MainMenu scene as the example builds it.</summary>
public class MainMenuTests
{
	/// <summary>
	/// Prefs that mark the intro as already played, so a run skips the intro;
	/// TheIntroPlaysOnceThenTheMenuStartsByItself shows a second launch behaving this way.
	/// </summary>
	const string Started = "PlayIntro=1";

	/// <summary>
	/// Looked up again on every use, because each Run or Again resets the engine and builds a new
	/// scene, so a reference kept from an earlier run would point at old objects.
	/// </summary>
	static MainMenuScript Menu { get { return Game.Find<MainMenuScript>("Canvas"); } }
	/// <summary>
	/// The static MatchSettings instance that receives the menu's choices and lives on the
	/// GameSystem object.
	/// </summary>
	static MatchSettings Settings { get { return MatchSettings.gameSystemInstance; } }

	/// <summary>
	/// A first launch with no prefs must create the default keys. A second launch with saved values
	/// must keep them, and loading MainMenu again must neither duplicate GameSystem nor lose
	/// choices already made on it.
	/// </summary>
	[Fact]
	public void SettingsDefaultsAreWrittenOnceAndTheFirstGameSystemIsKept()
	{
		// No prefs argument, so the prefs file starts empty and any key read here was written by
		// the game during its first two frames.
		Game.Run("frames 2");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundEffects"));
		Assert.True(PlayerPrefs.HasKey("Wins") && PlayerPrefs.HasKey("TwiceAsManyMilestone"));

		// SetPlayerAmount 2 is sent before the reload so that the surviving GameSystem can be told
		// apart by playerAmount afterwards.
		Game.Run("frames 2; send GameSystem SetPlayerAmount 2; load MainMenu; frames 2", "Sound=0 Wins=5 TiltControls=1");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(5, PlayerPrefs.GetInt("Wins"));
		Assert.Equal(1, PlayerPrefs.GetInt("TiltControls"));
		// Exactly one GameSystem at the root after the second MainMenu load; together with
		// playerAmount 2 below, this shows the object from before the load was kept.
		Assert.Single(Engine.RootObjects, o => o.name == "GameSystem");
		Assert.Equal(2, Settings.playerAmount);
	}

	/// <summary>
	/// On a fresh prefs file the intro plays and PlayIntro is saved at once. StartGame then leads
	/// to state 1, and the next launch reaches state 1 without StartGame.
	/// </summary>
	[Fact]
	public void TheIntroPlaysOnceThenTheMenuStartsByItself()
	{
		Game.Run("frames 1");
		Assert.Equal("MainMenuIntro", Menu.GetComponent<Animation>().playing);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayIntro"));
		// The back button stays hidden while the intro runs and appears once state 1 is reached.
		Assert.False(Menu.backButton.gameObject.activeSelf);
		Game.More("send Canvas StartGame; wait 1");
		Assert.Equal(1f, Menu.state);
		Assert.True(Menu.backButton.gameObject.activeSelf);
		Assert.False(Program.Find("Canvas/Panel").activeSelf);

		// Again reuses the prefs file, where PlayIntro is now 1, so a one-second wait reaches
		// state 1 with player 1's pick (playerSelect 1) pending.
		Game.Again("wait 1");
		Assert.Equal(1f, Menu.state);
		Assert.Equal(1, Menu.playerSelect);
	}

	/// <summary>
	/// With no zone milestone, FieldZone is the background in each of eight runs. With
	/// FroBallMilestone, the pick must be FieldZone or IceZone, and IceZone must come up within 30
	/// runs.
	/// </summary>
	[Fact]
	public void TheBackgroundZoneIsPickedOnlyAmongUnlockedOnes()
	{
		for (int i = 0; i < 8; i++)
		{
			Game.Run("frames 1", Started);
			Assert.Equal("FieldZoneMenu(Clone)", Menu.newLevel.name);
		}
		bool other = false;
		// The loop ends at the first IceZone pick; the final assertion fails only if 30 runs in a
		// row pick FieldZone.
		for (int i = 0; i < 30 && !other; i++)
		{
			Game.Run("frames 1", "PlayIntro=1 FroBallMilestone=1");
			Assert.Contains(Menu.newLevel.name, new[] { "FieldZoneMenu(Clone)", "IceZoneMenu(Clone)" });
			other = Menu.newLevel.name == "IceZoneMenu(Clone)";
		}
		Assert.True(other);
	}

	/// <summary>
	/// Sound=0 saved before launch mutes both music sources and shows the sound toggle off.
	/// </summary>
	[Fact]
	public void SoundOffMutesBothMusicSources()
	{
		Game.Run("frames 2", "PlayIntro=1 Sound=0");
		Assert.True(Game.Find<AudioSource>("Music/MusicSource1").mute);
		Assert.True(Game.Find<AudioSource>("Music/MusicSource2").mute);
		Assert.False(Menu.soundToggle.isOn);
	}

	/// <summary>
	/// A full one-player setup, step by step: player amount, both characters, arena, time limit and
	/// difficulty. The prefs unlock every choice that is used.
	/// </summary>
	[Fact]
	public void OnePlayerMatchIsSetUpStepByStepAndSetPlayAsksForTheArena()
	{
		string output = Game.Run("wait 1; send Canvas SetPlayerAmount 1; wait 2; send Canvas SetPlayerCharacter SolarBall; wait 2;"
			+ " send Canvas SetPlayerCharacter KeeperBall; wait 2; send Canvas SetLevel DesertZone; wait 2; send Canvas SetTimeLimit 60; wait 2;"
			+ " send Canvas SetAIDifficulty Hard; wait 2", "PlayIntro=1 NinoLaVidaMilestone=1 FroBallMilestone=1 SolarBallMilestone=1");
		// State 0 is the play screen; previousState 5 is the step that Back returns to (compare
		// BackFromThePlayScreenReturnsToWhereItCameFrom).
		Assert.Equal(0f, Menu.state);
		Assert.Equal(5, Menu.previousState);
		// The time limit is stored as a float, hence 60f against the int 60 sent.
		Assert.Equal(new object[] { 1, "SolarBall", "KeeperBall", "DesertZone", 60f, "Hard" },
			new object[] { Settings.playerAmount, Settings.player1SelectedCharacter, Settings.player2SelectedCharacter, Settings.selectedLevel, Settings.selectedTimeLimit, Settings.aiDifficulty });
		Assert.NotNull(Program.Find("Player1Empty/MenuSolarBall(Clone)"));
		// The KeeperBall pick is previewed as the "Menu Nino La Vida" clone under the opponent's
		// empty.
		Assert.NotNull(Program.Find("Player2Empty/Menu Nino La Vida(Clone)"));
		Assert.DoesNotContain("Exception", output);

		// SetPlay loads the arena chosen earlier, reported in the output as a loaded scene.
		output = Game.More("send Canvas SetPlay; wait 3");
		Assert.Contains("scene DesertZone loaded", output);
	}

	/// <summary>
	/// With two players the time limit leads straight to the play screen. previousState is 4, no AI
	/// difficulty is set, and the first level image shows the multiplayer sprite.
	/// </summary>
	[Fact]
	public void TwoPlayersSkipTheDifficulty()
	{
		Game.Run("wait 1; send Canvas SetPlayerAmount 2; wait 2; send Canvas SetPlayerCharacter FroBall; wait 1;"
			+ " send Canvas SetPlayerCharacter KeeperBall; wait 2; send Canvas SetLevel FieldZone; wait 2; send Canvas SetTimeLimit 180; wait 2", Started);
		Assert.Equal(0f, Menu.state);
		Assert.Equal(4, Menu.previousState);
		Assert.Equal("MultiplayerLevel 0", Menu.levelImages[0].GetComponent<Image>().sprite.name);
		Assert.Null(Settings.aiDifficulty);
	}

	/// <summary>
	/// Each row gives the opponent, the milestones held, and the arena and difficulty that must
	/// follow. Picking that opponent skips the arena, time and difficulty steps: the play screen
	/// comes next with previousState 2 and a 120-second limit. For example, FroBall with only
	/// NinoLaVidaMilestone leads to IceZone on Easy.
	/// </summary>
	[Theory]
	[InlineData("KeeperBall", "", "FieldZone", "SuperEasy")]
	[InlineData("FroBall", "NinoLaVidaMilestone=1", "IceZone", "Easy")]
	[InlineData("SolarBall", "NinoLaVidaMilestone=1 FroBallMilestone=1", "DesertZone", "Medium")]
	[InlineData("RoboBall", "NinoLaVidaMilestone=1 FroBallMilestone=1 SolarBallMilestone=1", "RobotZone", "Hard")]
	public void ALockedOpponentLeadsStraightToThePlayScreen(string opponent, string unlocked, string level, string difficulty)
	{
		Game.Run("wait 1; send Canvas SetPlayerAmount 1; wait 2; send Canvas SetPlayerCharacter KeeperBall; wait 1;"
			+ " send Canvas SetPlayerCharacter " + opponent + "; wait 2", "PlayIntro=1 " + unlocked);
		Assert.Equal(0f, Menu.state);
		Assert.Equal(2, Menu.previousState);
		Assert.Equal(new object[] { level, 120f, difficulty }, new object[] { Settings.selectedLevel, Settings.selectedTimeLimit, Settings.aiDifficulty });
		Assert.Equal(level + "Menu(Clone)", Menu.newLevel.name);
		Assert.False(Menu.player1.activeSelf);
	}

	/// <summary>
	/// With NinoLaVida and SolarBall milestones but not FroBall, the enabled character buttons
	/// differ by mode. In one-player mode FroBall and RoboBall are enabled and SolarBall is not; in
	/// two-player mode only SolarBall is enabled.
	/// </summary>
	[Fact]
	public void CharacterButtonsFollowTheUnlockChainInOnePlayerModeAndOwnMilestonesInTwo()
	{
		const string prefs = "PlayIntro=1 NinoLaVidaMilestone=1 SolarBallMilestone=1";
		Game.Run("wait 1; send Canvas SetPlayerAmount 1; wait 2; send Canvas SetPlayerCharacter KeeperBall; wait 1", prefs);
		Assert.Equal(new[] { true, false, true }, new[] { Menu.froBallButton.interactable, Menu.solarBallButton.interactable, Menu.roboBallButton.interactable });
		Game.Run("wait 1; send Canvas SetPlayerAmount 2; wait 2; send Canvas SetPlayerCharacter KeeperBall; wait 1", prefs);
		Assert.Equal(new[] { false, true, false }, new[] { Menu.froBallButton.interactable, Menu.solarBallButton.interactable, Menu.roboBallButton.interactable });
	}

	/// <summary>
	/// Sixty Random picks must yield exactly Easy, Medium and Hard; the test fails on any other
	/// value or if one of the three never comes up.
	/// </summary>
	[Fact]
	public void RandomDifficultyIsEasyMediumOrHard()
	{
		Game.Run("frames 1");
		var seen = Enumerable.Range(0, 60).Select(i => { Settings.SetAIDifficulty("Random"); return Settings.aiDifficulty; }).Distinct().OrderBy(d => d);
		Assert.Equal(new[] { "Easy", "Hard", "Medium" }, seen);
	}

	/// <summary>
	/// A pick plays the preview's win animation and makes player 1's crowd cheer; 3.1 seconds later
	/// the preview is back to idle.
	/// </summary>
	[Fact]
	public void PicksShowThePreviewAndTheCrowdCheersBriefly()
	{
		Game.Run("wait 1; send Canvas SetPlayerAmount 1; wait 2; send Canvas SetPlayerCharacter KeeperBall; frames 2", Started);
		Animation preview = Program.Find("Player1Empty/Menu Nino La Vida(Clone)").GetComponent<Animation>();
		Assert.Equal("NinoLaVidaWin", preview.playing);
		Assert.Equal("CrowdCheerAnim", Game.Find<Animation>("Player1Crowd/CrowdFigure0").playing);
		Game.More("wait 3.1");
		Assert.Equal("NinoLaVidaIdle", preview.playing);
	}

	/// <summary>
	/// From the play screen, repeated Back steps through states 5, 4, 3 and 2 in turn, then clears
	/// the opponent's preview, then player 1's preview. The Pause/Back key does what SetBack does.
	/// </summary>
	[Fact]
	public void BackLeadsFromEachSetupStateToTheOneBefore()
	{
		const string prefs = "PlayIntro=1 NinoLaVidaMilestone=1";
		Game.Run("wait 1; send Canvas SetPlayerAmount 1; wait 2; send Canvas SetPlayerCharacter KeeperBall; wait 1; send Canvas SetPlayerCharacter KeeperBall; wait 2;"
			+ " send Canvas SetLevel FieldZone; wait 2; send Canvas SetTimeLimit 120; wait 2; send Canvas SetAIDifficulty Easy; wait 2", prefs);
		float[] expected = { 5, 4, 3, 2 };
		foreach (float state in expected)
		{
			Game.More("send Canvas SetBack; wait 2");
			Assert.Equal(state, Menu.state);
		}
		// At state 2 the opponent is being picked again (playerSelect 2), so its preview is
		// already gone.
		Assert.Equal(2, Menu.playerSelect);
		Assert.Null(Program.Find("Player2Empty/Menu Nino La Vida(Clone)"));
		Game.More("send Canvas SetBack; wait 1");
		Assert.Equal(1, Menu.playerSelect);
		Assert.Null(Program.Find("Player1Empty/Menu Nino La Vida(Clone)"));
		// The key press takes the menu from player 1's pick back to state 1, and the player 1
		// preview object shows again.
		Game.More("press Pause/Back; wait 2");
		Assert.Equal(1f, Menu.state);
		Assert.True(Menu.player1.activeSelf);
	}

	/// <summary>
	/// Back from the play screen returns to the state it came from: 4 after a two-player time-limit
	/// pick, 2 after a one-player opponent pick that skipped the later steps. The play button is
	/// hidden again.
	/// </summary>
	[Theory]
	[InlineData("wait 1; send Canvas SetPlayerAmount 2; wait 2; send Canvas SetPlayerCharacter KeeperBall; wait 1; send Canvas SetPlayerCharacter KeeperBall; wait 2; send Canvas SetLevel FieldZone; wait 2; send Canvas SetTimeLimit 60; wait 2", 4f)]
	[InlineData("wait 1; send Canvas SetPlayerAmount 1; wait 2; send Canvas SetPlayerCharacter KeeperBall; wait 1; send Canvas SetPlayerCharacter KeeperBall; wait 2", 2f)]
	public void BackFromThePlayScreenReturnsToWhereItCameFrom(string setup, float state)
	{
		Game.Run(setup, Started);
		Assert.Equal(0f, Menu.state);
		Game.More("send Canvas SetBack; wait 2");
		Assert.Equal(state, Menu.state);
		Assert.False(Menu.state0Button.gameObject.activeSelf);
	}

	/// <summary>
	/// Holding Pause/Back for two seconds steps back only once: from the opponent pick to player
	/// 1's pick at state 2, not on to state 1.
	/// </summary>
	[Fact]
	public void HoldingPauseBackStepsBackOnlyOnce()
	{
		Game.Run("wait 1; send Canvas SetPlayerAmount 1; wait 2; send Canvas SetPlayerCharacter KeeperBall; wait 1; hold Pause/Back 1; wait 2; hold Pause/Back 0; wait 1", Started);
		Assert.Equal(2f, Menu.state);
		Assert.Equal(1, Menu.playerSelect);
		Assert.Null(Program.Find("Player1Empty/Menu Nino La Vida(Clone)"));
	}

	/// <summary>
	/// The options toggles take effect at once and are saved. A restart keeps them, and switching
	/// sound and effects back on restores the music and the button sound.
	/// </summary>
	[Fact]
	public void OptionsToggleAndSaveTiltMusicAndSoundEffects()
	{
		Game.Run("wait 1; send Canvas SetOptions; wait 1", Started);
		Assert.Equal("ButtonSelect", Game.Find<AudioSource>("Canvas").clip.name);
		// The three toggles turn tilt on, music off and sound effects off. With effects off,
		// Canvas has no AudioSource at all, which the null check tests.
		Game.More("send Canvas ToggleTiltControls; send Canvas ToggleMusic; send Canvas ToggleSound; frames 1");
		Assert.Equal(7f, Menu.state);
		Assert.True(Menu.tiltControlsToggle.gameObject.activeSelf);
		Assert.True(Game.Find<AudioSource>("Music/MusicSource1").mute);
		Assert.Null(Game.Find<AudioSource>("Canvas"));
		Game.Again("wait 1");
		Assert.Null(Game.Find<AudioSource>("Canvas"));
		// Saved values in the order TiltControls, Sound, SoundEffects.
		Assert.Equal(new[] { 1, 0, 0 }, new[] { PlayerPrefs.GetInt("TiltControls"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("SoundEffects") });
		Assert.False(Menu.tiltControlsToggle.isOn && Menu.soundToggle.isOn);

		// ToggleMusic and ToggleSound here turn both back on, so the SetBack click is heard again
		// as ButtonSelect.
		Game.Again("wait 1; send Canvas ToggleMusic; send Canvas ToggleSound; send Canvas SetBack; wait 1");
		Assert.False(Game.Find<AudioSource>("Music/MusicSource2").mute);
		Assert.Equal("ButtonSelect", Game.Find<AudioSource>("Canvas").clip.name);
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("SoundEffects") });
	}

	/// <summary>
	/// The milestones page shows the saved statistics in order (wins, loses, draws, goals scored,
	/// goals conceded) and enables only the buttons of milestones held. Here that is FroBall alone.
	/// </summary>
	[Fact]
	public void MilestonesShowTheStatisticsAndOnlyUnlockedMilestones()
	{
		Game.Run("wait 1; send Canvas SetMilestone; wait 1", "PlayIntro=1 Wins=3 Loses=2 Draws=1 GoalsScored=17 GoalsConceded=11 FroBallMilestone=1");
		MilestonesPage page = Game.Find<MilestonesPage>("Canvas/MilestonesPanel");
		Assert.Equal(6f, Menu.state);
		Assert.Equal("3 2 1 17 11", string.Join(" ", new[] { page.winsText, page.losesText, page.drawsText, page.goalsScoredText, page.goalsConcededText }.Select(t => t.text)));
		Assert.Equal(new[] { false, true, false, false, false }, new[] { page.keeperBallMilestone, page.froBallMilestone, page.solarBallMilestone, page.roboBallMilestone, page.twiceAsManyMilestone }.Select(b => b.interactable));

		// The second milestones panel is state 6.2. Back returns to 6 and then to the main menu at
		// state 1.
		Game.More("send Canvas SetMilestone2; wait 1");
		Assert.Equal(6.2f, Menu.state);
		Assert.True(Menu.milestone2Panel.activeSelf);
		Game.More("send Canvas SetBack; wait 1");
		Assert.Equal(6f, Menu.state);
		Assert.False(Menu.milestone2Panel.activeSelf);
		Game.More("send Canvas SetBack; wait 1");
		Assert.Equal(1f, Menu.state);
		Assert.True(Menu.state1Logo.enabled);
	}

	/// <summary>
	/// Credits run at state 8: panel 1, then panel 2 after 7.5 seconds, then the credits canvas is
	/// removed and the menu returns to state 1.
	/// </summary>
	[Fact]
	public void CreditsShowEachPanelThenReturnToTheMenu()
	{
		Game.Run("wait 1; send Canvas SetCredits; wait 3", Started);
		Assert.Equal(8f, Menu.state);
		Assert.True(Program.Find("CreditsCanvas(Clone)/CreditsPanel1").activeSelf);
		Game.More("wait 7.5");
		Assert.False(Program.Find("CreditsCanvas(Clone)/CreditsPanel1").activeSelf);
		Assert.True(Program.Find("CreditsCanvas(Clone)/CreditsPanel2").activeSelf);
		Game.More("wait 20");
		Assert.Null(Program.Find("CreditsCanvas(Clone)"));
		Assert.Equal(1f, Menu.state);
	}

	/// <summary>
	/// Quit sets QuitRequested and prints the end message. The following frames command never
	/// appears in the output, so the script stops at the quit.
	/// </summary>
	[Fact]
	public void QuitEndsTheGame()
	{
		string output = Game.Run("wait 1; send Canvas Quit; frames 1", Started);
		Assert.True(Engine.QuitRequested);
		Assert.EndsWith("the game ends", output.Trim());
		Assert.DoesNotContain("> frames 1", output);
	}

	/// <summary>
	/// With ReviewCopy=1 saved, five seconds in, the time-left panel is gone and the time-up panel
	/// is shown.
	/// </summary>
	[Fact]
	public void TheReviewCopyIsPastItsDateWhateverIsSaved()
	{
		Game.Run("wait 5", "PlayIntro=1 ReviewCopy=1");
		Assert.Null(Program.Find("ReviewCopyCanvas/TimeLeftPanel"));
		Assert.True(Program.Find("ReviewCopyCanvas/TimeUpPanel").activeInHierarchy);
	}

	/// <summary>
	/// A background ball is served moving. The menu player follows it once it enters the trigger
	/// and lets go on contact. Two touches in the same moment raise the ball's speed only once, and
	/// the north wall removes the ball.
	/// </summary>
	[Fact]
	public void BackgroundBallsAreServedAndTheMenuPlayerFollowsThem()
	{
		Game.Run("wait 2.1", Started);
		GameObject ball = Game.Balls.First();
		Assert.NotEqual(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
		MenuAI ai = Program.Find("FieldZoneMenu(Clone)/Player 1").GetComponent<MenuAI>();
		// Entering the MenuAI trigger sets ballToFollow; half a second later the player has moved
		// off x = 0.
		Game.More("trigger \"FieldZoneMenu(Clone)/Player 1/MenuAITrigger\" \"" + ball.name + "\"; wait 0.5");
		Assert.Same(ball, ai.ballToFollow);
		Assert.NotEqual(0f, ai.transform.position.x);
		Game.More("collide \"FieldZoneMenu(Clone)/Player 1/MenuAICharacterCollider\" \"" + ball.name + "\"; frames 1");
		Assert.Null(ai.ballToFollow);

		MenuBalls script = ball.GetComponent<MenuBalls>();
		float speed = script.constantVelocity;
		// The wait of 1 lets the ball's speed-up apply again. The two collisions together add
		// speedIncreaseAmount just once.
		Game.More("wait 1; collide \"" + ball.name + "\" \"FieldZoneMenu(Clone)/Player 1/MenuAICharacterCollider\"; collide \"" + ball.name + "\" \"FieldZoneMenu(Clone)/Player 1/MenuAICharacterCollider\"; frames 1");
		Assert.Equal(speed + script.speedIncreaseAmount, script.constantVelocity);
		Game.More("collide \"" + ball.name + "\" \"FieldZoneMenu(Clone)/ColNorth\"; frames 1");
		// A destroyed object converts to false, so this checks that the north wall removed the
		// ball.
		Assert.False(ball);
	}
}
