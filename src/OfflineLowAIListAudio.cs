/*
 * Plays one game sound per request. Other scripts write a code to numsound, and FixedUpdate plays
 * the matching clip once at volume, then sets numsound back to -1; code 100 stops the source
 * instead.
 */
using UnityEngine;

public class OfflineLowAIListAudio : MonoBehaviour {
	
	public AudioClip vachambongcai;
	public AudioClip codanhbicai;
	public AudioClip batdauchoi;
	public AudioClip saphetgio;
	public AudioClip biroi;
	public AudioClip chuyenturn;
	public AudioClip vabang;
	
	/// <summary>
	/// Only the last code written before a fixed step is played; -1 means nothing is pending.
	/// </summary>
	public static int numsound;
	/// <summary>
	/// Starts at 0, so clips are silent until another script sets it.
	/// </summary>
	public static float volume;
	
	void Start () 
	{
		numsound = -1;
		volume = 0;
    }
    
    void FixedUpdate()
    {
    	// With music off, pending requests are dropped rather than kept for later.
    	if (UnityPluginForWindowsPhone.ShareNetWork.isMusic == false)
    	{
    		numsound = -1;
    		return;
    	}
		switch (numsound)
		{
			case -1: 
			break;
			case 0:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume;
			base.GetComponent<AudioSource>().PlayOneShot(vachambongcai);
			}
			break;
			case 1:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume;
			base.GetComponent<AudioSource>().PlayOneShot(codanhbicai);
			}
			break;
			case 2:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume;
			base.GetComponent<AudioSource>().PlayOneShot(batdauchoi);
			}
			break;
			case 3:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume;
			base.GetComponent<AudioSource>().PlayOneShot(saphetgio);
			}
			break;
			case 4:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume;
			base.GetComponent<AudioSource>().PlayOneShot(biroi);
			}
			break;
			case 5:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume; 
			base.GetComponent<AudioSource>().PlayOneShot(chuyenturn);
			}
			break;
			case 6:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume;
			base.GetComponent<AudioSource>().PlayOneShot(vabang);
			}
			break;
			case 100:
			{
				numsound = -1;
			base.GetComponent<AudioSource>().volume = volume; 
			base.GetComponent<AudioSource>().Stop();
			}
			break;
		}
	}
}
