/*
 * Owns the static isPause flag, true at start, which Ball, Flipper and SpringController check.
 * Clicking this Button clears the flag and hides the root's "Title" child.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButton : MonoBehaviour {
	public static bool isPause=true;
	
	void OnGUI(){
	}

	public void OnClick(){
		isPause = false;
		Debug.Log("Clicked START");
		this.transform.root.FindChild ("Title").gameObject.SetActive(false);
		}
	
	void Start () {
		Button btn = GetComponent<Button>();
		btn.onClick.AddListener(OnClick);
		}
	void Update () {}
}
