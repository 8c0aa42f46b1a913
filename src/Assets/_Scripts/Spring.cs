/*
 * When the ball touches the plunger, it stops the ball dead and sets the static Collision_Ball
 * that SpringController reads. The flag is cleared when any object leaves contact.
 */
using UnityEngine;

public class Spring : MonoBehaviour {
	public static bool Collision_Ball;
	private GameObject Object_Ball;
	private Rigidbody Rigidbody_Ball;

	// Use this for initialization
	void Start () {
		Object_Ball = GameObject.Find("Ball");
		Rigidbody_Ball = Object_Ball.GetComponent<Rigidbody>();//Ball の Rigidbody に arm を入れる
	}

	void Update () {
		}
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Ball"){
			Collision_Ball = true;
			//バネとの当たり判定
			Rigidbody_Ball.velocity = new Vector3 (0f, 0f, 0f);
			Debug.Log("Spring");
		}
	}
	void OnCollisionExit(Collision collision){
		Collision_Ball = false;
		}
}
