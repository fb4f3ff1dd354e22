/*
 * Plays sound effects from a queue. Other code adds string codes to the static numsound list, and
 * FixedUpdate plays at most one per fixed step through this object's AudioSource, while a separate
 * soundbackground source carries the looping music. Turning ShareNetWork.isMusic off, which code
 * "101" also does, makes the next step clear the whole queue.
 */
using UnityEngine;
using System.Collections;

public class ListAudio : MonoBehaviour {

    /*
     * sound : 
     * 0: chuyen man hinh
     * 1: thang cuoc
     * 2: chuyen tien
     * 3: nut bam
     * 4 : tim thay doi chui
     * 5 : thua cuoc
     */

    public AudioClip messagedialog;
	public AudioClip chuyenmanhinh;
	public AudioClip chuyentien;
	public AudioClip nutbam;
	public AudioClip timduocdoithu;
	public AudioClip thangcuoc;
	public AudioClip thuacuoc;

    public AudioClip startluckybox;
    public AudioClip matluotluckybox;
    public AudioClip themluotluckybox;
    public AudioClip ketqualuckybox;
    public AudioClip quaynhanhluckybox;
    public AudioClip quaychamluckybox;
    public AudioClip tanglevel;
    public AudioSource  soundbackground;

    public static ArrayList numsound;
    public static float volumebackground=1.0f;

	// Use this for initialization
	void Start () {
        // Keeps a list created before this Start, such as the one Control.Awake makes and
        // Control.Start fills, so queued codes are not discarded.
        if (numsound == null)
        {
            numsound = new ArrayList();
        }
	}

    // Update is called once per frame
	void FixedUpdate () {

        // Clearing here means codes queued while music is off are discarded, not delayed.
        if (!UnityPluginForWindowsPhone.ShareNetWork.isMusic)
        {
            numsound.Clear();
            return;
        }

		if (numsound.Count > 0) {

			// The cast requires string entries; anything else throws. Each case removes its entry
			// first. An entry with no matching case is never removed, so it stays at index 0 and
			// every later code waits behind it.
			switch (((string)numsound[0])) {
			case "0":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (chuyenmanhinh);
				break;

			case "1":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (thangcuoc);
				break;

			case "2":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (chuyentien);
				break;

			case "3":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (nutbam);
				break;

			case "4":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (timduocdoithu);
				break;

			case "5":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (thuacuoc);
				break;

			case "7":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (startluckybox);
				break;

			case "8":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (ketqualuckybox);
				break;
            case "9":
			    numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (tanglevel);
				break;
            // Plays the transition clip and also makes sure background music is running at the
            // current volumebackground.
            case "10":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (chuyenmanhinh);

				if (!soundbackground.isPlaying) {
					soundbackground.Play ();
				}
				soundbackground.volume = volumebackground;
                
                break;
            case "11":
                numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (quaynhanhluckybox);
                break;
            case "12":
                numsound.RemoveAt (0);
			
				GetComponent<AudioSource> ().PlayOneShot (quaychamluckybox);
                break;
            // Stopping this source cuts any one-shot clips still sounding on it. Play restarts the
            // background source from the beginning even if it was already playing.
            case "13":
                numsound.RemoveAt (0);
				GetComponent<AudioSource> ().Stop ();
				soundbackground.Play ();
                break;
            case "14":
                numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (themluotluckybox);
                break;
			case "15":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (matluotluckybox);
				break;
            case "16":
                numsound.RemoveAt(0);
                GetComponent<AudioSource>().PlayOneShot(messagedialog);
                break;
			case "100":
				numsound.RemoveAt (0);
                if(!soundbackground.isPlaying){
				    soundbackground.Play ();
                }
				soundbackground.volume = volumebackground;
				break;
			// Setting isMusic false makes the following FixedUpdate clear whatever is still
			// queued.
			case "101":
				numsound.RemoveAt (0);
                if (soundbackground.isPlaying)
                {
                    soundbackground.Stop();
                }
                UnityPluginForWindowsPhone.ShareNetWork.isMusic = false;
				break;
            
			}
			
		}
	}
}
