/*
 * Plays queued sound effects. Other code adds string codes to the static numsound list, and each
 * FixedUpdate plays the clip for the code at the head, or starts or stops the looping background
 * source for "100" and "101". While ShareNetWork.isMusic is false, the queue is emptied instead.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
public class AudioTour : MonoBehaviour {
	public AudioClip batdautour;
	public AudioClip timthay1;
	public AudioClip bot1;
	public AudioClip thuatran;
	public AudioClip thangtran;
	public AudioClip nutbam;
	public AudioSource  soundbackground;
	
	public static ArrayList numsound;
	public static float volumebackground=1.0f;
	// Use this for initialization
	void Start () {
		// Start assigns a new list every time, so any codes queued earlier are dropped.
		numsound = new ArrayList();
	}
	
	
	// Update is called once per frame
	void FixedUpdate () {
		if (!ShareNetWork.isMusic){
			numsound.Clear();
			return;
		}
		
		// Only one code is consumed per fixed step. A code with no matching case is never removed
		// and stays at the head.
		if (numsound.Count > 0) {
			
			switch (((string)numsound[0])) {
			case "0":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (batdautour);
				break;
				
			case "1":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (timthay1);
				break;
				
			case "2":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (bot1);
				break;
				
			case "3":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (nutbam);
				break;
				
			case "4":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (thuatran);
				break;
				
			case "5":
				numsound.RemoveAt (0);
				GetComponent<AudioSource> ().PlayOneShot (thangtran);
				break;
				
			case "100":
				numsound.RemoveAt (0);
				
				if(!soundbackground.isPlaying){
					soundbackground.Play ();
				}
				soundbackground.volume = volumebackground;
				break;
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
