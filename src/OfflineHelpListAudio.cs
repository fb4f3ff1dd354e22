using UnityEngine;

public class OfflineHelpListAudio : MonoBehaviour {	
	public AudioClip vachambongcai;//phát ra âm thanh va chạm giữa bóng cái và bóng số
	public AudioClip codanhbicai;//phát ra âm thanh đánh gậy vào bóng cái
	public AudioClip batdauchoi;// phát ra âm thanh câu bắt đầu chơi
	public AudioClip saphetgio;//phát ra âm thanh câu Sắp hết giờ
	public AudioClip biroi;//Phát ra âm thanh cho trường hợp bị rơi
	public AudioClip chuyenturn;
	public AudioClip vabang;

	/// <summary>
	/// Sound request slot: other classes write a code here and FixedUpdate plays it once. -1 means
	/// idle; an unknown code is ignored and not reset.
	/// </summary>
	public static int numsound;
	public static float volume;
	// Use this for initialization
	void Start () {
		numsound = -1;
		volume = 0.0f;
	}

	/// <summary>
	/// Each case clears numsound first so a sound plays only once per request. Only one request is
	/// held, so two set in the same step keep the last.
	/// </summary>
	void FixedUpdate () {
		switch(numsound){
		case 0 :{
				numsound = -1;
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().PlayOneShot(vachambongcai);
				break;
			}case 1 :{
				numsound = -1;
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().PlayOneShot(codanhbicai);
				break;
			}case 2 :{//bắt đầu game
				numsound = -1;
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().PlayOneShot(batdauchoi);
				break;
			}case 3 :{//sắp hết giờ
				numsound = -1;
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().PlayOneShot(saphetgio);
				break;
			}case 4 :{
				numsound = -1;
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().PlayOneShot(biroi);
				break;
			}case 5 :{
				numsound = -1;
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().PlayOneShot(chuyenturn);
				break;
			}
		case 6 :{
			numsound = -1;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(vabang);
			break;
		}
			// Stops every sound on this source, used when a game ends.
			case 100 :{//dừng tất cả âm thanh
				numsound = -1;
				GetComponent<AudioSource>().volume = volume;
				GetComponent<AudioSource>().Stop();
				break;
			}
		}
	}
}
