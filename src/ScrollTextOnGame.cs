/*
 * Runs a ticker of in-game notifications from ShareNetWork.player.vNotificationOnGame. FixedUpdate
 * starts one when the list is non-empty and the player is logged in and not disconnected.
 * initscroll shows the first entry and rotates or removes it, the text slides left a step per
 * fixed update, and after a pause of more than five seconds completeScroll starts the next. The
 * isscrolling and iscallscroll flags keep a second ticker from starting while one runs.
 */
using UnityEngine;

public class ScrollTextOnGame : MonoBehaviour {

	private bool isscrolling;
	private bool iscallscroll;
	private bool ismovetextdithoi;

	private bool iscrollnext;

	public GameObject sFrame;
	public GameObject tvscrolltext;
	public GameObject pivotxon;
	public GameObject pivotxoff;

	private float last_time_scrollnext;

	// Use this for initialization
	void Start () {
		isscrolling = false;
		iscallscroll = false;
		ismovetextdithoi = false;
		iscrollnext = false;
	}

	void initscroll(){
		isscrolling = true;
		sFrame.SetActive (true);
		string[] stringSeparators = new string[] {"\n"};
		
		// Lines are joined with a space before each one, so "a\nb" becomes " a b".
		string[] arrContent = UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame [0].content.Split (stringSeparators, System.StringSplitOptions.None);
		string content = string.Empty;
		foreach (string items in arrContent) {
			content = content +" "+ items;  
		}
		tvscrolltext.GetComponent<TextMesh> ().text = content;
		// Places the text's centre half its width right of pivotxon, so its left edge starts at
		// that pivot.
		tvscrolltext.transform.position = new Vector3 (pivotxon.transform.position.x + tvscrolltext.GetComponent<Renderer> ().bounds.size.x / 2, pivotxon.transform.position.y, tvscrolltext.transform.position.z);

		// An entry with numscroll above one is decremented and moved to the end, so others show in
		// between. For example, numscroll 2 shows now and once more later, then is removed.
		if(UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame [0].numscroll>1){
			UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame [0].numscroll--;

			UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame.Add(UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame [0]);
			UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame.RemoveAt(0);
		}else{
			UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame [0].numscroll--;
			UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame.RemoveAt(0);
		}

		ismovetextdithoi = true;
	}
	
	public void completeScroll(){
		isscrolling = false;
		iscallscroll = false;
	
		if(UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame.Count>0 && UnityPluginForWindowsPhone.ShareNetWork.isLogin && !UnityPluginForWindowsPhone.ShareNetWork.disconnect){
			initscroll();
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(UnityPluginForWindowsPhone.ShareNetWork.player!=null && UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame!=null && UnityPluginForWindowsPhone.ShareNetWork.player.vNotificationOnGame.Count>0 && UnityPluginForWindowsPhone.ShareNetWork.isLogin && !UnityPluginForWindowsPhone.ShareNetWork.disconnect && !isscrolling && !iscallscroll){
			iscallscroll = true;
			sFrame.SetActive (true);
			initscroll();
		} 

		if(ismovetextdithoi){
			// Moves the text 0.02 units per fixed step until its right edge reaches pivotxoff.
			if(tvscrolltext.transform.position.x>pivotxoff.transform.position.x-tvscrolltext.GetComponent<Renderer>().bounds.size.x/2){

				tvscrolltext.transform.position = new Vector3 (tvscrolltext.transform.position.x-0.02f, tvscrolltext.transform.position.y, tvscrolltext.transform.position.z);

			}else{
				ismovetextdithoi=false;
				tvscrolltext.transform.position = pivotxon.transform.position;
				tvscrolltext.GetComponent<TextMesh>().text=string.Empty;
				last_time_scrollnext = Time.time;
				sFrame.SetActive(false);
				iscrollnext=true;
			}
		}
		// The pause is measured in game time from the moment the text finished; completeScroll
		// then clears both flags so the next entry can start.
		if(iscrollnext && Time.time-last_time_scrollnext>5){
			iscrollnext=false;
			completeScroll();
		}
	}
}
