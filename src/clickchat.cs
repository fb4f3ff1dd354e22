/*
 * Marks which preset chat item was clicked by matching its name "itemchat0" to "itemchat15".
 */
using UnityEngine;
using UnityPluginForWindowsPhone;


public class clickchat : MonoBehaviour

{
		
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {

		for (int i = 0 ; i<16 ; i ++ ){
				if(gameObject.name.Equals("itemchat"+i)){
						ShareNetWork.isclickchat = true;
						ShareNetWork.iclickchat = i;
						break;
				}
		}
	}
}
