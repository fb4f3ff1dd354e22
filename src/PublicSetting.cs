/*
 * Fills the settings labels with localized text from LanguageScene each time the object is
 * enabled, then activates Menu.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class PublicSetting : MonoBehaviour {
	public UILabel shareappswithyourfriend;
	public UILabel loginfacebook;
	public UILabel loginzalravan;
	public UILabel loginguestaccount;
	public UILabel changepassword;
	public UILabel moregame;
	public UILabel help;
	public UILabel sound;
	public UILabel showinvitationtoplay;
	public UILabel cahngepasssetting;
	public UILabel oldpasssetting;
	public UILabel newpasssetting;
	public UILabel retynewpasssetting;
	public GameObject Menu;
	
	/// <summary>
	/// The text is reassigned on every enable, so a language change made while this object is
	/// inactive shows up the next time it is enabled.
	/// </summary>
	void OnEnable () {
		shareappswithyourfriend.text=LanguageScene.shareappswithyourfriend;
		loginfacebook.text=LanguageScene.loginfacebook;
		loginzalravan.text=LanguageScene.loginzalravan;
		loginguestaccount.text=LanguageScene.loginguestaccount;
		changepassword.text=LanguageScene.changepassword;
		moregame.text=LanguageScene.moregame;
		help.text=LanguageScene.help;
		sound.text=LanguageScene.sound;
		showinvitationtoplay.text=LanguageScene.showinvitationtoplay;
		cahngepasssetting.text=LanguageScene.cahngepasssetting;
		oldpasssetting.text=LanguageScene.oldpasssetting;
		newpasssetting.text=LanguageScene.newpasssetting;
		retynewpasssetting.text=LanguageScene.retynewpasssetting;
		// Menu is turned on only after its labels are filled.
		Menu.SetActive(true);
	}
	void Update () {
	
	}
}
