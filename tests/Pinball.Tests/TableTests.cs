// Plays the example's Main scene through its own commands, as a player would, then reads the scene.
// The scripts keep static state, so the tests of this one class run one at a time, each from a fresh scene.
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class TableTests {
	/// <summary>
	/// xUnit creates a new instance for each test, so each test starts from the scene its
	/// constructor builds.
	/// </summary>
	readonly Table table;
	static readonly Vector3 still = new Vector3 (0, 0, 0);

	public TableTests () {
		// Statics from an earlier test are reset first: paused, no spring contact, and every
		// button released; EndFrame then clears those releases so none reads as just released.
		StartButton.isPause = true;
		Spring.Collision_Ball = false;
		foreach (string button in new [] { "Jump", "Left Flip", "Right Flip", "DaiPan" })
			Input.SetButton (button, false);
		Input.EndFrame ();
		table = new Table ();
	}

	void Play (params string[] commands) {
		foreach (string command in commands)
			table.Do (command);
	}

	static Transform Of (string name) {
		return GameObject.Find (name).transform;
	}

	static Vector3 Velocity {
		get { return GameObject.Find ("Ball").GetComponent<Rigidbody> ().velocity; }
	}

	// ReqSender's line from what the commands started, waited for a few seconds at most
	string Sent (params string[] commands) {
		string log = Path.Combine (Application.dataPath, "ReqSender.log");
		int before = Lines (log).Length;
		Play (commands);
		// Checks up to 50 times, 100 ms apart, so about five seconds; the first line added after
		// the commands is returned, or null.
		for (int i = 0; i < 50; i++, Thread.Sleep (100)) {
			string[] lines = Lines (log);
			if (lines.Length > before)
				return lines [before];
		}
		return null;
	}

	static string[] Lines (string log) {
		return File.Exists (log) ? File.ReadAllLines (log) : new string [0];
	}

	[Fact]
	public void StartButtonUnpausesAndHidesTheTitle () {
		// While paused, holding Left Flip leaves L_Flipper at 0 and the title shown.
		Play ("press Left Flip", "frames 3");
		Assert.Equal (0, Of ("L_Flipper").eulerAngles.z);
		Assert.NotNull (GameObject.Find ("Title"));
		Play ("click", "frames 1");
		Assert.True (Of ("L_Flipper").eulerAngles.z > 0);
		Assert.Null (GameObject.Find ("Title"));
	}

	[Fact]
	public void PlungerChargesLightsAndLaunchesStraightUp () {
		// Counting the frame that follows "press Jump", Jump has been held 5 frames at this check,
		// then 15, 24 and 29 at the later ones.
		Play ("click", "hit Spring", "press Jump", "frames 4");
		Assert.Equal (0, Table.Lit ());
		Play ("frames 10");
		Assert.Equal (1, Table.Lit ());
		Play ("frames 9");
		Assert.Equal (2, Table.Lit ());
		Play ("frames 5");
		Assert.Equal (3, Table.Lit ());
		Play ("frames 50", "release Jump");
		// The launch speed equals the maxJumpPower of 30 that Table sets.
		Assert.Equal (new Vector3 (0, 30, 0), Velocity);
		Assert.Equal (0, Table.Lit ());
	}

	[Fact]
	public void FlippersTurnUpToTheLimitAndBack () {
		Play ("click", "press Left Flip", "press Right Flip", "frames 10");
		Assert.Equal (60, Of ("L_Flipper").eulerAngles.z);
		Assert.Equal (60, Of ("R_Flipper").eulerAngles.z);
		Play ("release Left Flip", "release Right Flip", "frames 10");
		Assert.Equal (0, Of ("L_Flipper").eulerAngles.z);
		Assert.Equal (0, Of ("R_Flipper").eulerAngles.z);
	}

	[Fact]
	public void FlipControllersTurnAndKickTheBall () {
		Play ("click", "press Left Flip", "press Right Flip", "frames 10");
		// The controllers stop at 50 degrees while L_Flipper and R_Flipper reach 60.
		Assert.Equal (50, Of ("LFlipController").eulerAngles.z);
		Assert.Equal (50, Of ("RFlipController").eulerAngles.z);
		Play ("hit LFlipController");
		Transform controller = Of ("LFlipController");
		float distance = (controller.position - Of ("Ball").position).magnitude;
		// At 50 degrees, down turns to about (0.77, -0.64, 0), which is scaled by Force 5 and by
		// the distance from controller to ball.
		Assert.Equal (controller.rotation * Vector3.down * 5 * distance, Velocity);
		Play ("release Left Flip", "frames 10");
		Assert.Equal (0, Of ("LFlipController").eulerAngles.z);
	}

	[Fact]
	public void BumpersPushTheBallAndScore () {
		Play ("click", "hit Bumper01");
		// From the running totals: Bumper01 adds 500, the single cylinder its Score of 1000, the
		// double cylinder 1500 and ScoreGetter 100.
		Assert.Equal ("000000500", Table.Shown ("ScoreText"));
		Assert.Equal (Of ("Bumper01").rotation * Vector3.right * 4, Velocity);
		Play ("hit Bumper_Cylinder");
		Assert.Equal ("000001500", Table.Shown ("ScoreText"));
		// The cylinder pushes the ball straight away from its own position at Force 8.
		Assert.Equal ((Of ("Ball").position - Of ("Bumper_Cylinder").position).normalized * 8, Velocity);
		Play ("hit Bumper_Double");
		Assert.Equal ("000003000", Table.Shown ("ScoreText"));
		Play ("hit ScoreGetter");
		Assert.Equal ("000003100", Table.Shown ("ScoreText"));
		Play ("hit Bumper02");
		Assert.Equal (Of ("Bumper02").rotation * Vector3.up * 12, Velocity);
	}

	[Fact]
	public void ScoreShowsNineDigitsAndTheLives () {
		Play ("click", "hit ScoreGetter", "enter Rakka");
		Assert.Equal ("000000100", Table.Shown ("ScoreText"));
		Assert.Equal ("1", Table.Shown ("LifeText"));
	}

	[Fact]
	public void ScoreStopsAt999999999 () {
		// 999999000 plus the cylinder's 1000 makes 1000000000, which needs ten digits; the text
		// shows 999999999.
		ScoreSystem.addScore (999999000);
		Play ("click", "hit Bumper_Cylinder");
		Assert.Equal ("999999999", Table.Shown ("ScoreText"));
		ScoreSystem.resetScore ();
		ScoreSystem.addScore (600000000);
		Play ("hit Bumper_Double");
		Assert.Equal ("999999999", Table.Shown ("ScoreText"));
	}

	[Fact]
	public void NudgeOncePerPress () {
		Play ("click", "hit Bumper02");
		Vector3 before = Velocity;
		Play ("press DaiPan", "frames 5");
		// DaiPan is held for the press frame plus 5 more, yet y is scaled by 0.9 only once.
		Assert.Equal (before.y * 0.9f, Velocity.y);
		Assert.InRange (Velocity.x - before.x * 0.9f, -2f, 2f);
	}

	[Fact]
	public void ThreeDrainsEndTheGameAndSendTheScore () {
		Play ("click", "hit ScoreGetter");
		// The ball is moved off its start first, so the check after the drain shows it really went
		// back.
		Of ("Ball").position = still;
		Play ("enter Rakka");
		Assert.Equal (new Vector3 (-1.07f, -9.5f, 14.93f), Of ("Ball").position);
		Play ("enter Rakka");
		Assert.Equal ("0", Table.Shown ("LifeText"));
		// The third drain, with no lives left, sends the score 100 and rank 5.
		Assert.Equal ("姓 名 100 5", Sent ("enter Rakka"));
		// This frame lets the requested level load, which rebuilds the texts and the title.
		Play ("frames 1");
		Assert.Equal ("000000000", Table.Shown ("ScoreText"));
		Assert.Equal ("2", Table.Shown ("LifeText"));
		Assert.NotNull (GameObject.Find ("Title"));
		Assert.True (StartButton.isPause);
	}

	[Theory]
	[InlineData (999999999, 0)]
	[InlineData (100000, 3)]
	[InlineData (20000, 4)]
	[InlineData (19999, 5)]
	[InlineData (0, 6)]
	public void RankFollowsTheScore (int score, int rank) {
		ScoreSystem.addScore (score);
		Play ("click", "enter Rakka", "enter Rakka");
		// The first two drains only take lives; the third ends the game and sends the line.
		Assert.Equal ("姓 名 " + score + " " + rank, Sent ("enter Rakka"));
	}

	[Fact]
	public void PlayerInTheRestartZoneSendsAndResetsTheScore () {
		Play ("click", "hit ScoreGetter");
		// Restarter and Player both have only a Collider2D, so this contact goes through
		// OnTriggerEnter2D.
		Assert.Equal ("http://localhost:8080/api/ 姓 名 100 0", Sent ("enter Restarter Player"));
		Assert.Equal (0, ScoreSystem.getScore ());
	}

	[Fact]
	public void ControlsDoNothingWhilePausedOrOffTheSpring () {
		// Still paused here; Bumper02 throws the ball, and DaiPan must leave that velocity
		// unchanged.
		Play ("hit Bumper02");
		Vector3 thrown = Velocity;
		Play ("press DaiPan", "frames 2", "release DaiPan");
		Assert.Equal (thrown, Velocity);
		// After "leave Spring", Jump no longer launches and the ball stays at rest.
		Play ("click", "hit Spring", "leave Spring", "press Jump", "frames 5", "release Jump");
		Assert.Equal (still, Velocity);
	}

	[Fact]
	public void ContactsThatDoNothing () {
		// The right controller is hit while Right Flip is not held, and the bumpers touch Player
		// rather than the Ball.
		Play ("click", "hit RFlipController", "hit Bumper02 Player", "hit Bumper_Cylinder Player");
		Assert.Equal (still, Velocity);
		Assert.Equal (0, ScoreSystem.getScore ());
		// With only one name, the Ball enters Restarter; the score of 1000 stays and the title
		// remains hidden.
		Play ("hit Bumper_Cylinder", "frames 3", "enter Restarter");
		Assert.Equal ("000001000", Table.Shown ("ScoreText"));
		Assert.Null (GameObject.Find ("Title"));
	}
}
