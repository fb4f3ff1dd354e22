/*
 * Fills the local player's name, level and avatar widgets when the scene starts and keeps the
 * screen awake. Afterwards it sends a TCP message at most every five seconds while a connected
 * session exists. The avatar comes from the cached ShareNative.textFb2 texture if it is set;
 * otherwise a coroutine downloads it into that cache.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class OfflineLowAIControl : MonoBehaviour
{
	public static bool initcontrol;
	public static string msl;
	public static string sll;
	public static string mlevel;
	public static string slevel;
	public static string tiencuoc;
	public static string hostname;
	public GameObject tvNameMaster;
	public GameObject tvLevelMaster;
	public GameObject savataryou;
	private float lasttimetcpsyn;
	// Use this for initialization
	void Start ()
	{
		ShareNetWork.iscalldrawiconpublicinvite = true;
		Screen.sleepTimeout = -1;
		initcontrol = true;
		// A negative value makes the first Update send at once instead of waiting five seconds.
		lasttimetcpsyn = -1;
		creategameplaymenu ();
	}
	
	private void OnDisable ()
	{
		ShareNetWork.icurrscene = 4;
	}
	
	void Update ()
	{
		if (ShareNetWork.session != null && !ShareNetWork.disconnect && (lasttimetcpsyn < 0 || Time.time - lasttimetcpsyn > 5f)) {
			lasttimetcpsyn = Time.time;
			// Message code 105 carrying the single byte 1; the timestamp is set before sending, so
			// the next attempt waits five seconds either way.
			Message tmpout = new Message(105);
			myIO.writeByte(1, tmpout);
			if (ShareNetWork.session != null) {
				ShareNetWork.session.sendMessageTCP (tmpout);
			}
		}	
	}
	
	public void creategameplaymenu ()
	{
		if (ShareNetWork.player == null)
			return;
		hostname = ShareNetWork.player.nick;
		if (hostname.Equals (ShareNetWork.player.nick)) {
			msl = ShareNetWork.player.nick;
			mlevel = string.Empty + ShareNetWork.player.getLevel ();
			// Names of up to 12 trimmed characters are shown whole; longer ones are cut to their
			// first 11, so a 15-character name shows 11.
			if (ShareNetWork.player.name.Trim ().Length <= 12) {
				tvNameMaster.GetComponent<UILabel> ().text = ShareNetWork.player.name.Trim ();
			} else {
				tvNameMaster.GetComponent<UILabel> ().text = ShareNetWork.player.name.Trim ().Substring (0, 11);
			}             
			tvLevelMaster.GetComponent<UILabel> ().text = mlevel;
		}
		
		if (ShareNetWork.player.nick.Equals (hostname)) {
			if (ShareNetWork.player.ilogin == 0) {
				if (ShareNative.textFb2 != null) {
					GetTexture (savataryou, ShareNative.textFb2);
				} else
					StartCoroutine (LoadAvatar (ShareNetWork.player.nick));
			}
		}
	}
	
	IEnumerator LoadAvatar (string uid)
	{
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return url;
		// On an error or an empty body the coroutine stops without setting the cache, so a later
		// call downloads again.
		if (!string.IsNullOrEmpty (url.error) || url.bytes == null || url.bytes.Length == 0) {
			url.Dispose ();
			yield break;
		}
		ShareNative.textFb2 = new Texture2D (145, 145, TextureFormat.DXT1, false);
		GetTexture (savataryou, ShareNative.textFb2);
		url.LoadImageIntoTexture (ShareNative.textFb2);
		url.Dispose ();
	}
	
	void GetTexture (GameObject a, Texture2D t)
	{
		SpriteRenderer renderer = a.GetComponent<SpriteRenderer> ();
		// Needs a SpriteRenderer that already has a sprite, because its rect is reused for the new
		// sprite, which is pivoted at the centre.
		renderer.sprite = Sprite.Create (t, renderer.sprite.rect, new Vector2 (0.5f, 0.5f));
	}
}
