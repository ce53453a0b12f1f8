/*
 * Tests of a running match. Game.Match, or the local Countdown, sets up one through GameSystem
 * sends; collide, send, wait and frames commands then drive it, and the tests read LevelManager,
 * UIManager, ball scripts, crowds and audio sources. Until polls one frame at a time for a
 * condition, with a time cap, where an event comes on a timer or at random. Some tests call
 * LevelManager methods such as BallScored or NewBall directly to reach a case without waiting for
 * a random serve, then run a frame so the effects appear before the assertions.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A match: its start, serving, scoring, ball speed, arena events, the special balls' moves, crowds, sound and music, and scenery, played through the arenas as the example builds them.</summary>
public class MatchTests
{
	/// <summary>
	/// Default prefs. Without NinoLaVidaMilestone the first match shows the tutorial and serves
	/// nothing (see TheFirstMatchShowsTheTutorialInsteadOfServing), so most tests start from these.
	/// </summary>
	const string Unlocked = "PlayIntro=1 NinoLaVidaMilestone=1";

	static LevelManager Level { get { return Game.Level; } }

	/// <summary>
	/// Every root object with exactly this name, used to count clones such as "Smoke(Clone)".
	/// </summary>
	static GameObject[] Named(string name)
	{
		return Engine.RootObjects.Where(o => o.name == name).ToArray();
	}

	static bool Special(string ball)
	{
		// Matched by prefix, so both a ball's name ("ZapperSphere(Clone)") and its move's name
		// ("Zapper(Clone)") count as special.
		return ball.StartsWith("Zapper") || ball.StartsWith("SurgePylons") || ball.StartsWith("Neutraliser");
	}

	/// <summary>Runs frames until done holds, at most that many seconds of game time.</summary>
	static void Until(Func<bool> done, float seconds)
	{
		// Up to seconds × 50 single frames, one frame counted as a fiftieth of a second, e.g. 31
		// seconds allows 1550 frames. The loop stops as soon as done holds, and the assertion
		// fails the test if it never does.
		for (int i = 0; i < seconds * 50 && !done(); i++)
			Game.More("frames 1");
		Assert.True(done());
	}

	/// <summary>The first ball in play, waiting for one to be served and started.</summary>
	static GameObject Ball()
	{
		// Waits up to 8 seconds for a serve, then runs one more frame before returning the first
		// ball found by name.
		Until(() => Game.Balls.Length > 0, 8);
		Game.More("frames 1");
		return GameObject.Find(Game.Balls[0].name);
	}

	static string Collide(GameObject ball, string other)
	{
		// Names are quoted because they hold spaces and paths. The extra frame lets the collision
		// handlers finish before the caller asserts.
		return Game.More("collide \"" + ball.name + "\" \"" + other + "\"; frames 1");
	}

	/// <summary>A match set up through MatchSettings and loaded, its countdown still running.</summary>
	static string Countdown(int players, string level, string prefs = Unlocked)
	{
		// The same setup as Game.Match but without CountdownFinished, so the match stays at state
		// 0 with its timer full.
		return Game.Run("frames 1; send GameSystem SetPlayerAmount " + players + "; send GameSystem SetPlayer1Character KeeperBall; send GameSystem SetPlayer2Character KeeperBall"
			+ "; send GameSystem SetLevel " + level + "; send GameSystem SetTimeLimit 60; send GameSystem SetAIDifficulty Medium; send GameSystem LoadLevel; frames 1; wait 1.2", prefs);
	}

	static string Match(string level, int seconds = 60, string prefs = Unlocked)
	{
		// One player, KeeperBall against KeeperBall, on Medium, played up to the countdown's end.
		return Game.Match(1, "KeeperBall", "KeeperBall", level, seconds, "Medium", prefs);
	}

	static AudioSource Source(string path)
	{
		return Game.Find<AudioSource>(path);
	}

	// Match start: UI, camera, players, countdown, tutorial and the time limit's steps.

	[Theory]
	[InlineData(1, "RobotZone", false, 0f)]
	[InlineData(2, "FieldZone", true, 7.5f)]
	[InlineData(2, "DesertZone", true, 7.5f)]
	[InlineData(2, "IceZone", true, 10f)]
	public void MatchStartSetsUpTheUiCameraPlayersAndTimerThenServes(int players, string arena, bool orthographic, float size)
	{
		// Each row gives players and arena, plus the camera's expected projection and orthographic
		// size. One player gets a perspective camera at 65° and an AI opponent; two players get an
		// orthographic camera and a second PlayerControl.
		string output = Game.Match(players, "FroBall", "RoboBall", arena);
		UIManager ui = Game.Find<UIManager>(players + "PlayerUI(Clone)");
		// The UI clone is named after the player count and must be the one LevelManager uses.
		Assert.Same(ui, Level.uiManager);
		// One time-limit text per player.
		Assert.Equal(players, ui.timeLimitTexts.Length);
		Assert.Equal("FroBallImage", ui.player1ScoreImages[0].texture.name);
		Assert.Equal("RoboBallPic", ui.player2Pics[0].texture.name);

		Camera camera = Game.Find<Camera>("Main Camera");
		Assert.Equal(orthographic, camera.orthographic);
		if (orthographic)
			Assert.Equal(size, camera.orthographicSize);
		else
			Assert.Equal(65f, camera.fieldOfView);

		Assert.NotNull(Program.Find("Player 1/FroBall(Clone)"));
		Assert.NotNull(Program.Find("Player 2/RoboBall(Clone)"));
		GameObject player2 = Program.Find("Player 2");
		Assert.Equal(players == 2, player2.GetComponent<PlayerControl>() != null);
		Assert.Equal(players == 1, player2.GetComponent<AIControl>() != null);
		// The medium AI trigger exists only when the second player is the AI.
		Assert.Equal(players == 1, GameObject.Find("AITriggerMedium") != null);

		// The countdown has just ended, so the timer has barely started falling from 60 and the
		// first ball is already counted.
		Assert.InRange(Level.timer, 59.9f, 60f);
		Assert.Equal("60", ui.timeLimitTexts[players - 1].text);
		Assert.Equal(1, Level.state);
		Assert.Equal(1, Level.ballCount);
		Assert.DoesNotContain("Exception", output);
		Game.More("wait 2");
		Assert.Single(Game.Balls);
		// Two seconds later the time text reads 58 and exactly one ball is in play.
		Assert.Equal("58", ui.timeLimitTexts[0].text);
	}

	/// <summary>
	/// IceZone loaded directly, with no GameSystem choices. Its UI and FroBall energy meter still
	/// come up from the player's own fields, and saved tilt controls hide the left and right
	/// buttons.
	/// </summary>
	[Fact]
	public void AnArenaOpenedWithoutGameSystemSetsUpItsUiAndMeterFromTheInspector()
	{
		// A run that quits at once, only to create the prefs file with TiltControls=1 and point
		// the engine at it.
		Game.Run("quit", Unlocked + " TiltControls=1");
		Engine.Reset();
		Engine.LoadScene("IceZone");
		// Set before any frame runs, as the scene itself would hold it, so setup reads FroBall.
		Game.Find<PlayerControl>("Player 1").playerName = "FroBall";
		Game.More("wait 0.2");
		UIManager ui = Game.Find<UIManager>("1PlayerUI(Clone)");
		Assert.All(ui.leftAndRightButtons, b => Assert.False(b.gameObject.activeSelf));
		Assert.False(ui.addedTimeMultiBall.activeSelf);
		PlayerControl player = Game.Find<PlayerControl>("Player 1");
		Assert.Same(player.froBallEnergyAmount, player.energyRend.material.mainTexture);
	}

	/// <summary>
	/// During the countdown, ContinueCountdowns advances the countdown texture and CountdownBleep
	/// picks the bleep. CountdownFinished removes the countdown image, starts play and serves the
	/// first ball.
	/// </summary>
	[Fact]
	public void TheCountdownShowsItsTexturesInTurnBleepsAndItsEndServesTheFirstBall()
	{
		Countdown(1, "IceZone");
		UIManager ui = Game.Find<UIManager>("1PlayerUI(Clone)");
		Assert.Equal(0, Level.state);
		Assert.Equal(60f, Level.timer);
		// Two ContinueCountdowns move the texture on to Countdown2; bleep 1 is the normal bleep at
		// half volume.
		Game.More("send 1PlayerUI(Clone) ContinueCountdowns; send 1PlayerUI(Clone) ContinueCountdowns; send 1PlayerUI(Clone) CountdownBleep 1");
		Assert.Equal("Countdown2", ui.countdowns[0].texture.name);
		AudioSource sound = ui.GetComponent<AudioSource>();
		Assert.Equal(new object[] { "NormalBleep", 0.5f, true }, new object[] { sound.clip.name, sound.volume, sound.isPlaying });
		Game.More("send 1PlayerUI(Clone) CountdownBleep 2");
		Assert.Equal("LongBleep", sound.clip.name);
		// No ball is counted before the countdown ends.
		Assert.Equal(0, Level.ballCount);

		Game.More("send 1PlayerUI(Clone) CountdownFinished; frames 1");
		// The countdown's RawImage component is gone, not just hidden.
		Assert.Null(Program.Find("1PlayerUI(Clone)/Player1HUD/Countdown").GetComponent<RawImage>());
		Assert.Equal(1, Level.state);
		Assert.Equal(1, Level.ballCount);
		Assert.True(Level.timer < 60f);
	}

	[Fact]
	public void TheFirstMatchShowsTheTutorialInsteadOfServing()
	{
		// Prefs without NinoLaVidaMilestone: the countdown's end brings the tutorial, and after
		// five seconds nothing is served and the timer has not moved.
		Countdown(1, "FieldZone", "PlayIntro=1");
		Game.More("send 1PlayerUI(Clone) CountdownFinished; wait 5");
		Assert.Single(Named("TutorialCanvas(Clone)"));
		Assert.Equal(0, Level.state);
		Assert.Equal(0, Level.ballCount);
		Assert.Empty(Game.Balls);
		Assert.Equal(60f, Level.timer);
	}

	[Theory]
	[InlineData(60, 30f, 20f, 0.2f, 5f, 187.5f)]
	[InlineData(120, 60f, 40f, 0.2f, 5f, 187.5f)]
	[InlineData(180, 60f, 60f, 0.15f, 2.5f, 93.25f)]
	[InlineData(240, 80f, 80f, 0.15f, 2.5f, 93.25f)]
	[InlineData(300, 75f, 100f, 0.1f, 1.5f, 63f)]
	[InlineData(90, 10f, 7f, 0.2f, 5f, 187.5f)]
	public void TheTimeLimitSetsTheEventAndIntervalSteps(int seconds, float environment, float interval, float pitch, float minSpeed, float force)
	{
		// Each row gives the limit in seconds, then the expected increments for arena events, the
		// serve-interval step, music pitch, minimum ball speed and launcher force. For example, 60
		// seconds gives an event every 30 seconds and an interval step every 20. The two timers
		// hold absolute times, so minus Time.time they must lie within 0.1 seconds below the
		// increment, set just after play began.
		Match("FieldZone", seconds);
		Assert.Equal(new[] { environment, interval, pitch, minSpeed, force },
			new[] { Level.environmentMoveTimerIncrement, Level.ballIntervalIncrementAmount, Level.pitchIncrement, Level.minBallSpeedIncrement, Level.launcherForceIncrement });
		Assert.Equal(seconds.ToString(), Level.uiManager.timeLimitTexts[0].text);
		Assert.InRange(Level.environmentMoveTimer - Time.time, environment - 0.1f, environment);
		Assert.InRange(Level.ballIntervalIncrement - Time.time, interval - 0.1f, interval);
	}

	// Serving balls.

	[Fact]
	public void BallsAreServedFromTheLaunchersUpToTheLimitWithAShrinkingInterval()
	{
		// FieldZone serves every 6 seconds at first. After 30 seconds five balls are in play and
		// the interval has dropped to 5; ten more seconds add none, as five is the limit here.
		Match("FieldZone");
		Assert.Equal(6f, Level.ballInterval);
		Game.More("wait 30");
		Assert.Equal(5, Level.ballCount);
		Assert.Equal(5, Game.Balls.Length);
		Assert.Equal(5f, Level.ballInterval);
		float[] turns = Level.launchers.Select(l => l.transform.localEulerAngles.y).ToArray();
		// Launcher 0 faces 0° or 315–345° and launcher 1 faces 0° or 15–45°. The 0.01 margin
		// absorbs float error at the ends.
		Assert.True(turns[0] == 0 || (turns[0] >= 315 - 0.01f && turns[0] <= 345 + 0.01f), "launcher 0 at " + turns[0]);
		Assert.True(turns[1] == 0 || (turns[1] >= 15 - 0.01f && turns[1] <= 45 + 0.01f), "launcher 1 at " + turns[1]);
		// At least one launcher plays its animation backwards (speed −1), closing after a serve.
		Assert.Contains(Level.launchers, l => l.GetComponent<Animation>().playing == "FieldZoneLauncher" && l.GetComponent<Animation>()["FieldZoneLauncher"].speed == -1);
		Game.More("wait 10");
		Assert.Equal(5, Game.Balls.Length);
	}

	/// <summary>Many serves before play, as CountdownFinished starts the first: the plain share of ball types by arena, one special ball only.</summary>
	[Theory]
	[InlineData("FieldZone", 240, 360)]
	[InlineData("RobotZone", 360, 480)]
	public void BallTypesFollowTheArenaAndOnlyOneSpecialBallIsServed(string arena, int least, int most)
	{
		// Six hundred NewBall calls started during the countdown are all served within 1.6
		// seconds. Exactly one of them may be special. DoublePoints and EnergySurge balls make up
		// 240–360 of 600 (40–60%) in FieldZone and 360–480 (60–80%) in RobotZone.
		Countdown(1, arena);
		for (int i = 0; i < 600; i++)
			Level.StartCoroutine(Level.NewBall(false));
		Game.More("wait 1.6");
		string[] names = Game.Balls.Select(b => b.name).ToArray();
		Assert.Equal(600, names.Length);
		Assert.Single(names, Special);
		Assert.True(Level.specialMoveInPlay);
		Assert.InRange(names.Count(n => n == "DoublePointsSphere(Clone)" || n == "EnergySurgeSphere(Clone)"), least, most);
		Assert.InRange(Level.launchers[0].transform.localEulerAngles.y, 315 - 0.01f, 345 + 0.01f);
		Assert.InRange(Level.launchers[1].transform.localEulerAngles.y, 15 - 0.01f, 45 + 0.01f);
	}

	[Fact]
	public void DesertFansSpinUpForAServeAndStopOnceTheBallIsOut()
	{
		// DesertZone's limit is 15 balls. One fan spins up with FanStart before any ball appears
		// and loops FanSustain after 1.1 seconds. Once the ball is out, every fan returns to state
		// 0 and plays FanStop.
		Match("DesertZone");
		Assert.Equal(15, Level.ballLimit);
		FanScript[] fans = Level.launchers.Select(l => l.transform.Find("FanPoint").GetComponent<FanScript>()).ToArray();
		FanScript fan = Assert.Single(fans, f => f.state == 1);
		Assert.Equal("FanStart", fan.GetComponent<AudioSource>().clip.name);
		Assert.Empty(Game.Balls);
		Game.More("wait 1.1");
		Assert.Equal("FanSustain", fan.GetComponent<AudioSource>().clip.name);
		Assert.True(fan.GetComponent<AudioSource>().loop);
		Game.More("wait 0.5");
		Assert.Single(Game.Balls);
		Assert.All(fans, f => Assert.Equal(0, f.state));
		Assert.Equal("FanStop", fan.GetComponent<AudioSource>().clip.name);
	}

	// Scoring.

	[Fact]
	public void AServedBallScoresByItsTypeAtEitherEndAndCountsTheGoal()
	{
		// A ball reaching the south end scores for player 1 and counts GoalsScored; the north end
		// scores for player 2 and counts GoalsConceded. Either end removes the ball and leaves
		// smoke, which is gone 1.1 seconds later. A DoublePoints ball counts 2 and others count 1.
		Match("FieldZone");
		GameObject ball = Ball();
		int points = ball.name == "DoublePointsSphere(Clone)" ? 2 : 1;
		Collide(ball, "ColSouth");
		Assert.False(ball);
		Assert.Equal(points, Level.player1Score);
		Assert.Equal(points.ToString(), Level.uiManager.player1ScoreTexts[0].text);
		Assert.Equal(1, PlayerPrefs.GetInt("GoalsScored"));
		Assert.Single(Named("Smoke(Clone)"));
		Assert.Equal(1, Level.ballCount);

		ball = Ball();
		points = ball.name == "DoublePointsSphere(Clone)" ? 2 : 1;
		Collide(ball, "ColNorth");
		Assert.Equal(points, Level.player2Score);
		Assert.Equal(points.ToString(), Level.uiManager.player2ScoreTexts[0].text);
		Assert.Equal(1, PlayerPrefs.GetInt("GoalsConceded"));
		Game.More("wait 1.1");
		Assert.Empty(Named("Smoke(Clone)"));
	}

	[Theory]
	[InlineData(1, "Sphere(Clone)", 1, "")]
	[InlineData(2, "DoublePointsSphere(Clone)", 2, "")]
	[InlineData(1, "EnergySurgeSphere(Clone)", 1, "")]
	[InlineData(2, "EnergySurgeSphere(Clone)", 1, "")]
	[InlineData(2, "ZapperSphere(Clone)", 1, "Zapper(Clone)")]
	[InlineData(1, "SurgePylonsSphere(Clone)", 1, "SurgePylons(Clone)")]
	[InlineData(2, "NeutraliserSphere(Clone)", 1, "Neutraliser(Clone)")]
	public void EachBallTypeScoresItsPointsAndEffects(int player, string ball, int points, string move)
	{
		Match("IceZone");
		Animation stumps = Program.Find("Player" + player + "Stumps").GetComponent<Animation>();
		// Each row gives the scorer, the ball, the points and the move it spawns. The ball is
		// scored directly and one frame lets the effects appear. An EnergySurge ball adds one
		// surge to the scorer's control; with player 2 in a one-player match that is the AI.
		Level.BallScored(player, ball);
		Game.More("frames 1");
		Assert.Equal(points, player == 1 ? Level.player1Score : Level.player2Score);
		Assert.Equal(0, player == 1 ? Level.player2Score : Level.player1Score);
		Assert.Equal(1, PlayerPrefs.GetInt(player == 1 ? "GoalsScored" : "GoalsConceded"));
		Assert.Equal(ball.StartsWith("EnergySurge") ? 1 : 0, player == 1 ? Level.player1Control.energySurgeAmount : Level.aiControl.energySurgeAmount);
		// The scorer's stumps animation plays once, and only for a ball that spawns a move.
		Assert.Equal(move == "" ? 0 : 1, stumps.plays);
		if (move != "")
		{
			GameObject spawned = Assert.Single(Named(move));
			// The move appears on the opposing side: z = 8 for player 1, −8 for player 2. The
			// scorer's crowd cheers (state 2).
			Assert.Equal(player == 1 ? 8f : -8f, spawned.transform.position.z);
			Assert.Equal(2, Program.Find("Player" + player + "Crowd/CrowdFigure0").GetComponent<Crowd>().state);
		}
	}

	[Fact]
	public void TheNeutraliserHoldsTheOpponentToOnePlainPointUntilItsMoveFinishes()
	{
		// Player 1's Neutraliser holds player 2's goals to one point each and spawns no Zapper.
		// Player 1: 1 + 2 = 3. Player 2: 1 for the DoublePoints ball and 1 for the Zapper = 2.
		// Once SpecialMoveFinished ends the move, a DoublePoints ball counts 2 again: 2 + 2 = 4.
		Match("FieldZone");
		Level.BallScored(1, "NeutraliserSphere(Clone)");
		Level.BallScored(2, "DoublePointsSphere(Clone)");
		Level.BallScored(2, "ZapperSphere(Clone)");
		Level.BallScored(1, "DoublePointsSphere(Clone)");
		Game.More("frames 1");
		Assert.Equal(3, Level.player1Score);
		Assert.Equal(2, Level.player2Score);
		Assert.Empty(Named("Zapper(Clone)"));
		// Player 2's two goals still count in GoalsConceded, though held to a point each.
		Assert.Equal(2, PlayerPrefs.GetInt("GoalsConceded"));

		Game.More("send Neutraliser(Clone) SpecialMoveFinished");
		Assert.False(Level.player1NeutraliserInPlay);
		Level.BallScored(2, "DoublePointsSphere(Clone)");
		Assert.Equal(4, Level.player2Score);
	}

	[Fact]
	public void TheEscapeBoundaryAndTheZapperRemoveABallAndLowerTheCount()
	{
		// The escape boundary removes a ball with smoke and no score. A Zapper's hammer also
		// removes a ball and lowers ballCount by one.
		Match("DesertZone");
		GameObject ball = Ball();
		Collide(ball, "EscapeBoundary");
		Assert.False(ball);
		Assert.Equal(0, Level.ballCount);
		Assert.Single(Named("Smoke(Clone)"));
		Assert.Equal(0, Level.player1Score + Level.player2Score);

		// Scoring a Zapper directly puts the Zapper and its Hammer in the arena for the collision
		// below.
		Level.BallScored(1, "ZapperSphere(Clone)");
		ball = Ball();
		int count = Level.ballCount;
		Collide(ball, "Zapper(Clone)/Hammer");
		Assert.False(ball);
		Assert.Equal(count - 1, Level.ballCount);
	}

	// Ball speed, trail and contact effects.

	[Fact]
	public void ABallKeepsItsSpeedAndSpeedsUpAtMostOnceASecondOnPlayerHitsUpToATrail()
	{
		// A hit straight after the serve keeps the speed. After a second's pause a hit adds 2, and
		// a second hit at once adds nothing. From any start in 4–6, three more +2 hits a second
		// apart reach 12, FieldZone's top speed, and only then is the trail on.
		Match("FieldZone");
		GameObject ball = Ball();
		Rigidbody body = ball.GetComponent<Rigidbody>();
		float speed = body.velocity.magnitude;
		Assert.InRange(speed, 4f, 6f);
		Collide(ball, "Player 1/Nino La Vida(Clone)");
		Assert.Equal(speed, body.velocity.magnitude, 3);
		Assert.Equal("KeeperBallHit", ball.GetComponent<AudioSource>().clip.name);

		Game.More("wait 1");
		Collide(ball, "Player 1/Nino La Vida(Clone)");
		Collide(ball, "Player 1/Nino La Vida(Clone)");
		Assert.Equal(speed + 2, body.velocity.magnitude, 3);
		for (int i = 0; i < 3; i++)
		{
			Assert.False(ball.GetComponent<TrailRenderer>().enabled);
			Game.More("wait 1");
			Collide(ball, "Player 1/Nino La Vida(Clone)");
		}
		Assert.Equal(12f, body.velocity.magnitude, 3);
		Assert.True(ball.GetComponent<TrailRenderer>().enabled);
	}

	[Theory]
	[InlineData("FieldZone", 12f, 1.25f, false)]
	[InlineData("IceZone", 15f, 0.55f, true)]
	[InlineData("DesertZone", 12f, 0.2f, false)]
	[InlineData("RobotZone", 12f, 0.2f, true)]
	public void TheArenaSetsTheBallsTopSpeedColourAndContactEffects(string arena, float top, float knock, bool lit)
	{
		Match(arena);
		GameObject ball = Ball();
		Collide(ball, "Environment/WallEast");
		Assert.Empty(Named(arena + "ContactParticles(Clone)"));

		Collide(ball, "Prefabs/EnergySurge");
		Assert.Equal(top, ball.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.True(ball.GetComponent<TrailRenderer>().enabled);
		Collide(ball, "Environment/WallEast");
		Assert.Single(Named(arena + "ContactParticles(Clone)"));
		AudioSource sound = ball.GetComponent<AudioSource>();
		Assert.Equal(new object[] { arena + "Knock", knock }, new object[] { sound.clip.name, sound.volume });

		Material material = ball.GetComponent<Renderer>().material;
		// Lit arenas use the self-illuminated shader and a colour per ball type; others use
		// Standard and white.
		Assert.Equal(lit ? "Legacy Shaders/Self-Illumin/Diffuse" : "Standard", material.shader.name);
		string[] colours = { "Sphere 0.75 0.75 0.75", "DoublePointsSphere 0.75 0 0.75", "EnergySurgeSphere 0.75 0.75 0", "NeutraliserSphere 0 0.75 0", "SurgePylonsSphere 0 0 0.75", "ZapperSphere 0.75 0 0" };
		string colour = string.Join(" ", new[] { material.color.r, material.color.g, material.color.b }.Select(v => v.ToString(CultureInfo.InvariantCulture)));
		// The expected text is the ball's type plus its r g b. For example, a lit
		// "ZapperSphere(Clone)" must read "ZapperSphere 0.75 0 0", and an unlit one "ZapperSphere
		// 1 1 1".
		Assert.Equal(lit ? colours.Single(c => c.StartsWith(ball.name.Replace("(Clone)", " "))) : ball.name.Replace("(Clone)", " 1 1 1"), ball.name.Replace("(Clone)", " ") + colour);
		Assert.Equal(!lit, ball.GetComponent<MeshRenderer>().receiveShadows);
	}

	// Arena events.

	[Fact]
	public void AnArenaEventRaisesThePitchAndBallSpeedWeakensTheLaunchersAndShakesTheCamera()
	{
		// When DesertZone's event arrives, the camera shakes, and the music has reached pitch 1.2
		// three seconds later (1 plus the 0.2 step of a 60-second match). The event object later
		// goes and the camera returns to its resting place.
		Match("DesertZone");
		Transform camera = Program.Find("Main Camera").transform;
		Vector3 rest = camera.position;
		Until(() => Named("DesertZoneEnvironmentMove(Clone)").Length == 1, 31);
		Assert.Equal(5f, Level.currentMinBallSpeed);
		Assert.Equal(62.5f, Level.launcherForce);
		Game.More("wait 0.5");
		Assert.NotEqual(rest, camera.position);
		Assert.True(Program.Find("Main Camera").GetComponent<CameraShake>().shake_intensity > 0);
		Game.More("wait 3");
		Assert.Equal(1.2f, Source("Music/MusicSource1").pitch, 3);

		// Waits for a ball that has taken on the event's minimum speed before the event runs out.
		Until(() => Game.Balls.Any(b => b.GetComponent<BallScript>().minSpeed == 9f), 8);
		Game.More("wait 8");
		Assert.Empty(Named("DesertZoneEnvironmentMove(Clone)"));
		Game.More("wait 1");
		Assert.Equal(rest, camera.position);
	}

	[Fact]
	public void FieldZoneMolesFireFiveBallsOnceTheirIntroCompletesThenGo()
	{
		// The moles wait in state 0 until IntroComplete. They then play their move, and five more
		// balls are served (5 to 10). Finally the intro animation reverses with the Soil sound and
		// the object is destroyed.
		Match("FieldZone");
		Until(() => Named("FieldZoneEnvironmentMove(Clone)").Length == 1, 31);
		FieldZoneEnvironmentMove move = Game.Find<FieldZoneEnvironmentMove>("FieldZoneEnvironmentMove(Clone)");
		Game.More("wait 2");
		Assert.Equal(0, move.state);
		Assert.Equal(5, Level.ballCount);
		Game.More("send FieldZoneEnvironmentMove(Clone) IntroComplete; wait 1.1");
		Assert.Equal(1, move.state);
		Assert.Equal("FieldZoneEnvironmentMoveAnim", move.GetComponent<Animation>().playing);
		Game.More("wait 6.5");
		Assert.Equal(10, Level.ballCount);
		Assert.Equal(10, Game.Balls.Length);
		Assert.Equal("FieldZoneEnvironmentMoveIntroAnim", move.GetComponent<Animation>().playing);
		// Speed −1 plays the intro animation backwards as the moles leave.
		Assert.Equal(-1f, move.GetComponent<Animation>()["FieldZoneEnvironmentMoveIntroAnim"].speed);
		Assert.Equal("Soil", move.GetComponent<AudioSource>().clip.name);
		Game.More("wait 2");
		Assert.False(move);
	}

	[Fact]
	public void DesertZoneCometsLeaveEnergySurgesWithCrystalsWhereTheyLand()
	{
		// The sky turns red and a comet falls at a random whole x in −3..2 and z in −5..4. On
		// landing it leaves a ground-level energy surge with a bright crystal, and another comet
		// follows about two seconds later.
		Match("DesertZone");
		Until(() => Named("DesertZoneEnvironmentMove(Clone)").Length == 1, 31);
		Game.More("wait 2.05");
		Assert.Equal(Color.red.ToString(), RenderSettings.skybox.GetColor("_Tint").ToString());
		GameObject comet = Assert.Single(Named("Comet(Clone)"));
		Assert.Contains(comet.transform.position.x, new float[] { -3, -2, -1, 0, 1, 2 });
		Assert.InRange(comet.transform.position.z, -5f, 4f);
		Game.More("collide Comet(Clone) Ground; frames 1");
		Assert.False(comet);
		GameObject surge = Assert.Single(Named("CometEnergySurge(Clone)"));
		Assert.Equal(0f, surge.transform.position.y);
		Assert.InRange(surge.transform.localScale.x, 0.4f, 1f);
		Color crystal = surge.transform.Find("Crystal(Clone)").GetComponent<Renderer>().material.color;
		Assert.True(crystal.r >= 0.5f && crystal.g >= 0.5f && crystal.b >= 0.5f);
		Game.More("wait 2.1");
		Assert.Equal(2, Named("Comet(Clone)").Length);
	}

	[Fact]
	public void IceZoneIcebergsRiseAtRandomPlacesSpeedBallsUpAndGo()
	{
		// The event object starts at y = −3 and is up at 0 within 0.15 seconds. Its icebergs sit
		// at random whole positions. An iceberg hit adds 2 to the ball's speed, capped at
		// IceZone's top speed of 15, and the event is gone after 15.5 seconds.
		Match("IceZone");
		Until(() => Named("IceZoneEnvironmentMove(Clone)").Length == 1, 31);
		GameObject move = Named("IceZoneEnvironmentMove(Clone)")[0];
		Assert.Equal(-3f, move.transform.position.y);
		Game.More("wait 0.15");
		Assert.Equal(0f, move.transform.position.y);
		foreach (string berg in new[] { "Iceberg1", "Iceberg2", "Iceberg3" })
		{
			Vector3 at = move.transform.Find(berg).position;
			Assert.Contains(at.x, new float[] { -4, -3, -2, -1, 0, 1, 2, 3 });
			Assert.Contains(at.z, new float[] { -5, -4, -3, -2, -1, 0, 1, 2, 3, 4 });
		}
		Assert.True(Program.Find("Main Camera").GetComponent<CameraShake>().shake_intensity > 0);

		GameObject ball = Ball();
		Game.More("wait 1.1");
		float speed = ball.GetComponent<Rigidbody>().velocity.magnitude;
		Collide(ball, "IceZoneEnvironmentMove(Clone)/Iceberg1");
		Assert.Equal(Math.Min(speed + 2, 15f), ball.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Game.More("wait 15.5");
		Assert.False(move);
	}

	[Fact]
	public void RobotZoneLightsCountDownToAnEnergySurgeOnEachSide()
	{
		// Both sides' lights go red together with a beep, then yellow and green a second apart.
		// After the third second an energy surge appears at x = ±8.6, the red lights are off and
		// the camera shakes.
		Match("RobotZone");
		GameObject[] red = { Program.Find("RobotZoneEnvironmentMove 0/RedLights"), Program.Find("RobotZoneEnvironmentMove 1/RedLights") };
		Until(() => red[0].activeSelf, 31);
		Assert.True(red[1].activeSelf);
		Assert.False(Program.Find("RobotZoneEnvironmentMove 0/YellowLights").activeSelf);
		Assert.Equal("Beep", Source("RobotZoneEnvironmentMove 0").clip.name);
		Game.More("wait 1.05");
		Assert.True(Program.Find("RobotZoneEnvironmentMove 1/YellowLights").activeSelf);
		Game.More("wait 1.05");
		Assert.True(Program.Find("RobotZoneEnvironmentMove 0/GreenLights").activeSelf);
		Game.More("wait 1.05");
		// Sorted so the comparison holds whichever side spawns first.
		Assert.Equal(new[] { 8.6f, -8.6f }, Named("ArenaEnergySurge(Clone)").Select(s => s.transform.position.x).OrderByDescending(x => x));
		Assert.False(red[0].activeSelf || red[1].activeSelf);
		Assert.True(Program.Find("Main Camera").GetComponent<CameraShake>().shake_intensity > 0);
	}

	// The special balls' moves.

	[Fact]
	public void AServedSpecialBallRunsItsMoveAndSpecialMoveFinishedFreesTheNextOne()
	{
		// A 300-second match. Up to 80 balls are scored at the south end to clear them until a
		// special one is served.
		Match("FieldZone", 300);
		GameObject special = null;
		for (int i = 0; i < 80 && special == null; i++)
		{
			GameObject ball = Ball();
			if (Special(ball.name))
				special = ball;
			else
				Collide(ball, "ColSouth");
		}
		Assert.NotNull(special);
		Assert.True(Level.specialMoveInPlay);
		Animation stumps = Level.player1StumpAnim;
		int falls = stumps.plays;
		// Scoring the special ball spawns its move at (0, 0, 8) and drops player 1's stumps once;
		// specialMoveInPlay stays set until the move reports it has finished.
		Collide(special, "ColSouth");
		string move = special.name.Replace("Sphere(Clone)", "(Clone)");
		Assert.Equal(new Vector3(0, 0, 8), Assert.Single(Named(move)).transform.position);
		Assert.Equal(falls + 1, stumps.plays);
		Assert.True(Level.specialMoveInPlay);

		// SpecialMoveFinished clears every special flag and plays the stumps animation again.
		Game.More("send \"" + move + "\" SpecialMoveFinished");
		Assert.False(Level.specialMoveInPlay || Level.player1NeutraliserInPlay || Level.player2NeutraliserInPlay);
		Assert.Equal(falls + 2, stumps.plays);
	}

	/// <summary>Where each move's PylonSurge leaves energy surges (x, y, z; ...), and whether they ride on its pylons.</summary>
	[Theory]
	[InlineData(1, 1, "ZapperSphere(Clone)", "-3,0.1,8;3,0.1,8", false)]
	[InlineData(1, 2, "SurgePylonsSphere(Clone)", "-3,0,-8;3,0,-8", true)]
	[InlineData(1, 2, "NeutraliserSphere(Clone)", "0,0.5,-8", false)]
	[InlineData(2, 1, "NeutraliserSphere(Clone)", "0,0.5,7.2", false)]
	[InlineData(2, 2, "NeutraliserSphere(Clone)", "0,0.5,-8.77", false)]
	public void EachSpecialMoveLeavesItsEnergySurges(int players, int player, string ball, string surges, bool onPylons)
	{
		// Each row gives players, scorer, ball, the expected surge positions sorted by x, and
		// whether they are children of the move's pylons. PylonSurge is sent a frame after
		// scoring, so the move exists by then.
		Game.Match(players, "KeeperBall", "KeeperBall", "RobotZone");
		Level.BallScored(player, ball);
		string move = ball.Replace("Sphere(Clone)", "(Clone)");
		Game.More("frames 1; send \"" + move + "\" PylonSurge; frames 1");
		GameObject[] made = Named("ArenaEnergySurge(Clone)");
		if (onPylons)
			made = new[] { "Pylon1", "Pylon2" }.Select(p => Program.Find(move + "/" + p + "/ArenaEnergySurge(Clone)")).ToArray();
		string at = string.Join(";", made.Select(s => s.transform.position).OrderBy(p => p.x)
			.Select(p => string.Join(",", new[] { p.x, p.y, p.z }.Select(v => (Math.Round(v, 2) + 0.0).ToString(CultureInfo.InvariantCulture)))));
		Assert.Equal(surges, at);
		// Only a two-player Neutraliser's surge is turned 90° about x.
		Assert.Equal(players == 2 && ball.StartsWith("Neutraliser") ? 90f : 0f, made[0].transform.eulerAngles.x, 1);
	}

	[Fact]
	public void TheNeutralisersWaveFadesAndItsHumFadesOutAfterSevenSeconds()
	{
		// The Neutraliser's hum loops at half volume while its wave's alpha drops 0.2 a second.
		// The hum is still playing at 6.9 seconds and has stopped, at volume 0, by 8.4 seconds.
		Match("FieldZone");
		Level.BallScored(1, "NeutraliserSphere(Clone)");
		Game.More("frames 1");
		AudioSource hum = Source("Neutraliser(Clone)");
		Assert.Equal(new object[] { "NeutraliserHum", 0.5f, true, true }, new object[] { hum.clip.name, hum.volume, hum.loop, hum.isPlaying });
		Renderer wave = Program.Find("Neutraliser(Clone)/NeutraliserWave").GetComponent<Renderer>();
		float alpha = wave.material.color.a;
		Game.More("wait 1");
		Assert.Equal(alpha - 0.2f, wave.material.color.a, 2);
		Game.More("wait 5.9");
		Assert.True(hum.isPlaying);
		Game.More("wait 1.5");
		Assert.False(hum.isPlaying);
		Assert.Equal(0f, hum.volume);
	}

	// Crowds.

	[Fact]
	public void CrowdsWearRandomTexturesAndABriefCheerEndsAfterFiveCheers()
	{
		// Up to three matches are tried until the crowd figures wear at least two different
		// textures.
		GameObject[] figures = null;
		string[] textures = { };
		for (int i = 0; i < 3 && textures.Distinct().Count() < 2; i++)
		{
			Match("FieldZone");
			// Interleaved: even indices are player 1's figures, odd ones player 2's, so [0] and
			// [2] are player 1's first two figures and [1] is player 2's first.
			figures = Enumerable.Range(0, 4).SelectMany(f => new[] { Program.Find("Player1Crowd/CrowdFigure" + f), Program.Find("Player2Crowd/CrowdFigure" + f) }).ToArray();
			textures = figures.Select(f => f.GetComponent<Renderer>().material.mainTexture.name).ToArray();
			Assert.All(textures, t => Assert.StartsWith("CrowdTexture ", t));
		}
		Assert.True(textures.Distinct().Count() > 1);

		Level.BallScored(1, "SurgePylonsSphere(Clone)");
		Game.More("frames 1");
		Crowd figure = figures[0].GetComponent<Crowd>();
		// A SurgePylons goal by player 1 sets player 1's figures cheering (state 2) and leaves
		// player 2's neutral.
		Assert.Equal(new[] { 2, 2, 0 }, new[] { figure.state, figures[2].GetComponent<Crowd>().state, figures[1].GetComponent<Crowd>().state });
		Assert.Equal("CrowdCheerAnim", figure.anim.playing);
		AudioSource sound = Source("Player1Crowd");
		Assert.Equal("Cheering", sound.clip.name);
		Assert.True(sound.isPlaying);
		// Four cheers keep figure 0 cheering; the fifth returns it to neutral while figure 1,
		// which has had none, keeps on. The cheering sound stops within five seconds.
		Game.More(string.Concat(Enumerable.Repeat("send Player1Crowd/CrowdFigure0 OneCheerCompleted;", 4)));
		Assert.Equal(2, figure.state);
		Game.More("send Player1Crowd/CrowdFigure0 OneCheerCompleted; frames 1");
		Assert.Equal(new[] { 0, 2 }, new[] { figure.state, figures[2].GetComponent<Crowd>().state });
		Assert.Equal("CrowdNeutralAnim", figure.anim.playing);
		Game.More("wait 5");
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void AWinningCrowdCheersOnAndALosingOneBoos()
	{
		// After Win, six completed cheers leave the figure still cheering in state 3. After Lose
		// and LoseBoo, the losing figure boos (state 4) with its texture offset to (1.7, 0), and
		// the booing sound ends within five seconds.
		Match("FieldZone");
		Level.player1Crowd.Win();
		Level.player2Crowd.Lose();
		Level.StartCoroutine(Level.player2Crowd.LoseBoo());
		Game.More("frames 1" + string.Concat(Enumerable.Repeat("; send Player1Crowd/CrowdFigure1 OneCheerCompleted", 6)) + "; frames 1");
		Crowd winner = Game.Find<Crowd>("Player1Crowd/CrowdFigure1");
		Crowd loser = Game.Find<Crowd>("Player2Crowd/CrowdFigure1");
		Assert.Equal(new object[] { 3, "CrowdCheerAnim" }, new object[] { winner.state, winner.anim.playing });
		Assert.Equal(new object[] { 4, "CrowdBooAnim", new Vector2(1.7f, 0) }, new object[] { loser.state, loser.anim.playing, loser.rend.material.mainTextureOffset });
		Assert.Equal("Booing", Source("Player2Crowd").clip.name);
		Game.More("wait 5");
		Assert.False(Source("Player2Crowd").isPlaying);
	}

	// Sound and music.

	[Fact]
	public void TheArenaMusicFadesInWithPlay()
	{
		// The arena's music loops on source 1, partway up in volume as play begins and at full
		// volume three seconds later; source 2 stays idle.
		Match("IceZone");
		AudioSource music = Source("Music/MusicSource1");
		Assert.Equal("IceZoneMusic", music.clip.name);
		Assert.True(music.isPlaying && music.loop);
		Assert.InRange(music.volume, 0.01f, 0.99f);
		Game.More("wait 3");
		Assert.Equal(1f, music.volume);
		Assert.False(Source("Music/MusicSource2").isPlaying);
	}

	[Theory]
	[InlineData("Increase", 0.3f, 1.3f, true)]
	[InlineData("Change", 1.4f, 1.4f, true)]
	[InlineData("Change", 0.6f, 0.6f, true)]
	[InlineData("Instant", 0.5f, 0.5f, false)]
	public void MusicPitchGlidesOrJumps(string type, float amount, float pitch, bool glides)
	{
		// Each row gives the change type, the amount, the final pitch and whether the change
		// glides. Increase adds to the current pitch (1 + 0.3 = 1.3); Change moves to the amount.
		// A glide is still over 0.02 from its target after one frame, while Instant is already
		// there; all reach the target within four seconds.
		Match("FieldZone");
		MusicScript music = Game.Find<MusicScript>("Music/MusicSource1");
		Assert.Equal(1f, music.music.pitch);
		music.StartCoroutine(music.ChangePitch(amount, type));
		Game.More("frames 1");
		Assert.Equal(glides, Math.Abs(music.music.pitch - pitch) > 0.02f);
		Game.More("wait 4");
		Assert.Equal(pitch, music.music.pitch, 4);
	}

	[Theory]
	[InlineData("Sound=0", false, true)]
	[InlineData("SoundEffects=0", true, false)]
	public void SoundSettingsSilenceTheMatchMusicOrItsEffects(string setting, bool music, bool effects)
	{
		// Sound=0 removes both music sources and sets musicOff; SoundEffects=0 removes the sources
		// on the UI, player, crowd, fan and ball. The extra bleep checks that the match runs on,
		// without exceptions, despite the missing sources.
		string output = Match("DesertZone", 60, Unlocked + " " + setting);
		output += Game.More("send 1PlayerUI(Clone) CountdownBleep 1; wait 3");
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(1, Level.state);
		Assert.Equal(music, Source("Music/MusicSource1") != null);
		Assert.Equal(music, Source("Music/MusicSource2") != null);
		Assert.Equal(!music, Game.Find<MusicScript>("Music/MusicSource1").musicOff);
		if (music)
			Assert.Equal("DesertZoneMusic", Source("Music/MusicSource1").clip.name);
		foreach (string path in new[] { "1PlayerUI(Clone)", "Player 1", "Player1Crowd", "Launcher1/FanPoint" })
			Assert.Equal(effects, Source(path) != null);
		Assert.Equal(effects, Game.Balls[0].GetComponent<AudioSource>() != null);
	}

	// Scenery, launcher and stumps sounds, kept objects.

	[Fact]
	public void SceneryScrollsTurnsTheSkyOrbitsRocksAndGrowsCrystals()
	{
		// DesertZone's scenery each second: the sand texture shifts 0.1 on both axes and the sky
		// camera turns 2°. A rock circles at its own height and distance, starting 0.5–0.75 up and
		// 0.7–1.42 out.
		Match("DesertZone");
		Material sand = Program.Find("Sandstorm").GetComponent<Renderer>().material;
		Vector2 offset = sand.mainTextureOffset;
		Transform sky = Program.Find("SkyBoxCamera").transform;
		float turn = sky.eulerAngles.y;
		Transform rock = Program.Find("FloatingRocks/Rock0").transform;
		Vector3 from = rock.localPosition;
		Assert.InRange(Math.Abs(from.y), 0.5f, 0.75f);
		Assert.InRange(new Vector3(from.x, 0, from.z).magnitude, 0.7f, 1.42f);
		Game.More("wait 1");
		Assert.Equal(offset.x + 0.1f, sand.mainTextureOffset.x, 3);
		Assert.Equal(offset.y + 0.1f, sand.mainTextureOffset.y, 3);
		Assert.Equal(turn + 2f, sky.eulerAngles.y, 2);
		Assert.NotEqual(from, rock.localPosition);
		Assert.Equal(from.magnitude, rock.localPosition.magnitude, 3);
		Assert.Equal(from.y, rock.localPosition.y, 3);

		Transform cluster = Program.Find("CrystalCluster0").transform;
		// Crystal clusters are scaled 0.75–1.25 and their crystal colour has every channel at 0.5
		// or more.
		Assert.InRange(cluster.localScale.x, 0.75f, 1.25f);
		Color crystal = cluster.Find("Crystal(Clone)").GetComponent<Renderer>().material.color;
		Assert.True(crystal.r >= 0.5f && crystal.g >= 0.5f && crystal.b >= 0.5f);

		// Start again, as the editor runs it on a reload: the crystal is replaced, not doubled.
		Game.More("send CrystalCluster0 Start; frames 1");
		Assert.Single(Enumerable.Range(0, cluster.childCount), i => cluster.GetChild(i).name == "Crystal(Clone)");
	}

	[Theory]
	[InlineData("FieldZone", "TotemOpen", 0.75f, "TotemClose")]
	[InlineData("IceZone", "IceLauncherStart", 0.5f, "IceLauncherEnd")]
	[InlineData("RobotZone", "RobotLauncherStart", 1f, null)]
	public void LauncherAndStumpsSoundsFollowTheirClipsThenStop(string arena, string open, float length, string close)
	{
		// Each row gives the arena, its open clip and that clip's length, and its close clip.
		// After 1.6 seconds one launcher has served and the other is idle. The idle one's open
		// sound stops with its clip, and the stumps' sound within half a second more.
		Match(arena);
		Game.More("wait 1.6");
		string[] paths = { "Launcher0Base/Launcher0", "Launcher1" };
		string served = paths.Single(p => Game.Find<Animation>(p).plays > 0), idle = paths.Single(p => p != served);
		AudioSource sound = Source(idle);
		Game.More("send " + idle + " SoundOpen; send Player2Stumps SoundOpen");
		Assert.Equal(new object[] { open, true }, new object[] { sound.clip.name, sound.isPlaying });
		Assert.Equal("StumpsOpen", Source("Player2Stumps").clip.name);
		Game.More("wait " + (length + 0.05f).ToString(CultureInfo.InvariantCulture));
		Assert.False(sound.isPlaying);
		Game.More("wait 0.5");
		Assert.False(Source("Player2Stumps").isPlaying);

		sound = Source(served);
		// On the launcher that served, SoundClose then SoundOpen leaves the close clip playing;
		// RobotZone has no close clip and ends on its open clip.
		Game.More("send " + served + " SoundClose; send " + served + " SoundOpen");
		if (close != null)
			Assert.Equal(new object[] { close, true }, new object[] { sound.clip.name, sound.isPlaying });
		else
			Assert.Equal(open, sound.clip.name);
	}

	[Fact]
	public void KeptObjectsStayAcrossALoadAndTheSingleInstanceStaysOne()
	{
		// Loading IceZone mid-match keeps one EventSystem, two KeptAcrossScenes objects and one
		// GameSystem.
		Match("FieldZone");
		Game.More("load IceZone; frames 1");
		Assert.Single(Named("EventSystem"));
		Assert.Equal(2, Named("KeptAcrossScenes").Length);
		Assert.Single(Named("GameSystem"));
	}
}
