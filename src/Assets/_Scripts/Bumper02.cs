/*
 * Bumper that, after a Ball-tagged collision, sets the ball's velocity to this object's local up
 * axis times Force, discarding its previous motion; it gives no points.
 */
using UnityEngine;

public class Bumper02 : MonoBehaviour {
	public float Force;
	private bool Collision_Ball;
	private GameObject Object_Ball;
	private Rigidbody Rigidbody_Ball;

	// Use this for initialization
	void Start () {
		Object_Ball = GameObject.Find("Ball");
		Rigidbody_Ball = Object_Ball.GetComponent<Rigidbody>();//Ball の Rigidbody に arm を入れる
		}

	void FixedUpdate () {
		if(Collision_Ball){
			Rigidbody_Ball.velocity = gameObject.transform.rotation * Vector3.up * Force;
			Collision_Ball = false;
			}
		}


	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Ball") {
			Collision_Ball = true;
			}
		}

	}
