/*
 * Drives whole matches and checks the players against what they should do: movement limits, the
 * energy surge meter, each character's special move, the computer opponent, added time with its
 * result and milestones, pause, and the tutorial. Each test starts with Game.Match, sends input
 * and messages as command strings to Game.More, and reads state back through Program.Find,
 * Game.Find and the LevelManager. The helpers above the tests serve or remove balls by reporting
 * collisions and triggers through Engine.Report, and wait in 0.1 s steps until a condition holds.
 * The player lookups are properties rather than fields, so each read finds the objects of the
 * current match, even after a restart or a second Game.Match in the same test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The players in a match: moving, the energy surge, special moves, the computer opponent, added time and game over, pause and the tutorial, played through the arenas as the example builds them.</summary>
public class PlayerTests
{
	/// <summary>
	/// Preferences for matches that go straight to play. The tutorial test passes only PlayIntro=1
	/// and gets the tutorial, while this string also sets NinoLaVidaMilestone, the key the
	/// tutorial's exit writes. The trailing space lets more keys be appended directly, as in
	/// Started + "TiltControls=1".
	/// </summary>
	const string Started = "PlayIntro=1 NinoLaVidaMilestone=1 ";

	/// <summary>
	/// Each property runs its lookup on every read. PlayerControl and AIControl are both looked up
	/// on the object named Player 2 because only one of them is present there, depending on the
	/// player count (see the last computer test).
	/// </summary>
	static PlayerControl P1 { get { return Game.Find<PlayerControl>("Player 1"); } }
	static PlayerControl P2 { get { return Game.Find<PlayerControl>("Player 2"); } }
	static AIControl AI { get { return Game.Find<AIControl>("Player 2"); } }
	static UIManager UI { get { return Game.Level.uiManager; } }

	static float X(string path)
	{
		// World-space x, which the movement tests compare to each character's edges, for instance
		// ±4 for KeeperBall.
		return Program.Find(path).transform.position.x;
	}

	static string[] MilestonesShown()
	{
		// Lists the sprite names of every milestone popup at the scene root, in root order, so
		// assertions check both which milestones showed and their order. An empty array means none
		// was shown.
		return Engine.RootObjects.Where(o => o.name == "MilestoneCanvas(Clone)").Select(o => o.GetComponent<Milestone>().milestonePic.sprite.name).ToArray();
	}

	static string Times(int count, string command)
	{
		// Repeats one command with the separator Game.More reads. For example, Times(3, "send
		// \"Player 1\" IncreaseEnergySurge") gives three sends in one script.
		return string.Join("; ", Enumerable.Repeat(command, count));
	}

	/// <summary>What physics reports when a ball meets another object, as `collide` does, but by reference (balls share names).</summary>
	static void Hit(GameObject ball, string other)
	{
		// The contact point sits at the other object's position, with an upward normal.
		GameObject otherObject = Program.Find(other);
		// Reported to the ball itself by object reference, because several balls carry the same
		// clone name and a path-based collide command could pick the wrong one.
		Engine.Report(ball, "OnCollisionEnter", new Collision(otherObject, new[] { new ContactPoint(otherObject.transform.position, Vector3.up) }));
	}

	static void Trigger(string path, GameObject ball)
	{
		// Unlike Hit, this reports to the trigger object at the path, passing the ball's collider
		// as the one entering.
		Engine.Report(Program.Find(path), "OnTriggerEnter", ball.GetComponent<Collider>());
	}

	/// <summary>Sends the balls already seen out through the EscapeBoundary (a ball just served has not started yet).</summary>
	static void Escape(HashSet<GameObject> seen)
	{
		// HashSet.Add returns false for a ball already recorded, so a ball is sent out only on the
		// second call that sees it. On its first sighting it is just recorded and left in play for
		// the next 0.1 s step.
		foreach (GameObject ball in Game.Balls)
			if (!seen.Add(ball))
				Hit(ball, "EscapeBoundary");
	}

	/// <summary>Serves until a wanted ball is in play, other balls leaving through the EscapeBoundary.</summary>
	static GameObject Await(Func<GameObject, bool> wanted)
	{
		HashSet<GameObject> seen = new HashSet<GameObject>();
		// At most 3000 checks 0.1 s apart, roughly 300 s of game time, before the exception below.
		for (int i = 0; i < 3000; i++)
		{
			// The wanted ball is checked before Escape, so a ball that matches as soon as it
			// appears is never sent out.
			GameObject found = Game.Balls.FirstOrDefault(wanted);
			if (found)
			{
				Game.More("frames 1");
				return found;
			}
			Escape(seen);
			Game.More("wait 0.1");
		}
		throw new Exception("no such ball was served");
	}

	static void Until(Func<bool> done)
	{
		// Up to 400 steps of 0.1 s, about 40 s. The loop ends early once done holds, and the
		// assertion fails the test if it never does.
		for (int i = 0; i < 400 && !done(); i++)
			Game.More("wait 0.1");
		Assert.True(done());
	}

	/// <summary>Plays on until time is up, every ball leaving through the EscapeBoundary, so that added time begins.</summary>
	static void TimeUp()
	{
		LevelManager level = Game.Level;
		HashSet<GameObject> seen = new HashSet<GameObject>();
		// The condition doubles as the per-step action: while state is 1 it sends out the balls
		// seen on an earlier step, and the wait ends once state reaches 4.
		Until(() =>
		{
			if (level.state == 1)
				Escape(seen);
			return level.state == 4;
		});
	}

	/// <summary>Waits for the whole multi-ball, then scores its balls: player 1 up to score1, player 2 up to score2, the rest out.</summary>
	static void Score(int score1, int score2)
	{
		LevelManager level = Game.Level;
		// All balls of the multi-ball must be out first, or later ones would miss the loop below.
		Until(() => level.multiBallDeployFinished);
		foreach (GameObject ball in Game.Balls)
		{
			// A DoublePointsSphere counts 2 and any other ball 1, as the final assertion expects.
			int points = ball.name == "DoublePointsSphere(Clone)" ? 2 : 1;
			// Each ball is judged against the scores as they stand when it is reached. With score1
			// 2 and player 1 already on 1, a double ball fails 1 + 2 <= 2, goes to player 2 if it
			// fits there, and otherwise leaves through the EscapeBoundary.
			if (level.player1Score + points <= score1)
				Hit(ball, "ColSouth");
			else if (level.player2Score + points <= score2)
				Hit(ball, "ColNorth");
			else
				Hit(ball, "EscapeBoundary");
		}
		Game.More("wait 1.6");
		// Fails if the served balls could not make up both targets exactly, for instance 1 for a
		// player when only double balls were served.
		Assert.Equal(new[] { score1, score2 }, new[] { level.player1Score, level.player2Score });
	}

	// Moving a player.

	[Fact]
	public void KeysAndHoldButtonsMovePlayerOneWithinItsEdges()
	{
		// "Player 1 Left" moves player 1 towards positive x at 10 units a second: 2 after 0.2 s,
		// then stopped at its edge 4 after another second. The right button then takes it from 4
		// to -1 in 0.5 s.
		Game.Match(1, "KeeperBall", "FroBall", "FieldZone");
		// The movement sound plays only while moving: KeeperBallMovement during the hold, stopped
		// once neither key nor button is held.
		AudioSource audio = Game.Find<AudioSource>("Player 1");
		Game.More("hold \"Player 1 Left\" 1; wait 0.2");
		Assert.Equal(2f, X("Player 1"), 3);
		Assert.True(audio.isPlaying);
		Assert.Equal("KeeperBallMovement", audio.clip.name);
		Game.More("wait 1");
		Assert.Equal(4f, X("Player 1"));
		Game.More("hold \"Player 1 Left\" 0; send 1PlayerUI(Clone) Player1MoveRight true; wait 0.5");
		Assert.Equal(-1f, X("Player 1"), 3);
		Game.More("send 1PlayerUI(Clone) Player1MoveRight false; wait 0.5");
		Assert.Equal(-1f, X("Player 1"), 3);
		Assert.False(audio.isPlaying);
	}

	/// <summary>
	/// Holding left for 1.5 s pushes each player fully to one edge, player 2 mirrored to -edge.
	/// Holding right, by key for player 1 and by the UI button for player 2, reaches the other
	/// edge.
	/// </summary>
	[Theory]
	[InlineData("KeeperBall", 4f)]
	[InlineData("FroBall", 3.75f)]
	[InlineData("SolarBall", 3.75f)]
	[InlineData("RoboBall", 3.5f)]
	public void EachCharacterStopsAtItsOwnEdgesOnBothSides(string character, float edge)
	{
		Game.Match(2, character, character, "FieldZone");
		Game.More("hold \"Player 1 Left\" 1; hold \"Player 2 Left\" 1; wait 1.5");
		Assert.Equal(new[] { edge, -edge }, new[] { X("Player 1"), X("Player 2") });
		Game.More("hold \"Player 1 Left\" 0; hold \"Player 2 Left\" 0; hold \"Player 1 Right\" 1; send 2PlayerUI(Clone) Player2MoveRight true; wait 1.5");
		Assert.Equal(new[] { -edge, edge }, new[] { X("Player 1"), X("Player 2") });
	}

	[Fact]
	public void TiltMovesByTheLeanUpToFullSpeedButOnlyInOnePlayerMode()
	{
		// With TiltControls in one-player mode, the left and right buttons are hidden and the lean
		// sets the speed. A lean of 0.3 moves 3 units in 0.5 s (6 a second), -0.9 moves only 1 in
		// 0.1 s (the cap of 10 a second), and 0.005 does not move at all.
		Game.Match(1, "KeeperBall", "FroBall", "FieldZone", prefs: Started + "TiltControls=1");
		Assert.All(UI.leftAndRightButtons, b => Assert.False(b.gameObject.activeSelf));
		Game.More("tilt 0.3; wait 0.5");
		Assert.Equal(-3f, X("Player 1"), 3);
		Game.More("tilt -0.9; wait 0.1");
		Assert.Equal(-2f, X("Player 1"), 3);
		Game.More("tilt 0.005; wait 0.5");
		Assert.Equal(-2f, X("Player 1"), 3);

		// In two-player mode the same lean leaves player 1 at 0, and the buttons stay shown.
		Game.Match(2, "KeeperBall", "KeeperBall", "FieldZone", prefs: Started + "TiltControls=1");
		Game.More("tilt 0.3; wait 0.5");
		Assert.Equal(0f, X("Player 1"));
		Assert.All(UI.leftAndRightButtons, b => Assert.True(b.gameObject.activeSelf));
	}

	[Fact]
	public void FroBallGlidesOnAfterTheKeyAndRoboBallLeansWhileItMoves()
	{
		Game.Match(1, "FroBall", "KeeperBall", "IceZone");
		Game.More("hold \"Player 1 Left\" 1; wait 0.2; hold \"Player 1 Left\" 0; wait 0.4");
		// The key is let go at 0.2 s, and 0.4 s later FroBall is expected past that point at 2.92
		// (within 0.01), so it glides on without the key.
		Assert.Equal(2.5f + 0.02f * 21, X("Player 1"), 2);
		// After gliding it comes to rest: the position a second later stays the same for 3 more
		// seconds.
		Game.More("wait 1");
		float stopped = X("Player 1");
		Game.More("wait 3");
		Assert.Equal(stopped, X("Player 1"));

		// The computer's FroBall glides after chasing a ball held past its edge, and stops too.
		Game.Match(1, "KeeperBall", "FroBall", "FieldZone");
		Game.More("wait 1.6");
		GameObject ball = Game.Balls.Single();
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// The ball is stopped and moved to x 6, past FroBall's 3.75 edge, so the computer chases
		// it to its edge and its extra movement builds up to 1.9 within a second.
		ball.transform.position = new Vector3(6, 0.5f, -8);
		Trigger("Player 2/AITriggerMedium", ball);
		Game.More("wait 1");
		Assert.Equal(1.9f, AI.froBallExtraMovement, 3);
		// Touching the ball ends the chase, and the glide then dies out like player 1's.
		Game.More("collide \"Player 2/AICharacterCollider\" \"" + ball.name + "\"; wait 1");
		stopped = X("Player 2");
		Game.More("wait 3");
		Assert.Equal(stopped, X("Player 2"));

		Game.Match(1, "RoboBall", "KeeperBall", "RobotZone");
		Transform robo = Program.Find("Player 1/RoboBall(Clone)").transform;
		// RoboBall tilts by 15 degrees while moving (345, that is -15, for left; 15 for right) and
		// is upright again one frame after the key is released.
		Game.More("hold \"Player 1 Left\" 1; frames 2");
		Assert.Equal(345f, robo.eulerAngles.x, 2);
		Game.More("hold \"Player 1 Left\" 0; hold \"Player 1 Right\" 1; frames 2");
		Assert.Equal(15f, robo.eulerAngles.x, 2);
		Game.More("hold \"Player 1 Right\" 0; frames 1");
		Assert.Equal(0f, robo.eulerAngles.x, 2);
	}

	// Energy surge.

	[Fact]
	public void AnEnergySurgeGoalFillsTheMeterAndTheKeySpendsItUnderThePlayer()
	{
		Game.Match(1, "KeeperBall", "FroBall", "IceZone", 300);
		// An EnergySurgeSphere scored through ColSouth gives player 1 both a goal and one unit of
		// energy.
		Hit(Await(b => b.name == "EnergySurgeSphere(Clone)"), "ColSouth");
		Game.More("frames 1");
		Assert.Equal(1, Game.Level.player1Score);
		Assert.Equal(1, P1.energySurgeAmount);
		// At one unit the surge button opens but the special move button does not, and the meter
		// texture offset is (0.5, 0.5).
		Assert.True(UI.energySurgeButtons[0].interactable && UI.energySurgeText[0].enabled);
		Assert.False(UI.specialMoveButtons[0].interactable);
		Assert.Equal(new Vector2(0.5f, 0.5f), P1.energyRend.material.mainTextureOffset);

		// Spending the unit creates an EnergySurge child of player 1 at height 0.05 and z 9. It
		// also sets the offset to (0, 0.5) for an empty meter and plays the surge button animation
		// backwards (speed -1).
		Game.More("press \"Player 1 Energy Surge\"; frames 1");
		Assert.Equal(0, P1.energySurgeAmount);
		Transform surge = Program.Find("Player 1/EnergySurge(Clone)").transform;
		Assert.Equal("EnergySurge", surge.gameObject.tag);
		Assert.Equal(0.05f, surge.position.y, 3);
		Assert.Equal(9f, surge.position.z, 3);
		Assert.Equal(new Vector2(0, 0.5f), P1.energyRend.material.mainTextureOffset);
		Assert.Equal(-1f, UI.energySurgeButtons[0].GetComponent<Animation>()["EnergySurgeButtonAnim"].speed);
	}

	[Fact]
	public void TheMeterStopsAtThreeWhereTheSpecialMoveButtonOpensAndAnEmptyMeterGivesNoSurge()
	{
		Game.Match(1, "SolarBall", "KeeperBall", "DesertZone");
		// Four increases leave the meter at 3, so it is capped there. The meter offsets then run
		// (0.5, 1) at 3, (1, 1) at 2, (0.5, 0.5) at 1 and (0, 0.5) at 0.
		Game.More(Times(4, "send \"Player 1\" IncreaseEnergySurge") + "; frames 1");
		Assert.Equal(3, P1.energySurgeAmount);
		Assert.True(UI.specialMoveButtons[0].interactable && UI.specialMoveText[0].enabled);
		Assert.Equal(new Vector2(0.5f, 1), P1.energyRend.material.mainTextureOffset);
		// Spending below 3 closes the special move button again by playing its animation
		// backwards.
		Game.More("send 1PlayerUI(Clone) EnergySurgeButton 1; frames 1");
		Assert.Equal(2, P1.energySurgeAmount);
		Assert.Equal(new Vector2(1, 1), P1.energyRend.material.mainTextureOffset);
		Assert.Equal(-1f, UI.specialMoveButtons[0].GetComponent<Animation>()["SpecialMoveButtonAnim"].speed);
		// Three more presses with 2 units left spend only 2. The four presses in all leave three
		// EnergySurge children, none for the press on an empty meter.
		Game.More(Times(3, "send 1PlayerUI(Clone) EnergySurgeButton 1") + "; frames 1");
		Assert.Equal(0, P1.energySurgeAmount);
		Transform player = Program.Find("Player 1").transform;
		Assert.Equal(3, Enumerable.Range(0, player.childCount).Count(i => player.GetChild(i).name == "EnergySurge(Clone)"));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void ButtonTwoSpendsTheSecondPlayersOrTheComputersSurge(int players)
	{
		Game.Match(players, "KeeperBall", "KeeperBall", "FieldZone");
		Game.More("send \"Player 2\" IncreaseEnergySurge; frames 1");
		// In one-player mode the second surge button stays shut even with energy, yet sending
		// EnergySurgeButton 2 still spends the computer's unit.
		Assert.Equal(players == 2, UI.energySurgeButtons.Last().interactable);
		Game.More("send " + players + "PlayerUI(Clone) EnergySurgeButton 2; frames 1");
		Assert.Equal(0, players == 1 ? AI.energySurgeAmount : P2.energySurgeAmount);
		Assert.NotNull(Program.Find("Player 2/EnergySurge(Clone)"));
	}

	// Special moves.

	[Theory]
	[InlineData("KeeperBall", "Player 1/KeeperBallSpecialMove(Clone)", 10f)]
	[InlineData("FroBall", "FroBallSpecialMove(Clone)", 10f)]
	[InlineData("SolarBall", "SolarBallSpecialMove(Clone)", 10f)]
	[InlineData("RoboBall", "Player 1/RoboBallSpecialMove(Clone)", 7.5f)]
	public void AFullMeterRunsTheCharactersMoveUntilItEndsOnTime(string character, string move, float seconds)
	{
		Game.Match(1, character, "KeeperBall", "FieldZone");
		PlayerControl player = P1;
		// Picks the character's in-play flag by its position in the character list; for example,
		// RoboBall at index 3 reads roboBallSpecialMoveInPlay.
		Func<bool> inPlay = () => new[] { player.keeperBallSpecialMoveInPlay, player.froBallSpecialMoveInPlay, player.solarBallSpecialMoveInPlay, player.roboBallSpecialMoveInPlay }
			[Array.IndexOf(new[] { "KeeperBall", "FroBall", "SolarBall", "RoboBall" }, character)];
		// Three units fill the meter, and the press spends all of them, starts the move and sets
		// the eyes offset to (0.45, 0).
		Game.More(Times(3, "send \"Player 1\" IncreaseEnergySurge") + "; press \"Player 1 Special Move\"; frames 1");
		Assert.True(inPlay());
		Assert.NotNull(Program.Find(move));
		Assert.Equal(0, player.energySurgeAmount);
		Assert.Equal(-1f, UI.specialMoveButtons[0].GetComponent<Animation>()["SpecialMoveButtonAnim"].speed);
		Assert.Equal(new Vector2(0.45f, 0), player.charEyesRend.material.mainTextureOffset);
		// The move is still running 0.1 s before its length (9.9 s for KeeperBall, 7.4 s for
		// RoboBall). Pressing again on the empty meter keeps nothing going: 0.2 s later the move
		// has ended and its object is gone.
		Game.More("wait " + (seconds - 0.1f).ToString(CultureInfo.InvariantCulture));
		Assert.True(inPlay());
		Game.More("press \"Player 1 Special Move\"; wait 0.2");
		Assert.False(inPlay());
		Assert.Null(Program.Find(move));
	}

	[Theory]
	[InlineData("", -4f, "Right", "Player 1 Right", -0.9f)]
	[InlineData("hold \"Player 1 Right\" 1; wait 0.1; hold \"Player 1 Right\" 0; wait 0.5", 1.95f, "Left", "Player 1 Left", 0.9f)]
	public void FroBallsWallRisesOnTheFarSideAndKeepsThePlayerOnItsOwn(string start, float wall, string direction, string key, float limit)
	{
		Game.Match(1, "FroBall", "KeeperBall", "FieldZone");
		// The first row starts with player 1 at 0, and the second first moves it right for 0.1 s.
		// The wall then rises at x -4 or 1.95 respectively, the camera shakes, and holding towards
		// the wall stops player 1 at -0.9 or 0.9.
		Game.More(start + "; " + Times(3, "send \"Player 1\" IncreaseEnergySurge") + "; send 1PlayerUI(Clone) SpecialMoveButton 1; frames 2");
		Assert.True(Game.Find<CameraShake>("Main Camera").shake_intensity > 0);
		Game.More("wait 0.1; hold \"" + key + "\" 1; wait 1");
		Assert.Equal(new Vector3(wall, 1, 8), Program.Find("FroBallSpecialMove(Clone)").transform.position);
		Assert.Equal(direction, P1.froBallSpecialMoveDirection);
		Assert.Equal(limit, X("Player 1"));
	}

	[Fact]
	public void RoboBallFreezesTheOtherPlayerAfterASecondForFiveWhileItsGunsBeamAtThem()
	{
		Game.Match(2, "RoboBall", "KeeperBall", "RobotZone");
		// Two-player mode, so player 2 is a PlayerControl; its one energy unit shows below whether
		// a frozen player can spend a surge. The freeze starts between 0.9 and 1.1 s after the
		// move.
		Game.More(Times(3, "send \"Player 1\" IncreaseEnergySurge") + "; send \"Player 2\" IncreaseEnergySurge; send 2PlayerUI(Clone) SpecialMoveButton 1; wait 0.9");
		Assert.False(P2.frozen);
		Game.More("wait 0.2");
		Assert.True(P2.frozen);
		GunScript gun = Game.Find<GunScript>("Player 1/RoboBallSpecialMove(Clone)/Gun1");
		Assert.Equal(1, gun.state);
		Assert.Equal(Program.Find("Player 2").transform.localPosition, gun.GetComponent<LineRenderer>().positions[1]);
		// While frozen, player 2 neither moves nor spends its unit, and player 1, a RoboBall whose
		// edge is otherwise 3.5, stops at 3.
		Game.More("hold \"Player 2 Left\" 1; press \"Player 2 Energy Surge\"; hold \"Player 1 Left\" 1; wait 1");
		Assert.Equal(0f, X("Player 2"));
		Assert.Equal(1, P2.energySurgeAmount);
		Assert.Equal(3f, X("Player 1"));
		// About 6 s after the move, the freeze and the gun beam have ended, and player 2, still
		// holding left, moves again.
		Game.More("wait 4");
		Assert.False(P2.frozen);
		Assert.Equal(0, gun.state);
		Assert.NotEqual(0f, X("Player 2"));
	}

	[Theory]
	[InlineData("FieldZone")]
	[InlineData("IceZone")]
	[InlineData("DesertZone")]
	[InlineData("RobotZone")]
	public void SolarBallsShockwaveKeepsOnlyTheArenasParticlesAndFades(string arena)
	{
		Game.Match(1, "SolarBall", "KeeperBall", arena);
		Game.More(Times(3, "send \"Player 1\" IncreaseEnergySurge") + "; press \"Player 1 Special Move\"; frames 2");
		Transform move = Program.Find("SolarBallSpecialMove(Clone)").transform;
		Assert.Equal(P1.playerCharacter.transform.position, move.position);
		// Among the move's children whose names end in Particles, only the arena's own remains,
		// for example IceZoneParticles in IceZone.
		Assert.Equal(new[] { arena + "Particles" }, Enumerable.Range(0, move.childCount).Select(i => move.GetChild(i).name).Where(n => n.EndsWith("Particles")));
		Assert.True(Game.Find<CameraShake>("Main Camera").shake_intensity > 0);
		Game.More("wait 1");
		// A second in, the Shockwave1 alpha is about 0.5 (to one decimal), so it is fading.
		Assert.Equal(0.5f, move.Find("Shockwave1").GetComponent<Renderer>().material.color.a, 1);
	}

	[Fact]
	public void KeeperBallsTagTeamTurnsWithItsPlayerWhoStaysWithinThree()
	{
		Game.Match(1, "KeeperBall", "KeeperBall", "FieldZone");
		Game.More(Times(3, "send \"Player 1\" IncreaseEnergySurge") + "; send 1PlayerUI(Clone) SpecialMoveButton 1; frames 1");
		// The tag team partner's mouth copies player 1's mouth rotation as it turns, and during
		// the move player 1 is held within ±3 instead of its usual edge 4.
		Transform teamMouth = Program.Find("Player 1/KeeperBallSpecialMove(Clone)/TagTeam2/NinoLaVidaMouth").transform;
		Vector3 before = teamMouth.localEulerAngles;
		Game.More("hold \"Player 1 Left\" 1; wait 0.3");
		Assert.NotEqual(before, teamMouth.localEulerAngles);
		Assert.Equal(P1.playerCharacterMouth.transform.localEulerAngles, teamMouth.localEulerAngles);
		Game.More("wait 1");
		Assert.Equal(3f, X("Player 1"));
		Game.More("hold \"Player 1 Left\" 0; hold \"Player 1 Right\" 1; wait 1");
		Assert.Equal(P1.playerCharacterMouth.transform.localEulerAngles, teamMouth.localEulerAngles);
		Assert.Equal(-3f, X("Player 1"));
	}

	// The computer opponent.

	[Fact]
	public void TheComputerFollowsTheBallThatReachesItsTriggerUntilItTouchesIt()
	{
		Game.Match(1, "KeeperBall", "KeeperBall", "FieldZone");
		// After 1.6 s a single ball is in play and the computer is still at 0.
		Game.More("wait 1.6");
		GameObject ball = Game.Balls.Single();
		Assert.Equal(0f, X("Player 2"));
		// Once the ball enters AITriggerMedium, the computer follows it at 10 units a second,
		// reaching -2 after 0.2 s. Touching its collider clears ballToFollow, and it stays at -2.
		Game.More("trigger \"Player 2/AITriggerMedium\" \"" + ball.name + "\"; wait 0.2");
		Assert.Same(ball, AI.ballToFollow);
		Assert.Equal(-2f, X("Player 2"), 3);
		Game.More("collide \"Player 2/AICharacterCollider\" \"" + ball.name + "\"; wait 0.2");
		Assert.Null(AI.ballToFollow);
		Assert.Equal(-2f, X("Player 2"), 3);
	}

	[Theory]
	[InlineData("KeeperBall", "SuperEasy", 0.5f)]
	[InlineData("FroBall", "Easy", 1.25f)]
	[InlineData("RoboBall", "Hard", 2.25f)]
	public void TheComputersSpeedIsItsCharactersScaledByDifficulty(string character, string difficulty, float distance)
	{
		// The same 0.2 s chase as above: KeeperBall on SuperEasy covers 0.5 (2.5 a second, against
		// 10 with no difficulty given). FroBall on Easy covers 1.25 (6.25 a second), and RoboBall
		// on Hard covers 2.25 (11.25 a second).
		Game.Match(1, "KeeperBall", character, "FieldZone", difficulty: difficulty);
		Game.More("wait 1.6");
		Trigger("Player 2/AITriggerMedium", Game.Balls.Single());
		Game.More("wait 0.2");
		Assert.Equal(-distance, X("Player 2"), 3);
	}

	[Theory]
	[InlineData("Easy", 0)]
	[InlineData("Medium", 0)]
	[InlineData("Hard", 1)]
	public void TheComputerSpendsASurgeByItselfNearItsPostExceptOnHard(string difficulty, int left)
	{
		Game.Match(1, "KeeperBall", "KeeperBall", "IceZone", 300, difficulty);
		// A ball moving with negative z velocity is awaited and put in the trigger, then the
		// computer gets one unit. On Easy and Medium it spends the unit within 4 s, leaving an
		// EnergySurge under Player 2; on Hard it keeps it.
		GameObject ball = Await(b => b.GetComponent<Rigidbody>().velocity.z < 0);
		Trigger("Player 2/AITriggerMedium", ball);
		Game.More("send \"Player 2\" IncreaseEnergySurge; wait 0.1");
		Assert.Equal(1, AI.energySurgeAmount);
		for (int i = 0; i < 40 && AI.energySurgeAmount == 1; i++)
			Game.More("wait 0.1");
		Assert.Equal(left, AI.energySurgeAmount);
		Assert.Equal(left == 0, Program.Find("Player 2/EnergySurge(Clone)") != null);
	}

	[Fact]
	public void AtAFullMeterTheComputerRunsItsMoveByItselfAndRoboBallFreezesPlayerOne()
	{
		Game.Match(1, "KeeperBall", "RoboBall", "RobotZone");
		// Three units make the computer's RoboBall start its move within one frame and freeze
		// player 1 at once, whereas in two-player mode the freeze came after about a second.
		Game.More(Times(3, "send \"Player 2\" IncreaseEnergySurge") + "; frames 1");
		Assert.True(AI.roboBallSpecialMoveInPlay);
		Assert.Equal(0, AI.energySurgeAmount);
		Assert.NotNull(Program.Find("Player 2/RoboBallSpecialMove(Clone)"));
		Assert.True(P1.frozen);
		// Player 1 stays at 0 for 7.3 s though it holds left. By 7.7 s the freeze and the 7.5 s
		// move have ended, and it moves.
		Game.More("hold \"Player 1 Left\" 1; wait 7.3");
		Assert.Equal(0f, X("Player 1"));
		Game.More("wait 0.4");
		Assert.False(P1.frozen || AI.roboBallSpecialMoveInPlay);
		Assert.NotEqual(0f, X("Player 1"));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void OnlyAComputerOpponentKeepsItsScriptTriggerAndCollider(int players)
	{
		Game.Match(players, "KeeperBall", "KeeperBall", "FieldZone");
		bool computer = players == 1;
		// Expected in order: the computer script, a second PlayerControl, the trigger, the
		// collider on Player 2, and never a collider on Player 1.
		Assert.Equal(new[] { computer, !computer, computer, computer, false }, new[] { AI != null, P2 != null, Program.Find("Player 2/AITriggerMedium") != null,
			Game.Find<AICharacterCollider>("Player 2/AICharacterCollider") != null, Game.Find<AICharacterCollider>("Player 1/AICharacterCollider") != null });
	}

	// Added time and game over.

	[Fact]
	public void AddedTimeServesTheDrawnMultiBallThenAWinShowsUnlocksAndRestarts()
	{
		// A 5 second match whose balls all leave through Escape, so nobody scores before time is
		// up and added time follows.
		Game.Match(1, "KeeperBall", "FroBall", "IceZone", 5);
		LevelManager level = Game.Level;
		UIManager ui = UI;
		TimeUp();
		Assert.True(ui.addedTimeMultiBall.activeSelf);
		Assert.Equal("AddedTimeMultiBallAnim", ui.addedTimeMultiBall.GetComponent<Animation>().playing);
		// The multi-ball size is between 10 and 20 and shown in the added-time text. Once every
		// ball is out, all of them are scored for player 1.
		Until(() => level.state == 2);
		int amount = level.multiBallAmount;
		Assert.InRange(amount, 10, 20);
		Assert.Equal(amount.ToString(), ui.addedTimeMultiBallNumbers[0].text);
		Until(() => level.multiBallDeployFinished);
		Assert.Equal(amount, Game.Balls.Length);
		foreach (GameObject ball in Game.Balls)
			Hit(ball, "ColSouth");
		Game.More("wait 1.6");
		// The win counts in Wins and unlocks FroBallMilestone and TwiceAsManyMilestone, shown in
		// that order, and game over disables the pause buttons.
		Assert.Equal(1, PlayerPrefs.GetInt("Wins"));
		Assert.Equal(new[] { "FroBallMilestone", "TwiceAsManyMilestone" }, MilestonesShown());
		Assert.True(ui.gameOverPanel.enabled);
		Assert.All(ui.pauseButtons, b => Assert.False(b.interactable));

		// The game-over texts and buttons are set by messages here. The restart reloads IceZone
		// with a new LevelManager, state 0 and the timer back at 5, and the main menu button loads
		// MainMenu.
		Game.More("send 1PlayerUI(Clone) UpdateGameOverTexts \"You win!\"; send 1PlayerUI(Clone) UpdateGameOverButtons");
		Assert.All(ui.winnerTexts, t => Assert.True(t.enabled && t.text == "You win!"));
		Assert.All(ui.gameOverButtons, b => Assert.True(b.interactable));
		Game.More("send 1PlayerUI(Clone) RestartButtonPressed; frames 3");
		Assert.NotSame(level, Game.Level);
		Assert.Equal(new object[] { "IceZone", 0, 5f }, new object[] { Application.loadedLevelName, Game.Level.state, Game.Level.timer });
		Assert.Contains("scene MainMenu loaded", Game.More("send 1PlayerUI(Clone) MainMenuButtonPressed; frames 1"));
	}

	[Theory]
	[InlineData(1, 2, 0, "1PlayerUIPlayer1Wins", "Wins", 3, 4, 0.45f, "PlayerWins Cheering -")]
	[InlineData(1, 0, 2, "1PlayerUIPlayer2Wins", "Loses", 4, 3, 1.7f, "CompWins Booing -")]
	[InlineData(1, 1, 1, "1PlayerUIDraw", "Draws", 0, 0, 1f, "CompWins Booing -")]
	[InlineData(2, 0, 1, "2PlayerUIPlayer2Wins", "Loses", 4, 3, 1.7f, "PlayerWins - Cheering")]
	public void TheResultShowsWithCrowdsFacesMusicAndItsStatistic(int players, int score1, int score2, string clip, string statistic, int crowd1, int crowd2, float eyes, string sounds)
	{
		// Each row gives the players, the final score, the result animation, the statistic, both
		// crowds' states, player 1's eyes offset, and the music and crowd clips ("-" for none).
		// Player 1's eyes show 0.45 with NinoLaVidaWin on a win, 1.7 with NinoLaVidaLose on a
		// loss, and 1 with no animation on a draw. In two-player mode a win by player 2 plays
		// PlayerWins with its own crowd cheering, where the computer's win plays CompWins with
		// booing.
		Game.Match(players, "KeeperBall", "SolarBall", "FieldZone", 5);
		TimeUp();
		Score(score1, score2);
		Assert.Equal(clip, UI.anim.playing);
		Assert.Equal(new[] { crowd1, crowd2 }, new[] { Game.Find<Crowd>("Player1Crowd/CrowdFigure0").state, Game.Find<Crowd>("Player2Crowd/CrowdFigure0").state });
		Assert.Equal(eyes, P1.charEyesRend.material.mainTextureOffset.x);
		Assert.Equal(eyes == 1 ? null : eyes < 1 ? "NinoLaVidaWin" : "NinoLaVidaLose", P1.charAnim.playing);
		Assert.Equal(sounds, string.Join(" ", new[] { "Music/MusicSource2", "Player1Crowd", "Player2Crowd" }.Select(p => Game.Find<AudioSource>(p).clip?.name ?? "-")));
		// 3.1 s later the music turns to GameOver, and only the row's statistic key is 1.
		Game.More("wait 3.1");
		Assert.Equal("GameOver", Game.Find<AudioSource>("Music/MusicSource1").clip.name);
		Assert.Equal(new[] { "Wins", "Loses", "Draws" }.Select(s => s == statistic ? 1 : 0), new[] { "Wins", "Loses", "Draws" }.Select(PlayerPrefs.GetInt));
		// A draw or a loss shows no milestone.
		if (score1 <= score2)
			Assert.Empty(MilestonesShown());
	}

	[Theory]
	[InlineData(1, "IceZone", "FroBall", "", 2, 1, "FroBallMilestone TwiceAsManyMilestone")]
	[InlineData(1, "DesertZone", "SolarBall", "", 3, 2, "SolarBallMilestone")]
	[InlineData(1, "RobotZone", "RoboBall", "TwiceAsManyMilestone=1", 1, 0, "RoboBallMilestone")]
	[InlineData(1, "FieldZone", "FroBall", "", 1, 0, "TwiceAsManyMilestone")]
	[InlineData(1, "IceZone", "FroBall", "FroBallMilestone=1", 3, 2, "")]
	[InlineData(2, "IceZone", "FroBall", "", 1, 0, "")]
	public void AWinUnlocksOnlyTheMilestonesItEarnsAndHasNotYetUnlocked(int players, string arena, string opponent, string unlocked, int score1, int score2, string expected)
	{
		// Started plus the row's already unlocked keys, and every row is won by player 1 after
		// added time. Scores of 2-1 and 1-0 earn TwiceAsManyMilestone while 3-2 does not, and
		// beating FroBall in FieldZone gives no FroBallMilestone. Keys already set are not shown
		// again, and two-player wins earn none.
		Game.Match(players, "KeeperBall", opponent, arena, 5, prefs: Started + unlocked);
		TimeUp();
		Score(score1, score2);
		string[] shown = MilestonesShown();
		Assert.Equal(expected.Split(' ', StringSplitOptions.RemoveEmptyEntries), shown);
		// Each key is saved as 1 exactly when it was shown now or set beforehand.
		foreach (string key in new[] { "FroBallMilestone", "SolarBallMilestone", "RoboBallMilestone", "TwiceAsManyMilestone" })
			Assert.Equal(shown.Contains(key) || unlocked.Contains(key) ? 1 : 0, PlayerPrefs.GetInt(key));
	}

	// Pause.

	[Fact]
	public void PauseBackStopsTimeAndSoundUntilResumeAndTheOutroEnds()
	{
		Game.Match(1, "KeeperBall", "FroBall", "FieldZone");
		LevelManager level = Game.Level;
		// The pause stops time and sound, and held keys do nothing: the timer and player 1's x
		// stay the same.
		Game.More("press Pause/Back; frames 1");
		Assert.NotNull(Program.Find("PauseCanvas(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		float timer = level.timer;
		// A second press makes no new canvas but plays PauseMenuOutro and resumes sound at once.
		// Time restarts only when the canvas is destroyed, after which the timer falls and player
		// 1 moves.
		Game.More("hold \"Player 1 Left\" 1; wait 1; press Pause/Back; frames 1");
		Assert.Equal(timer, level.timer);
		Assert.Equal(0f, X("Player 1"));
		Assert.Single(Engine.RootObjects, o => o.name == "PauseCanvas(Clone)");
		Assert.Equal("PauseMenuOutro", Game.Find<Animator>("PauseCanvas(Clone)").playing);
		Assert.False(AudioListener.pause);
		Game.More("send PauseCanvas(Clone) Destroy; frames 2");
		Assert.Null(Program.Find("PauseCanvas(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(level.timer < timer && X("Player 1") > 0);
	}

	[Fact]
	public void ThePauseButtonPausesOnceAndMainMenuLeavesWithTimeAndSoundRunning()
	{
		Game.Match(2, "KeeperBall", "KeeperBall", "DesertZone");
		// Two PauseGame messages give a single canvas, and leaving for MainMenu restores time
		// scale 1 and sound.
		Game.More("send 2PlayerUI(Clone) PauseGame; send 2PlayerUI(Clone) PauseGame; frames 1");
		Assert.Single(Engine.RootObjects, o => o.name == "PauseCanvas(Clone)");
		Assert.Contains("scene MainMenu loaded", Game.More("send PauseCanvas(Clone) MainMenu; frames 1"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	// Tutorial.

	[Fact]
	public void TheFirstMatchShowsTheTutorialWhoseExitUnlocksKeeperBallAndStartsPlay()
	{
		// Without NinoLaVidaMilestone in prefs, the tutorial opens on panel 0, and play waits:
		// state stays 0 and no ball is served while panels show.
		Game.Match(1, "KeeperBall", "KeeperBall", "FieldZone", prefs: "PlayIntro=1");
		Tutorial tutorial = Game.Find<Tutorial>("TutorialCanvas(Clone)");
		Func<int[]> shown = () => Enumerable.Range(0, tutorial.panel.Length).Where(i => tutorial.panel[i].activeSelf).ToArray();
		Assert.Equal(new[] { 0 }, shown());
		// Each step is given 1.1 s. SetNextPanel shows panel 1 with the animation at speed 2, and
		// SetNoPanel shows panel 12.
		Game.More("send TutorialCanvas(Clone) SetNextPanel; wait 1.1");
		Assert.Equal(new[] { 1 }, shown());
		Assert.Equal(2f, tutorial.GetComponent<Animation>()["TutorialAnim"].speed);
		Game.More("send TutorialCanvas(Clone) SetNoPanel; wait 1.1");
		Assert.Equal(new[] { 12 }, shown());
		Assert.Equal(0, Game.Level.state);
		Assert.Empty(Game.Balls);

		// Exit removes the tutorial, shows and saves NinoLaVidaMilestone and sets state 1, and
		// within 8 s a ball is served.
		Game.More("send TutorialCanvas(Clone) SetExit; wait 1.1");
		Assert.Null(Program.Find("TutorialCanvas(Clone)"));
		Assert.Equal(new[] { "NinoLaVidaMilestone" }, MilestonesShown());
		Assert.Equal(1, PlayerPrefs.GetInt("NinoLaVidaMilestone"));
		Assert.Equal(1, Game.Level.state);
		Game.More("wait 8");
		Assert.NotEmpty(Game.Balls);
	}

	[Fact]
	public void TheTwoPlayerTutorialTurnsItsPanelsSideways()
	{
		Game.Match(2, "KeeperBall", "KeeperBall", "FieldZone", prefs: "PlayIntro=1");
		// In two-player mode every panel is rotated 270 degrees about z.
		Assert.All(Game.Find<Tutorial>("TutorialCanvas(Clone)").panel, p => Assert.Equal(270f, p.transform.localEulerAngles.z, 2));
	}
}
