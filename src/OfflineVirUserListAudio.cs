/*
 * Plays sounds that other code requests by setting the static numsound and volume. FixedUpdate
 * plays the matching clip once through this object's AudioSource and sets numsound back to -1.
 * Codes 0 to 7 pick the named clips, 100 stops playback, and codes from 10 up pick chat clips
 * loaded from Resources/Chat.
 */
using UnityEngine;

public class OfflineVirUserListAudio : MonoBehaviour {

    public AudioClip vachambongcai;
    public AudioClip codanhbicai;
    public AudioClip batdauchoi;
    public AudioClip saphetgio;
    public AudioClip biroi;
    public AudioClip chuyenturn;
    public AudioClip vabang;
    public AudioClip thanhtich;
	public static int numsound;
	public static float volume;

    /// <summary>
    /// Start replaces this array with whatever LoadAll finds, so its length is the number of clips
    /// under Resources/Chat.
    /// </summary>
    public AudioClip[] chat = new AudioClip[16];


	 void Start () {
		numsound = -1;
		volume = 0;
        chat = Resources.LoadAll<AudioClip>("Chat");
	}

	void FixedUpdate () {
		if (!UnityPluginForWindowsPhone.ShareNetWork.isMusic) {
			// The request is discarded rather than kept, so it does not play later when music
			// comes back on.
			numsound = -1;
			return;
		}
		switch (numsound) {
		case 0://vachambongcai
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(vachambongcai);
			break;
		case 1://codanhbicai
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot (codanhbicai);
			break;
		case 2://batdauchoi
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot (batdauchoi);
			break;
		case 3://saphetgio
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot (saphetgio);
			break;
		case 4://biroi
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot (biroi);
			break;
		case 5://chuyenturn
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot (chuyenturn);
			break;
		case 6://vabang
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot (vabang);
			break;
		case 7:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot (thanhtich);
			break;
		case 100:
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().Stop();
			break;
		case -1:
			break;
		default:
			GetComponent<AudioSource>().volume = volume;
			// The chat index is numsound minus 10, so code 12 plays chat[2].
			GetComponent<AudioSource>().PlayOneShot(chat[numsound-10]);
			numsound = -1;
			break;
		}
	}
}
