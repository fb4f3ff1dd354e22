/*
 * When the scene starts, this sets three orthographic cameras to one shared size derived from the
 * screen's aspect ratio. It then fills the tournament-info labels with strings from
 * UnityPluginForWindowsPhone.LanguageScene, choosing the rules text by the player's tourId, and
 * finally activates the Tournament object.
 */
using UnityEngine;


public class RootTournament : MonoBehaviour
{
	/// <summary>
	/// Activated only at the end of Start, after every label has its text.
	/// </summary>
	public GameObject Tournament;
	public UIRoot uigame;
	public Camera camStartTourInfo;
	public Camera camViewTourInfo;
	public Camera camGameOverInfo;
	
	//LanguageForStandard
	public UILabel vongloai; 		//vongloai
	public UILabel vongchungket; 	//vongchungket
	public UILabel prizeviewtour; 	//giaithuong
	public UILabel sosanvodichgiaidau; //sotankhongchinhthucduocnhanvaogiaidau
	public UILabel giaithuonghoa; 	//giaithuonghoa
	public UILabel kieuchoitieuchuan; //kieuchoitieuchuanduocchon
	public UILabel loaichoi; 		//luatchoi
	public UILabel theleloaitructiep; //theledanhchobangtructiep
	public UILabel socothu8;		//thouchoblackqualify
	public UILabel phithamgiavongloai; 		//phithamgiavongloai
	public UILabel phithamgiachungket;		//phithamgiachungket
	public UILabel mienphi; 		//mienphi
	void Start()
	{
		// Offset of the aspect ratio from 1.5, so a 3:2 screen gives 0.
		float widthScale 	= ((float)Screen.width/(float)Screen.height) - 1.5f;
		// The int cast truncates. Example: 16:9 gives widthScale ≈ 0.2778, so 676 − 102.88 =
		// 573.12 and tempsize is 573.
		int tempsize = (int)(676 - (widthScale*100/0.27f));
		// All three cameras get the same size. For 573 that is 573 × 3.83 / 614 ≈ 3.574; at 3:2 it
		// is 676 × 3.83 / 614 ≈ 4.217. Wider screens get a smaller size.
		camStartTourInfo.orthographicSize = camViewTourInfo.orthographicSize = camGameOverInfo.orthographicSize = tempsize * 3.83f/614;
		
		vongloai.text = UnityPluginForWindowsPhone.LanguageScene.vongloai;
		vongchungket.text = UnityPluginForWindowsPhone.LanguageScene.vongchungket;
		prizeviewtour.text = UnityPluginForWindowsPhone.LanguageScene.prizetour;
		sosanvodichgiaidau.text = UnityPluginForWindowsPhone.LanguageScene.sosanvodichgiaidau;
		giaithuonghoa.text = UnityPluginForWindowsPhone.LanguageScene.giaithuonghoa;
		kieuchoitieuchuan.text = UnityPluginForWindowsPhone.LanguageScene.kieuchoitieuchuan;
		// If tourId matches none of these setups, loaichoi keeps the text it already had.
		if(UnityPluginForWindowsPhone.ShareNetWork.player.tourId == (int)GameSetupID.Standard)
		{
			loaichoi.text = UnityPluginForWindowsPhone.LanguageScene.standard;
		}
		else if(UnityPluginForWindowsPhone.ShareNetWork.player.tourId == (int)GameSetupID.Uspool)
		{
			loaichoi.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ball;
		}
		else if(UnityPluginForWindowsPhone.ShareNetWork.player.tourId == (int)GameSetupID.Uspool05)
		{
			loaichoi.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ball;
		}
		else if(UnityPluginForWindowsPhone.ShareNetWork.player.tourId == (int)GameSetupID.UspoolNoGuiled)
		{
			loaichoi.text = UnityPluginForWindowsPhone.LanguageScene.callpocketon8ballnoguiline;
		}
		else if(UnityPluginForWindowsPhone.ShareNetWork.player.tourId == (int)GameSetupID.CallpocketNoGuidline)
		{
			loaichoi.text = UnityPluginForWindowsPhone.LanguageScene.callpocketnoguideline;
		}
		theleloaitructiep.text = UnityPluginForWindowsPhone.LanguageScene.theleloaitructiep;
		socothu8.text = UnityPluginForWindowsPhone.LanguageScene.socothu8;
		// Both fee labels show the same phithamgia string.
		phithamgiavongloai.text = UnityPluginForWindowsPhone.LanguageScene.phithamgia;
		phithamgiachungket.text = UnityPluginForWindowsPhone.LanguageScene.phithamgia;
		mienphi.text = UnityPluginForWindowsPhone.LanguageScene.mienphi;
		Tournament.SetActive(true);
	}
	
	void Update()
	{
	
	}
}
