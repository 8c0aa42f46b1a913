/*
 * Adds 100 points per collision with a Ball-tagged object; other collisions only print.
 */
using UnityEngine;

public class ScoreGetter : MonoBehaviour {

	void OnCollisionEnter(Collision other){
		print ("onCollision");
		if(other.gameObject.tag=="Ball"){
			ScoreSystem.addScore(100);
			print ("onCollision2");
			}
		}
}
