/*
 * Round bumper that pushes the ball straight away from its centre at speed Force once per contact.
 * It then adds Score points, or doubles the score if isDouble is set, and plays audioClip when an
 * AudioSource exists.
 */
using UnityEngine;

public class Bumper_Cylinder : MonoBehaviour {
	public float Force;
	public int Score;
	public bool isDouble;
	public AudioClip audioClip;
	private float count;
	private float emitTime;
	private bool Collision_Ball;
	private GameObject Object_Ball;
	private Rigidbody Rigidbody_Ball;
	private AudioSource audioSource;
	// Use this for initialization
	void Start () {
		Object_Ball = GameObject.Find("Ball");
		Rigidbody_Ball = Object_Ball.GetComponent<Rigidbody>();//Ball の Rigidbody に arm を入れる
		audioSource = this.gameObject.GetComponent<AudioSource> ();
		if (audioSource != null) {
			audioSource.clip = audioClip;
		}
	}

	void FixedUpdate () {
		// count is reset to 0 on each new contact and raised after the push, so a ball resting
		// against the bumper is pushed only once until it leaves and touches again.
		if(Collision_Ball && count == 0){
			Rigidbody_Ball.velocity = (Object_Ball.transform.position - this.gameObject.transform.position).normalized  * Force;
			if (isDouble) {
				ScoreSystem.doubleScore();
			} else {
				ScoreSystem.addScore (Score);
			}
			if(audioSource!=null){
				audioSource.PlayOneShot (audioClip);
			}
			count++;
			Debug.Log ("Bump");
		}
		}

	void Update () {
		}

	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Ball") {
			Collision_Ball = true;
			count = 0;
			}
		}

	void OnCollisionExit(Collision other){
		if (other.gameObject.tag == "Ball") {
			Collision_Ball = false;
			}
		}
}
