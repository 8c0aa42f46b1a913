// The host's part for the table: builds the Main scene in code, runs its frames and plays the typed commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

/// <summary>
/// Table keeps no scene of its own: the objects live in the static GameObject.scene list, and Input
/// and Application are static too, so building a second Table clears and rebuilds the same shared
/// scene.
/// </summary>
public class Table {
	public const string Commands = "commands: click | press B | release B | frames N | hit A [B] | leave A [B] | enter A [B]"
		+ " (B is the Ball when left out; buttons: Jump, Left Flip, Right Flip, DaiPan)";

	public Table () {
		// Each Frame call stands for 0.02 s, so 50 frames make one second for any script that
		// scales by Time.deltaTime.
		Time.deltaTime = 0.02f;
		// Load builds the same objects whatever this name says; the name is only recorded.
		Application.loadedLevelName = "Main";
		Load ();
	}

	// drops the scene, builds Main anew and starts it
	void Load () {
		// After the clear, Find no longer sees old objects, though scripts may still hold
		// references to them.
		GameObject.scene.Clear ();
		GameObject canvas = Add ("Canvas", 0, 0);
		Add ("Title", 0, 0, canvas);
		GameObject startButton = Add ("StartButton", 0, 0, canvas);
		startButton.AddComponent<Button> ();
		startButton.AddComponent<StartButton> ();
		// These starting texts, nine zeros and 2 lives, are also what the tests expect after a
		// game ends and Main reloads.
		Add ("ScoreText", 0, 0, canvas).AddComponent<Text> ().text = "000000000";
		Add ("LifeText", 0, 0, canvas).AddComponent<Text> ().text = "2";
		Add ("ScoreSystem", 0, 0).AddComponent<ScoreSystem> ();

		GameObject ball = Add ("Ball", -1.07f, -9.5f);
		ball.tag = "Ball";
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<AudioSource> ();
		// With both a 3D and a 2D collider on the Ball, an enter command can deliver both
		// OnTriggerEnter and OnTriggerEnter2D to whatever the Ball touches.
		ball.AddComponent<Collider> ();
		ball.AddComponent<Collider2D> ();
		Ball script = ball.AddComponent<Ball> ();
		script.audioClip_rakka = Clip ("rakka");
		script.audioClip_daipan = Clip ("daipan");
		script.Force = 10;

		Add ("Spring", -1.07f, -10).AddComponent<Spring> ();
		GameObject springController = Add ("SpringController", -1.07f, -11);
		springController.AddComponent<AudioSource> ();
		SpringController spring = springController.AddComponent<SpringController> ();
		spring.maxJumpPower = 30;
		spring.deltaJumpPower = 50;
		spring.audioClip = Clip ("spring");
		// Lit reads these three segments; a fresh Material has no "_EmissionColor", and GetColor
		// then returns a default Color with alpha 0, so all start unlit.
		foreach (string segment in new [] { "Shita1(Spring)", "Shita2", "Shita3" })
			Add (segment, -1.07f, -11).AddComponent<Renderer> ();

		// The controllers and the flipper bodies are separate objects; State reports the angles of
		// both.
		LeftFlipper left = Add ("LFlipController", -3, -8).AddComponent<LeftFlipper> ();
		left.RotationSpeed = 10;
		left.Force = 5;
		left.rotationMax = 45;
		left.rotationMin = 5;
		RightFlipper right = Add ("RFlipController", 1, -8).AddComponent<RightFlipper> ();
		right.RotationSpeed = 10;
		right.Force = 5;
		right.rotationMax = 45;
		right.rotationMin = 5;
		Flipper flipper = Add ("Flipper", 0, -8).AddComponent<Flipper> ();
		flipper.L_Flipper = Add ("L_Flipper", -3, -8);
		flipper.R_Flipper = Add ("R_Flipper", 1, -8);
		flipper.RotationSpeed = 10;

		// Bumper01 is parented to Bumpers, but the Transform does no parent maths, so its position
		// and 30-degree angle are its own.
		GameObject bumper01 = Add ("Bumper01", 2, 3, Add ("Bumpers", 2, 3));
		bumper01.transform.eulerAngles = new Vector3 (0, 0, 30);
		bumper01.AddComponent<Bumper01> ().Force = 4;
		GameObject bumper02 = Add ("Bumper02", -2, 3);
		bumper02.transform.eulerAngles = new Vector3 (0, 0, 20);
		bumper02.AddComponent<Bumper02> ().Force = 12;
		Cylinder ("Bumper_Cylinder", 0, false);
		Cylinder ("Bumper_Double", 2, true);
		Add ("ScoreGetter", 0, 5).AddComponent<ScoreGetter> ();

		// "enter Rakka" passes this 3D collider to the Ball, and the Ball's colliders to Rakka.
		GameObject rakka = Add ("Rakka", 0, -12);
		rakka.tag = "Rakka";
		rakka.AddComponent<Collider> ();
		// Restarter and Player carry only a Collider2D, so contacts between them raise only
		// OnTriggerEnter2D.
		GameObject restarter = Add ("Restarter", 0, -13);
		restarter.AddComponent<Collider2D> ();
		restarter.AddComponent<Restarter> ();
		GameObject player = Add ("Player", 0, -13);
		player.tag = "Player";
		player.AddComponent<Collider2D> ();

		// Start goes to inactive objects too, unlike Frame; the snapshot keeps the loop unchanged
		// if a handler adds objects.
		foreach (GameObject o in GameObject.scene.ToArray ())
			o.SendMessage ("Start");
	}

	static GameObject Add (string name, float x, float y, GameObject parent = null) {
		GameObject o = new GameObject (name);
		// Every object sits at z 14.93, so distances between objects depend only on x and y.
		o.transform.position = new Vector3 (x, y, 14.93f);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	static void Cylinder (string name, float x, bool isDouble) {
		GameObject o = Add (name, x, 0);
		o.AddComponent<AudioSource> ();
		Bumper_Cylinder bumper = o.AddComponent<Bumper_Cylinder> ();
		bumper.Force = 8;
		bumper.Score = 1000;
		bumper.isDouble = isDouble;
		bumper.audioClip = Clip ("bumper");
	}

	// FixedUpdate, then Update, then OnGUI on every active object; a level asked for is loaded after the frame
	public void Frame () {
		// Each message runs over all objects before the next starts, so every FixedUpdate of a
		// frame comes before any Update; an object deactivated mid-frame misses the later passes.
		foreach (string message in new [] { "FixedUpdate", "Update", "OnGUI" })
			foreach (GameObject o in GameObject.scene.ToArray ())
				if (o.activeSelf)
					o.SendMessage (message);
		// Cleared only after all three passes, so a released button reads as up for every script
		// during exactly one frame.
		Input.EndFrame ();
		// Loading waits until the passes end, so a LoadLevel from inside a handler does not clear
		// the scene while it is being walked.
		if (Application.levelToLoad != null) {
			Application.loadedLevelName = Application.levelToLoad;
			Application.levelToLoad = null;
			Load ();
		}
	}

	// plays one typed command, then tells the table's state; every command but frames is followed by one frame
	public string Do (string line) {
		// Button names keep their spaces: "press Left Flip" gives rest "Left Flip", while a is
		// looked up as "Left" and goes unused.
		string[] words = line.Trim ().Split (' ');
		string rest = string.Join (" ", words.Skip (1));
		GameObject a = GameObject.Find (words.Length > 1 ? words [1] : "");
		// With one name, as in "hit Bumper01", b is the Ball.
		GameObject b = GameObject.Find (words.Length > 2 ? words [2] : "Ball");
		int frames;
		switch (words [0]) {
		case "click":
			GameObject.Find ("StartButton").GetComponent<Button> ().onClick.Invoke ();
			break;
		case "press":
		case "release":
			if (rest == "")
				return Commands;
			Input.SetButton (rest, words [0] == "press");
			break;
		case "frames":
			// A negative count runs no frames and still reports the state.
			if (!int.TryParse (rest, out frames))
				return Commands;
			for (int i = 0; i < frames; i++)
				Frame ();
			return State ();
		case "hit":
		case "leave":
			if (a == null || b == null)
				return Commands;
			string message = words [0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit";
			// Each side receives a Collision naming the other, so "hit Spring" tells both Spring
			// and Ball.
			a.SendMessage (message, new Collision { gameObject = b });
			b.SendMessage (message, new Collision { gameObject = a });
			break;
		case "enter":
			if (a == null || b == null)
				return Commands;
			Enter (a, b);
			Enter (b, a);
			break;
		default:
			return Commands;
		}
		// This extra frame lets scripts act on the click, button change or contact before the
		// state is read.
		Frame ();
		return State ();
	}

	// a trigger's contact: each hears of the other's collider of its own kind, as Unity does
	static void Enter (GameObject o, GameObject other) {
		// Enter(Rakka, Ball) sends both trigger messages, since the Ball has both colliders;
		// Enter(Ball, Rakka) sends only OnTriggerEnter.
		if (other.GetComponent<Collider> () != null)
			o.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
		if (other.GetComponent<Collider2D> () != null)
			o.SendMessage ("OnTriggerEnter2D", other.GetComponent<Collider2D> ());
	}

	public string State () {
		// Ball, the texts and the flipper objects must be active here, since Find skips inactive
		// objects.
		Rigidbody ball = GameObject.Find ("Ball").GetComponent<Rigidbody> ();
		return string.Format ("score {0} life {1} | ball {2} velocity {3} | LFlipController {4} RFlipController {5} L_Flipper {6} R_Flipper {7} | spring lit {8} | title {9}",
			Shown ("ScoreText"), Shown ("LifeText"), ball.transform.position, ball.velocity, Angle ("LFlipController"), Angle ("RFlipController"),
			Angle ("L_Flipper"), Angle ("R_Flipper"), Lit (), GameObject.Find ("Title") != null ? "shown" : "hidden");
	}

	// how many spring segments light (emission colour)
	public static int Lit () {
		return new [] { "Shita1(Spring)", "Shita2", "Shita3" }.Count (n => GameObject.Find (n).GetComponent<Renderer> ().material.GetColor ("_EmissionColor").a > 0);
	}

	public static string Shown (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static float Angle (string name) {
		// Angles are wrapped into [0, 360), so a turn of -5 degrees reads 355.
		return GameObject.Find (name).transform.eulerAngles.z;
	}
}
