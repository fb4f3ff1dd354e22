/*
 * Fills the ranking screen's labels with localized text from static strings on LanguageScene when
 * the component starts.
 */
using UnityEngine;

public class PublicRank : MonoBehaviour {
	
 
	
	/// <summary>
	/// Labels are set in the Unity inspector; one left unassigned makes Start throw when its text
	/// is set.
	/// </summary>
	public UILabel playvswinhoa;
	
	public UILabel tournamenthoa;
	
	public UILabel winningshoa;
	
	public UILabel timeremaininghoa;
	
	
	public UILabel top3awards;
	
	public UILabel tophoa;
	
	public UILabel playername;
	
	public UILabel victorieshoa;
    void Start () {
		
		 
		
		playvswinhoa.text = UnityPluginForWindowsPhone.LanguageScene.playvswinhoa;
		
		tournamenthoa.text = UnityPluginForWindowsPhone.LanguageScene.tournamenthoa;
		
		winningshoa.text = UnityPluginForWindowsPhone.LanguageScene.winningshoa;
		
		timeremaininghoa.text = UnityPluginForWindowsPhone.LanguageScene.timeremaininghoa;
		
		
		top3awards.text = UnityPluginForWindowsPhone.LanguageScene.top3awards;
		
		tophoa.text = UnityPluginForWindowsPhone.LanguageScene.tophoa;
		
		// The names differ from here on: playername takes playernamehoa and victorieshoa takes
		// tienthanghoa.
		playername.text = UnityPluginForWindowsPhone.LanguageScene.playernamehoa;
		
		victorieshoa.text = UnityPluginForWindowsPhone.LanguageScene.tienthanghoa;
		
		
	}
	void Update () {
	
	}
}
