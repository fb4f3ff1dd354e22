/*
 * Plays sound effects requested through the static numsound and volume: the next FixedUpdate plays
 * the stored code once on this object's AudioSource and resets numsound to -1. Codes 0 to 7 pick
 * the named clips, 100 stops playback, and any other value except -1 plays chat[numsound - 10].
 * While ShareNetWork.isMusic is false each request is discarded.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class MainListAudio : MonoBehaviour {
	public AudioClip vachambongcai;
	public AudioClip codanhbicai;
	public AudioClip batdauchoi;
	public AudioClip saphetgio;
	public AudioClip biroi;
	public AudioClip chuyenturn;
	public AudioClip vabang;
	public AudioClip thanhtich;
	/// <summary>
	/// Replaced in OnEnable by the clips found under Resources/Chat, so its length becomes their
	/// count.
	/// </summary>
	public AudioClip[] chat = new AudioClip[16];
	public static int numsound;
	public static float volume;
	/// <summary>
	/// Each enable clears any pending request and sets volume to 0, so a request plays silently
	/// until volume is set.
	/// </summary>
	void OnEnable()
	{
		numsound = -1;
		volume = 0.0f;
		chat = Resources.LoadAll<AudioClip> ("Chat");
	}
	
	
	void FixedUpdate ()
	{
		if (!ShareNetWork.isMusic) {
			numsound = -1;
			return;
		}
		switch(numsound)
		{
		case 0:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(vachambongcai);
			break;
		case 1:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(codanhbicai);
			break;
		case 2:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(batdauchoi);
			break;
		case 3:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(saphetgio);
			break;
		case 4:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(biroi);
			break;
		case 5:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(chuyenturn);
			break;
		case 6:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(vabang);
			break;
		case 7:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(thanhtich);
			break;
		case 100:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().Stop();
			break;
		case -1:
			break;
			// E.g. numsound 12 plays chat[2]; here numsound is reset after PlayOneShot, not
			// before.
			default:
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().PlayOneShot(chat[numsound-10]);
				numsound = -1;
				break;
		}
	}
}//end main class
