/*
 * Update records whether "Left Flip" is held, and FixedUpdate turns LFlipController toward
 * rotationMax or back toward rotationMin. A collision counts as a hit only while the flipper is
 * partway up and the button is held; the next FixedUpdate then launches the ball.
 */
using UnityEngine;

public class LeftFlipper : MonoBehaviour {

	public float RotationSpeed;
	public float Force;
	public float rotationMax;
	public float rotationMin;

	private bool Collision_Ball;
	private bool LeftFlip;
	private GameObject Object_Ball;
	private GameObject LFlipController;
	private Rigidbody Rigidbody_Ball;

	// Use this for initialization
	void Start () {
		Object_Ball = GameObject.Find("Ball");
		Rigidbody_Ball = Object_Ball.GetComponent<Rigidbody>();//Ball の Rigidbody に arm を入れる
		LFlipController = GameObject.Find ("LFlipController");
	}

	void FixedUpdate () {

		// 左フリッパーの回転
		if (LeftFlip) {
			//FlipperControllerのtransform参照、eulerAngles（これが実際の値になる）で回転できる
			if( LFlipController.transform.eulerAngles.z <= rotationMax){//左フリッパーの回転の制限なのだが、eulerAnglesはz軸回転だけなので、左右対称的なz回転にしなくちゃいけない。
				LFlipController.transform.Rotate(new Vector3(0,0,RotationSpeed));//度数法で表記
			}
		}else{
			if( LFlipController.transform.eulerAngles.z >= rotationMin){
				LFlipController.transform.Rotate(new Vector3(0,0,-RotationSpeed));
			}
		}

		if(Collision_Ball){
			// The rotated down axis is a unit vector, so speed is Force times the ball's distance
			// from the controller: Force 3 at 2 units gives 6, and farther balls go faster.
			Rigidbody_Ball.velocity = gameObject.transform.rotation * Vector3.down * Force * (LFlipController.transform.position - Object_Ball.transform.position).magnitude;//LFlipControllerのRot*当たった時のちょっと上にはじかせる
			Collision_Ball = false;
			Debug.Log("Flip");
			}
		}


	 void Update () {
		if (Input.GetButton("Left Flip")) {

			LeftFlip = true;//左フリッパーがOnの状態の時
		}else{
			LeftFlip = false;//左フリッパーがOFFの状態の時
			}

		}
		

	void OnCollisionEnter(Collision collision){
		//左フリッパーの回転制限
		if(LFlipController.transform.eulerAngles.z<60 ){
			//左側が起きてないともう一つ上のifを読まず外に出る。
			if( LFlipController.transform.eulerAngles.z > 5 && Input.GetButton("Left Flip")){
				Collision_Ball = true;//フリッパーとボールがぶつかったらtrueになる
				Debug.Log("hit");
				}
			}
		}
	}
