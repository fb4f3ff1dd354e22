/*
 * Lists the sticks in ShareNetWork.arrStick as rows with discounted prices, lock and
 * owned/equipped state, and sends buy or use requests over TCP. Other code raises the public
 * static request flags (ismua, issudung, isdasudung, iskhongdulevel), and numstick picks the
 * stick; this class only reads and clears them. Server replies arrive through the buystickListener
 * methods, which set private result flags and messages. Update polls all of these once per frame
 * and does the sending, messaging, list rebuilds and scene changes there. OnEnable resets the
 * state and builds the list, and CallBack pops the scene stack that Start pushed onto.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class BuyStickControl : MonoBehaviour ,buystickListener{
	public GameObject FrameBuyStick;
	public GameObject itemstick;
	public GameObject GridStick;
	
	public GameObject TotalMoney;
	public GameObject tvTotalMoney;
	public GameObject tvTotalJewel;
	
	/// <summary>
	/// Index into ShareNetWork.arrStick used by the next buy or use request; OnEnable resets it to
	/// 0.
	/// </summary>
	public static int numstick=0;
	/// <summary>
	/// Discount percent taken from the "gaydanh" promotion; a price keeps 100 minus this percent,
	/// so 20 turns 1000 into 800.
	/// </summary>
	public static int isale;

	/// <summary>
	/// Rows created by CallStickShop; they are destroyed and cleared before every rebuild and
	/// before leaving for Shop.
	/// </summary>
	private ArrayList arrItemStick;
	/// <summary>
	/// Stick ids, as strings, split from the promotion's details; only sticks listed here get the
	/// discount.
	/// </summary>
	private ArrayList arrSaleID;
	public static bool issudung;
	public static bool isdasudung;
	public static bool ismua;
	public static bool iskhongdulevel;
	/// <summary>
	/// Result flags set by the listener callbacks below and acted on by Update.
	/// </summary>
	private bool ismuathanhcong;
	private bool ismualoi;
	private bool issudungthanhcong;
	private string messmuathanhcong;
	private string messmualoi;
	
	public GoogleAnalyticsV3 sgoogleanalytics;
	
	void Start(){
		// Pushes whatever icurrscene holds now; CallBack later pops it to choose where to return,
		// and OnDisable sets icurrscene to 9.
		ShareNetWork.iscene.Add(ShareNetWork.icurrscene);
	}
	void Update(){
		///CALL BACK
		if (Input.GetKeyDown(KeyCode.Escape)){
			CallBack ();
			return;
	    }
///LISTEN CALLS INTERNET
		if(ismua){ismua=false;
			// Message 70 with leading byte 1 is a buy; it carries the sale prices that
			// CallStickShop wrote into the stick, so the list must have been built first.
			Message uB = new Message(70);
			myIO.writeByte(1,uB);
			myIO.writeInt(ShareNetWork.arrStick[numstick].id,uB);
			myIO.writeLong(ShareNetWork.arrStick[numstick].moneysale,uB);
			myIO.writeLong(ShareNetWork.arrStick[numstick].jewelsale,uB);
			// The listener is set before sending so the reply callbacks reach this instance.
			ShareNetWork.session.itsMessenger.setBuyStickListener(this);
			ShareNetWork.session.sendMessageTCP(uB);
		}else if(isdasudung){isdasudung=false;
			MessagePublic.tvmessage = VN.bandangsudunggaynayroi;
			MessagePublic.iscallmessage = true;
		}else if(issudung){issudung=false;
			Message uB = new Message(70);
			// Leading byte 0 makes the same message a use request, carrying only the stick id.
			myIO.writeByte(0,uB);
			myIO.writeInt(ShareNetWork.arrStick[numstick].id,uB);
			ShareNetWork.session.itsMessenger.setBuyStickListener(this);
			ShareNetWork.session.sendMessageTCP(uB);
		}else if(ismualoi){ismualoi=false;
			MessagePublic.tvmessage = messmualoi;
			MessagePublic.iscallmessage = true;
			// On a failed buy the rows are removed and Shop is loaded, with iCallShop 1 if the
			// message contains the given text and 2 otherwise.
			for(int i=0;i<arrItemStick.Count;i++){
				Destroy(arrItemStick[i] as GameObject);
			}
			arrItemStick.Clear();arrSaleID.Clear();
			if(messmualoi.Contains("không đủ Gold mua gậy")){
				ShareNetWork.iCallShop=1;
				AutoFade.LoadLevel("Shop",0.5f,0.2f,Color.clear);}
			else{
				ShareNetWork.iCallShop=2;
				AutoFade.LoadLevel("Shop",0.5f,0.2f,Color.clear);}
		}else if(ismuathanhcong){ismuathanhcong=false;
			// The balances were already reduced in the done callbacks; the labels refresh and the
			// list is rebuilt so buttons reflect the new shopstick.
			tvTotalMoney.GetComponent<UILabel>().text = string.Empty+ShareNetWork.player.moneys;
			tvTotalJewel.GetComponent<UILabel>().text = string.Empty+ShareNetWork.player.jewel;
			CallStickShop();
			MessagePublic.tvmessage = messmuathanhcong;
			MessagePublic.iscallmessage = true;
		}else if(issudungthanhcong){ issudungthanhcong=false;
			CallStickShop();
		}else if(iskhongdulevel){ iskhongdulevel=false;
			MessagePublic.tvmessage = VN.banchuaducapdodesudunggaynay;
			MessagePublic.iscallmessage = true;
		}
	}
	void OnDisable () {
		ShareNetWork.icurrscene=9;
	}
	void OnEnable () {
		sgoogleanalytics.LogScreen("Buy STICK Scene");
		
		ShareNetWork.iCallShop=0;
		ShareNetWork.isshowdialogpublic = false;
		ListAudio.numsound.Add("0");
		// Stale flags from an earlier visit are cleared so no request fires on enable.
		numstick=0;
		issudung=false;isdasudung=false;ismuathanhcong=false;issudungthanhcong=false;
		iskhongdulevel=false;ismualoi=false;ismua=false;
		isale=100;
		arrItemStick = new ArrayList();
		arrSaleID = new ArrayList();
		
		TotalMoney.SetActive(true);
		CallStickShop();
	}
	
	/// <summary>
	/// Rebuilds the whole list: destroys the old rows, reads the promotion, then adds one row per
	/// stick.
	/// </summary>
	private void CallStickShop(){
		for(int i=0;i<arrItemStick.Count;i++){
			Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();arrSaleID.Clear();
		// Only the first promotion whose image is "gaydanh" is used; without one, arrSaleID stays
		// empty and no price is discounted.
		for(int i=0;i<ShareNetWork.player.vKhuyenMai.Count;i++){
			if(ShareNetWork.player.vKhuyenMai[i].image.Equals("gaydanh")){
				isale=ShareNetWork.player.vKhuyenMai[i].value;
				for(int j=0;j<ShareNetWork.player.vKhuyenMai[i].details.Split(';').Length;j++){
					arrSaleID.Add(ShareNetWork.player.vKhuyenMai[i].details.Split(';')[j]);
				}
				break;
			}
		}
		
		for(int i=0;i<ShareNetWork.arrStick.Count;i++){
			GameObject itemUp = (GameObject)Instantiate(itemstick);
			itemUp.name = "itemstick"+i;
			itemUp.transform.parent = GridStick.transform;
			itemUp.transform.localScale = new Vector3(1F,1F,1F);
			// The y offset is taken before the add, so row i sits at -85·i: 0, -85, -170.
			itemUp.transform.localPosition = new Vector3(0,-arrItemStick.Count*85,0);
			arrItemStick.Add(itemUp);
			
			itemUp.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.arrStick[i].name;
			
			// Price percent for this stick: 100 unless its id is in arrSaleID.
			int iale=100;
			for(int j=0;j<arrSaleID.Count;j++){
				if(ShareNetWork.arrStick[i].id==System.Convert.ToInt16(arrSaleID[j] as string)){
				iale=100-BuyStickControl.isale;
					}
			}
			if(iale<100){
				itemUp.transform.Find("ssale").gameObject.SetActive(true);
				itemUp.transform.Find("smoneyold").gameObject.SetActive(true);
				if(ShareNetWork.arrStick[i].jewel>0){itemUp.transform.Find("smoneyold").gameObject.GetComponent<UISprite>().spriteName="kcuong";}
				itemUp.transform.Find("tvmoneyold").gameObject.SetActive(true);
				itemUp.transform.Find("sgach").gameObject.SetActive(true);
			}
			// Money wins over jewel; only the matching sale field is written, and integer division
			// truncates, e.g. 999 at 85 percent gives 849.
			if(ShareNetWork.arrStick[i].money>0){itemUp.transform.Find("tvmoneyold").gameObject.GetComponent<UILabel>().text = string.Empty+ShareNetWork.arrStick[i].money;
			ShareNetWork.arrStick[i].moneysale=ShareNetWork.arrStick[i].money*iale/100;
			itemUp.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty+ShareNetWork.arrStick[i].moneysale;
			}else if(ShareNetWork.arrStick[i].jewel>0){itemUp.transform.Find("tvmoneyold").gameObject.GetComponent<UILabel>().text = string.Empty+ShareNetWork.arrStick[i].jewel;
			ShareNetWork.arrStick[i].jewelsale=ShareNetWork.arrStick[i].jewel*iale/100;
			itemUp.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName="kcuong";
			itemUp.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty+ShareNetWork.arrStick[i].jewelsale;
			}else{itemUp.transform.Find("schip").gameObject.SetActive(false);
			itemUp.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty;}
			// Each stat value lights that many numbered child sprites, so the prefab needs
			// children up to the largest value.
			for(int j=0;j<ShareNetWork.arrStick[i].sucmanh;j++){
				itemUp.transform.Find("ssucmanh"+(j+1)).gameObject.GetComponent<UISprite>().spriteName="on";
				}
			for(int j=0;j<ShareNetWork.arrStick[i].duongdan;j++){
				itemUp.transform.Find("sduongdan"+(j+1)).gameObject.GetComponent<UISprite>().spriteName="on";
				}
			for(int j=0;j<ShareNetWork.arrStick[i].doxoay;j++){
				itemUp.transform.Find("sdoxoay"+(j+1)).gameObject.GetComponent<UISprite>().spriteName="on";
				}
			itemUp.transform.Find("simage").gameObject.GetComponent<UISprite>().spriteName=ShareNetWork.arrStick[i].image;
			GameObject sbuy=itemUp.transform.Find("sbuy").gameObject;
			sbuy.name = "buy"+i;
			GameObject tvlockbuy=itemUp.transform.Find("tvlevelbuy").gameObject;

			// A stick above the player's level shows a lock and its required level instead of the
			// owned state.
			if(ShareNetWork.player.getLevel()<ShareNetWork.arrStick[i].level){
				sbuy.GetComponent<UISprite>().spriteName="lock";
				tvlockbuy.SetActive(true);
				tvlockbuy.GetComponent<UILabel>().text = VN.capdo+ShareNetWork.arrStick[i].level;
			}else{
				tvlockbuy.SetActive(false);
				try{
				// shopstick holds entries split by ':' in the form id&flag; for "3&1:5&0", stick 3
				// shows "dung" and stick 5 shows "sd". Unlisted sticks keep the prefab sprite, and
				// a parse error stops at the sprites set so far.
				for(int k=0;k<ShareNetWork.player.shopstick.Split(':').Length;k++){
					if((System.Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[k].Split('&')[0]))==ShareNetWork.arrStick[i].id){
						if(System.Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[k].Split('&')[1])==1){
							sbuy.GetComponent<UISprite>().spriteName="dung";
							}
						else{
							sbuy.GetComponent<UISprite>().spriteName="sd";
							}
						}
					}
					}catch(System.Exception){}
			}
		}
	}
	
	
	
	/// <summary>
	/// Pops the last scene id: 11 goes to Inbox, and any other id clears the rows and returns to
	/// Shop with iCallShop 0. With an empty stack only the sound plays.
	/// </summary>
	public void CallBack(){
		ListAudio.numsound.Add("3");
		
		if(ShareNetWork.iscene.Count>0){
			int i=ShareNetWork.iscene[ShareNetWork.iscene.Count-1];
			ShareNetWork.iscene.RemoveAt(ShareNetWork.iscene.Count-1);
			if(i==11){
				MenuControl.numinbox = 2;
				AutoFade.LoadLevel("Inbox",0.5f,0.2f,Color.clear);
			}else{
				for(int j=0;j<arrItemStick.Count;j++){
					Destroy(arrItemStick[j] as GameObject);
				}
				arrItemStick.Clear();arrSaleID.Clear();ShareNetWork.iCallShop=0;
				AutoFade.LoadLevel("Shop",0.5f,0.2f,Color.clear);
			}
		}
	}
	
	/// <summary>
	/// Deducts the gold cost locally and stores the server's shopstick; Update then shows the
	/// message and rebuilds.
	/// </summary>
	public void donebuystick(int id,long money,string shopstick,string mess) {
		ismuathanhcong=true;
		ShareNetWork.player.moneys-=money;
		ShareNetWork.player.shopstick = shopstick;
		messmuathanhcong= mess;
	}
	public void donebuystickbyjewel(int id,long jewel,string shopstick,string mess) {
		ismuathanhcong=true;
		ShareNetWork.player.jewel-=jewel;
		ShareNetWork.player.shopstick = shopstick;
		messmuathanhcong= mess;
	}
	public void exceptionbuystick(string mess) {
		ismualoi = true;
		messmualoi = mess;
	}
	/// <summary>
	/// Only stores the new shopstick; Update rebuilds the list so the equipped stick changes.
	/// </summary>
	public void doneusingstick(int id,string shopstick) {
		issudungthanhcong = true;
		ShareNetWork.player.shopstick = shopstick;
		
	}
}
