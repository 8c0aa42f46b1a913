/*
 * Bumper that, after any collision, pushes the ball along this object's local right axis by Force
 * and adds 500 points.
 */
using UnityEngine;

public class Bumper01 : MonoBehaviour {
	public float Force;
	private float emitTime;
	private bool Collision_Ball;
	private bool emitFlag;
	private GameObject Object_Ball;
	private GameObject Object_Bumper01;
	private Rigidbody Rigidbody_Ball;

	// Use this for initialization
	void Start () {
		Object_Ball = GameObject.Find("Ball");
		Object_Bumper01 = gameObject.transform.parent.gameObject;
		Rigidbody_Ball = Object_Ball.GetComponent<Rigidbody>();//Ball の Rigidbody に arm を入れる
	}

	void FixedUpdate () {
		if(Collision_Ball){
			// Adds to the ball's existing velocity instead of replacing it, in the first
			// FixedUpdate after the hit.
			Rigidbody_Ball.velocity += gameObject.transform.rotation * Vector3.right * Force;//当たった時のちょっと上にはじかせる

			ScoreSystem.addScore (500);
			Collision_Ball = false;
			}

		}

	void Update () {
		}

	void OnCollisionEnter(Collision collision){
		Collision_Ball = true;

		}
	}
