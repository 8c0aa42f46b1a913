/*
 * Jolts the ball once per "DaiPan" press, and handles the ball entering a "Rakka" trigger: it
 * costs a life and respawns the ball. When lives run out, it ranks the score and passes score and
 * rank to ReqSender.exe. It then resets ScoreSystem, reloads "Main" and sets the pause flag.
 */
using UnityEngine;
using System.Diagnostics;

public class Ball : MonoBehaviour {
	public float Force;
	public AudioClip audioClip_rakka;
	public AudioClip audioClip_daipan;
	private bool wasDaipan;
	private bool toggleDaipan; 
	private AudioSource audioSource_rakka;
	private AudioSource audioSource_daipan;
	private Rigidbody rigidbody;

	// Use this for initialization
	void Start () {
		rigidbody = this.gameObject.GetComponent<Rigidbody> ();
		audioSource_rakka = this.gameObject.GetComponent<AudioSource> ();
		audioSource_rakka.clip = audioClip_rakka;
		audioSource_daipan = this.gameObject.GetComponent<AudioSource> ();
		audioSource_daipan.clip = audioClip_daipan;
		wasDaipan = false;
		toggleDaipan = false;
		}


	// Update is called once per frame
	void Update () {
		if (StartButton.isPause)
			return;
		if (Input.GetButton ("DaiPan")) {
			// toggleDaipan stays true while the button is held, so one press sets wasDaipan only
			// once, and FixedUpdate consumes it.
			if (!toggleDaipan) {
				wasDaipan = true;
				toggleDaipan = true;
				}
			}
		else {
			toggleDaipan = false; 
			}
		}

	void FixedUpdate(){
		if (wasDaipan) { 
			audioSource_daipan.PlayOneShot (audioClip_daipan);
			wasDaipan = false;
			// Keeps 90% of the velocity and adds a random x push between -2 and 2, so (0,5,3)
			// becomes (x, 4.5, 2.7) with x anywhere in that range.
			rigidbody.velocity = rigidbody.velocity * 0.9f + new Vector3 (2f, 0, 0)*Random.Range (-1f, 1f);
			
			}
		}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Rakka") {
			ScoreSystem.life--;
			this.gameObject.transform.position = new Vector3(-1.07f, -9.5f, 14.93f);
			audioSource_rakka.PlayOneShot(audioClip_rakka);
			// life starts at 2, so the third drop (2, 1, 0, -1) ends the game.
			if(ScoreSystem.life<0){
				int rank = 1;
				// The capped maximum from ScoreSystem gets rank 0. Random.Range(0,100) yields 0 to
				// 99, so < 5 is a 5% chance and < 10 a 10% chance of rank 7.
				if (ScoreSystem.getScore () == 999999999) {
					rank = 0;
				} else if (ScoreSystem.getScore () >= 100000000) {
					if (Random.Range (0, 100) < 5) {
						rank = 7;
					} else {
						rank = 1;
					}
				} else if (ScoreSystem.getScore () >= 1000000) {
					if (Random.Range (0, 100) < 5) {
						rank = 7;
					} else {
						rank = 2;
					}
				} else if (ScoreSystem.getScore () >= 500000) {
					if (Random.Range (0, 100) < 10) {
						rank = 7;
					} else {
						rank = 3;
					}

				} else if (ScoreSystem.getScore () >= 100000) {
					rank = 3;
				} else if (ScoreSystem.getScore () >= 20000) {
					rank = 4;
				} else if (ScoreSystem.getScore () == 0) {
					rank = 6;
				} else if (ScoreSystem.getScore () < 20000) {
					rank = 5;
				}
				Process p = new Process ();
				p.StartInfo.FileName = Application.dataPath + "/ReqSender.exe";
			    p.StartInfo.Arguments = "姓 名 " + ScoreSystem.getScore () + " " + rank;
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.UseShellExecute = false;
				p.Start ();
				ScoreSystem.resetScore ();
				ScoreSystem.resetLife();
				Application.LoadLevel ("Main");
				StartButton.isPause=true;
				}
			}	 
		}
	
}
