/*
 * When a "Player"-tagged 2D collider enters this trigger, it requests a reload of the current
 * scene. It then starts ReqSender.exe with a local API address, two name tokens, the score and 0,
 * and zeroes the score; lives are not reset here.
 */
using UnityEngine;
using System.Diagnostics;

namespace UnityStandardAssets._2D
{
    public class Restarter : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
        	if (other.tag == "Player") {
				Application.LoadLevel (Application.loadedLevelName);
				print ("Entered");

				Process process = new Process ();
				process.StartInfo.FileName = Application.dataPath + "/ReqSender.exe";
				process.StartInfo.Arguments = "http://localhost:8080/api/" + " " + "姓" + " " + "名" + " " + ScoreSystem.getScore() + " 0";
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.UseShellExecute = false;
				process.Start ();
				ScoreSystem.resetScore();
				}
		}
    }
}
