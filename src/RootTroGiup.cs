/*
 * Fills the help screen's labels with the current language strings from LanguageScene at Start,
 * including the seven feedback reason items. The uigame root is activated only after every label
 * has been set.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class RootTroGiup : MonoBehaviour
{
	public GameObject uigame;
	public UILabel about;
	public UILabel tvLydo;
	public UILabel tvlydotext;
	public UILabel tvNoiDung;
	public UILabel lbdefault;
	public UILabel itemthich;
	public UILabel itemghet;
	public UILabel itemcantrogiup;
	public UILabel itemkhongvochoidc;
	public UILabel itemthongbaoloi;
	public UILabel itemgopynangcap;
	public UILabel itemlydokhac;
	
	void Start ()
	{
		about.text = LanguageScene.about;
		tvLydo.text = LanguageScene.readsonsfeedback;
		tvNoiDung.text = LanguageScene.contentfeedback;
		lbdefault.text = LanguageScene.enteryourfeedback;
		// The reason label starts with the first item's text until the player picks another.
		itemthich.text = tvlydotext.text = LanguageScene.itemthich;
		itemghet.text = LanguageScene.itemghet;
		itemcantrogiup.text = LanguageScene.itemcantrogiup;
		itemkhongvochoidc.text = LanguageScene.itemkhongvochoidc;
		itemthongbaoloi.text = LanguageScene.itemthongbaoloi;
		itemgopynangcap.text = LanguageScene.itemgopynangcap;
		itemlydokhac.text = LanguageScene.itemlydokhac;
		uigame.SetActive (true);
	}
	
	void Update ()
	{
	}
}
