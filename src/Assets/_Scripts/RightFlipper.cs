/*
 * Mirrors the left flipper for "Right Flip" and RFlipController. Update samples the button, and
 * FixedUpdate steps the controller between rotationMin and rotationMax. After a qualifying hit,
 * the ball's velocity is set along this object's local down axis, scaled by Force and by the
 * ball's distance from the controller.
 */
using UnityEngine;

public class RightFlipper : MonoBehaviour {

	public float RotationSpeed;
	public float Force;
	public float rotationMax;
	public float rotationMin;

	private bool Collision_Ball;
	private bool RightFlip;
	private GameObject Object_Ball;
	private GameObject RFlipController;
	private Rigidbody Rigidbody_Ball;

	// Use this for initialization
	void Start () {
		Object_Ball = GameObject.Find("Ball");
		Rigidbody_Ball = Object_Ball.GetComponent<Rigidbody>();//Ball の Rigidbody に arm を入れる
		RFlipController = GameObject.Find ("RFlipController");
	}

	void FixedUpdate () {

		// 右フリッパーの回転
		if (RightFlip) {
			if( Mathf.Abs(RFlipController.transform.eulerAngles.z)	<= rotationMax){
				RFlipController.transform.Rotate(new Vector3(0,0,RotationSpeed));
			}
		}else{
			if( Mathf.Abs(RFlipController.transform.eulerAngles.z) >= rotationMin){
				RFlipController.transform.Rotate(new Vector3(0,0,-RotationSpeed));
			}
		}

		if(Collision_Ball){
			Rigidbody_Ball.velocity = gameObject.transform.rotation * Vector3.down * Force * (RFlipController.transform.position - Object_Ball.transform.position).magnitude;
			Collision_Ball = false;
			Debug.Log("Flip");
		}
	}


	void Update () {
		if (Input.GetButton("Right Flip")) {

			RightFlip = true;

		}else{
			RightFlip = false;
		}			
	}
	

	void OnCollisionEnter(Collision collision){
		//右フリッパーの回転制限
		if(Mathf.Abs(RFlipController.transform.eulerAngles.z)<60 ){
			// A hit counts only while the angle is strictly between 5 and 60 degrees and the
			// button is held; these fixed bounds are separate from rotationMin and rotationMax.
			if( Mathf.Abs(RFlipController.transform.eulerAngles.z) > 5 && Input.GetButton("Right Flip")){
				Collision_Ball = true;
				Debug.Log("Hit");
			}
		}
	}
}
