/*
 * Holds score and lives in static fields shared by all scripts, caps the score at 999999999, and
 * writes both to the ScoreText and LifeText UI objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreSystem : MonoBehaviour {

	private static int score;
	private static int MAXLIFE = 2;
	public static int life;

	// Use this for initialization
	void Start () {
		score = 0;
		resetLife ();	
		}
	
	void OnGUI () {
		
		string tmpScore = score.ToString();
		string tmpString = string.Empty;
		// Pads to nine digits: 1234 has length 4, so i runs from 1 to 5 and the result is
		// "000001234".
		for (int i= 1;i + tmpScore.Length <= 9;i++){
			tmpString += "0";
		}
		tmpString += tmpScore;
		GameObject.Find("ScoreText").GetComponent<Text>().text = tmpString;//表示の桁
		GameObject.Find("LifeText").GetComponent<Text>().text = life.ToString();//表示の桁
		}


	public static void doubleScore(){
		// This cannot overflow int: score is at most 999999999, and twice that is below
		// int.MaxValue.
		score *= 2;
		if (score >= 1000000000) {
			score = 999999999;
			}
		}
	public static void addScore(int x){
		score += x;
		if (score >= 1000000000) {
			score = 999999999;
			}

		}

	public static int getScore(){
		return score;
		}

	public static void resetScore(){
		score = 0;
		}
	public static void resetLife(){
		life = MAXLIFE;
		}

}
