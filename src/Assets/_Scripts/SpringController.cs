/*
 * While Spring reports the ball resting on it and play is not paused, holding "Jump" builds
 * JumpPower, and releasing it fires the ball straight up at that speed. Three spring parts light
 * up one by one as the charge passes set fractions of maxJumpPower, and they go dark after launch.
 */
using UnityEngine;

public class SpringController : MonoBehaviour {
	
	public float maxJumpPower;
	public float deltaJumpPower;
	public AudioClip audioClip;
	private float JumpPower;
	private int powerLevel;
	public Color emitColor01 = Color.red;
	public Color emitColor02 = Color.red;
	public Color emitColor03 = Color.red;
	private Color emitColorClear = new Color(0f,0f,0f,0f);
	private GameObject Object_Ball;
	private GameObject Object_Spring1;
	private GameObject Object_Spring2;
	private GameObject Object_Spring3;
	private Renderer Renderer_Spring1;
	private Renderer Renderer_Spring2;
	private Renderer Renderer_Spring3;
	private Rigidbody Rigidbody_Ball;
	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		Object_Ball = GameObject.Find("Ball");
		Object_Spring1 = GameObject.Find("Shita1(Spring)");
		Object_Spring2 = GameObject.Find("Shita2");
		Object_Spring3 = GameObject.Find("Shita3");
		Renderer_Spring1 = Object_Spring1.GetComponent<Renderer>();
		Renderer_Spring2 = Object_Spring2.GetComponent<Renderer>();
		Renderer_Spring3 = Object_Spring3.GetComponent<Renderer>();
		// Enables the emission keyword so later _EmissionColor changes show on these materials.
		Renderer_Spring1.material.EnableKeyword("_EMISSION");
		Renderer_Spring2.material.EnableKeyword("_EMISSION");
		Renderer_Spring3.material.EnableKeyword("_EMISSION");
		Rigidbody_Ball = Object_Ball.GetComponent<Rigidbody>();//Ball の Rigidbody に arm を入れる
		audioSource = this.gameObject.GetComponent<AudioSource> ();
		if (audioSource != null) {
			audioSource.clip = audioClip;
		}
	}
	
	void FixedUpdate () {
		}
	
	void Update () {
		if (StartButton.isPause)
			return;
		if (Spring.Collision_Ball) {
			if (Input.GetButton ("Jump") && JumpPower < maxJumpPower) {
				// Charge grows at deltaJumpPower per second and is clamped, so with a max of 20
				// and a delta of 10 it reaches full power after 2 seconds.
				JumpPower += deltaJumpPower * Time.deltaTime;
				if (JumpPower > maxJumpPower) {
					JumpPower = maxJumpPower;
				}
			}
			if (Input.GetButtonUp ("Jump")) {//ボタンが上がってる時の代)
				// Sets velocity to (0, JumpPower, 0), replacing any motion the ball had.
				Rigidbody_Ball.velocity = new Vector3 (0f, JumpPower, 0f);
				JumpPower = 0;
				if(audioSource!=null){
					audioSource.PlayOneShot(audioClip);
				}
			}
			//バネ光らせ演出
			if (JumpPower / maxJumpPower > 0.3f && powerLevel == 0) {
				Renderer_Spring1.material.SetColor("_EmissionColor", emitColor01);
				powerLevel = 1;
			}
			if (JumpPower / maxJumpPower > 0.6f && powerLevel == 1) {
				Renderer_Spring2.material.SetColor("_EmissionColor", emitColor02);
				powerLevel = 2;
			}
			if (JumpPower / maxJumpPower > 0.9f && powerLevel == 2) {
				Renderer_Spring3.material.SetColor("_EmissionColor", emitColor03);
				powerLevel = 3;
			}
			// After a launch JumpPower is 0, so all three lights clear in that same Update.
			if (JumpPower == 0 && powerLevel != 0) {
				Renderer_Spring1.material.SetColor("_EmissionColor", emitColorClear);
				Renderer_Spring2.material.SetColor("_EmissionColor", emitColorClear);
				Renderer_Spring3.material.SetColor("_EmissionColor", emitColorClear);
				powerLevel = 0;
			}
		}
	}
}
