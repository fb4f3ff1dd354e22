/*
 * Clears the shared debug string and the linked UILabel's text on start, and marks it not shown.
 */
using UnityEngine;

public class debugTextScript : MonoBehaviour {

	public static bool isshown;

	public static string str;
	public GameObject label;
	
	void Start () {
	
		str = "";

		label.GetComponent<UILabel>().text = str;
		isshown = false;
		
	}
	
	void Update () {
	
	}

}
