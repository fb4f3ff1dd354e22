/*
 * Shows debug text on the GUIText named debugText. Static flags set elsewhere are read once per
 * frame in Update; each writes str with a fixed label and count, then clears itself so it shows
 * once. Setting fl swaps FrameMenu for FramePlay.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public static string str=string.Empty;
	public GameObject FramePlay;
	public GameObject FrameMenu;
	public static bool fl;
	public static GameObject debugText;
	public static bool iscase1, iscase15, iscase16, iscase17, iscase18, iscase19;
	public static bool init;
	public static int count;
	public static bool display;
	void OnEnable () {
		fl = false;
		count = 0;
		debugText = GameObject.Find ("debugText");
		debugText.GetComponent<GUIText> ().text = "chua co gi\n";
		// All flags start cleared, so nothing is shown until code sets one.
		iscase19 = iscase18 = iscase17 = iscase16 = iscase15 = iscase1 = display = false;
		init = true;
	}
	
	public static void clear(){
		debugText.GetComponent<GUIText> ().text = string.Empty;
	}
	void Update () {
		if(fl){
			fl = false;
			FrameMenu.SetActive(false);
			FramePlay.SetActive(true);
		}
		// When several flags are set in one frame, only the last one checked stays on screen.
		if (iscase1) {
			debugText.GetComponent<GUIText> ().text = str + " case 1 true " + count;
			iscase1 = false;
		}
		if (iscase15) {
			debugText.GetComponent<GUIText> ().text = str + " case 15 true " + count;
			iscase15 = false;
		}
		if (iscase16) {
			debugText.GetComponent<GUIText> ().text = str + " case 16 true " + count;
			iscase16 = false;
		}
		if (iscase17) {
			debugText.GetComponent<GUIText> ().text = str + " case 17 true " + count;
			iscase17 = false;
		}
		if (iscase18) {
			debugText.GetComponent<GUIText> ().text = str + " case 18 true " + count;
			iscase18 = false;
		}
		if (iscase19) {
			debugText.GetComponent<GUIText> ().text = str + " case 19 true " + count;
			iscase19 = false;
		}
		if (display) {
			display = false;
			debugText.GetComponent<GUIText> ().text = str + " ";
		}
	}
}
