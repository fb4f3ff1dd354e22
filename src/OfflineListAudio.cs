/*
 * Plays sound cues on request. Other code writes a code into the static numsound, and optionally a
 * level into volume. FixedUpdate polls numsound each fixed tick, plays the matching clip through
 * this object's AudioSource, then sets numsound back to -1 so each request sounds once. Codes 0 to
 * 6 pick the seven clip fields in the order they are declared, and code 100 stops the source. Only
 * one request is served per tick, so a second write before the tick replaces the first.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineListAudio : MonoBehaviour 
{
    public AudioClip vachambongcai;
    public AudioClip codanhbicai;
    public AudioClip batdauchoi;
    public AudioClip saphetgio;
    public AudioClip biroi;
    public AudioClip chuyenturn;
    public AudioClip vabang;
    
    /// <summary>
    /// Pending cue code, where -1 means nothing to play. Codes other than 0–6 and 100 are left in
    /// place and never played.
    /// </summary>
    public static int numsound;
    /// <summary>
    /// Copied onto the AudioSource just before each cue. It starts at 0, so cues are silent until
    /// something raises it.
    /// </summary>
    public static float volume;


    // Use this for initialization
    void Start()
    {
        numsound = -1;
        volume = 0;
    }

    // FixedUpdate is called at a fixed time interval
    void FixedUpdate()
    {
        // With music off, a pending request is dropped rather than kept, so it will not play later
        // when music is switched back on.
        if(ShareNetWork.isMusic == false)
        {
            numsound = -1;
            return;
        }
        switch (numsound)
        {
            case 0:
                {
                    numsound = -1;
                    // The level is set on the source first because PlayOneShot plays at the
                    // source's volume.
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(vachambongcai);
                    break;
                }
            case 1:
                {
                    numsound = -1;
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(codanhbicai);
                    break;
                }
            case 2:
                {
                    numsound = -1;
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(batdauchoi);
                    break;
                }
            case 3:
                {
                    numsound = -1;
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(saphetgio);
                    break;
                }
            case 4:
                {
                    numsound = -1;
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(biroi);
                    break;
                }
            case 5:
                {
                    numsound = -1;
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(chuyenturn);
                    break;
                }
            case 6:
                {
                    numsound = -1;
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(vabang);
                    break;
                }
            // Code 100 stops whatever the AudioSource is playing instead of starting a clip.
            case 100:
                {
                    numsound = -1;
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().Stop();
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
}
