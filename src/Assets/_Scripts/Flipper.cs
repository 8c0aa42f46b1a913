/*
 * Turns both flipper objects about z by RotationSpeed degrees per frame while their buttons are
 * held, and back when released; input is ignored while paused.
 */
using UnityEngine;

public class Flipper : MonoBehaviour {

	public GameObject L_Flipper;

	public GameObject R_Flipper;

	//フリッパーの回転スピード
	public float RotationSpeed;

	//左フリッパーの制限
	public float L_Max_Angle;
	public float L_Min_Angle;

	//右フリッパーの制限
	public float R_Max_Angle;
	public float R_Min_Angle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (StartButton.isPause)
			return;

		//左折
		if(Input.GetButton("Left Flip")){

			// The stops are the fixed values 5 and 60 degrees. A step can pass a stop by up to
			// RotationSpeed, so an angle of 58 with a speed of 4 ends at 62.
			if( L_Flipper.transform.eulerAngles.z < 60){
				L_Flipper.transform.Rotate(new Vector3(0,0,RotationSpeed));
			}
		}else{
			if( L_Flipper.transform.eulerAngles.z > 5){
				L_Flipper.transform.Rotate(new Vector3(0,0,-RotationSpeed));
			}
		}
		//右折
		if(Input.GetButton("Right Flip")){

			if(Mathf.Abs(R_Flipper.transform.eulerAngles.z) < 60){
				R_Flipper.transform.Rotate(new Vector3(0,0,RotationSpeed));
			}
		}else if(Mathf.Abs(R_Flipper.transform.eulerAngles.z) > 5){
		
			R_Flipper.transform.Rotate(new Vector3(0,0,-RotationSpeed));
		}
	}
	
}
