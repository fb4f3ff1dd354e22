using UnityEngine;
using AssemblyCSharp;
using UnityPluginForWindowsPhone;
using Facebook;
using Facebook.MiniJSON;

public class RangoaiControl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable ()
	{
		// Non-tournament games, or a lost UDP link, go back to the game scene; otherwise the
		// tournament scene opens at step 1.
		if (ShareNetWork.player.tourId < 0 || ShareNetWork.disconnectudp) {
			AutoFade.LoadLevel ("Game",0.5f,0.2f,Color.clear);
		} else {
			ShareNetWork.steptournament = 1;
			AutoFade.LoadLevel ("Tournament",0.5f,0.2f,Color.clear);
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Going to the background drops the UDP session.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
			    if (pauseStatus) {
			        // This is the pause event.  pauseStatus is true.
					ShareNetWork.session.setnullUDP();
			    }
	}
}
