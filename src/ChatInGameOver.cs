/*
 * Toggles the chat frame after a match: CallChat opens it on the first call and closes it on the
 * next. Clicking the collider of an object named schat does the same.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;


public class ChatInGameOver : MonoBehaviour
{	
	public GameObject sFrameChat;	
	private bool isshowchat;	
	// Use this for initialization
	void Start ()
	{
		isshowchat = false;		
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
	
	void OnMouseDown ()
	{
		if (name.Equals ("schat")) {
			CallChat ();
		}		
	}
	
	public void CallChat ()
	{
		if (!isshowchat) {
			isshowchat = true;
			sFrameChat.SetActive (true);
		} else {
			isshowchat = false;
			CallCloseMessageChat ();
		}
	}
	
	public void CallCloseMessageChat ()
	{
		sFrameChat.SetActive (false);
	}
}
