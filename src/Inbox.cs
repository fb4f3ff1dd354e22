using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The Inbox scene's controller. deletethongtin collects the ids of deleted messages
/// (isdeletethongtin asks for the list to be redrawn); inhantthuong is the row whose reward
/// is being claimed. Two tabs: the messages the server sent (player.vThongtin, one row per message
/// not deleted, row buttons "sdelete" + index), and the rewards (player.vThuong, row buttons
/// "btnnhan" + index) followed by the achievements still to reach. MenuControl.numinbox 3 opens on
/// the rewards, anything else on the messages.
/// </summary>
public class Inbox : MonoBehaviour, nhanthuongListener
{
	public static string deletethongtin = string.Empty;
	public static bool isdeletethongtin = false;
	public static int inhantthuong = -1;

	public GameObject GridThongTin;
	public GameObject itemthongtin;
	public GameObject tvemptythongtin;
	public GameObject GridThuong;
	public GameObject itemthuong;
	public GameObject itemthanhtich;
	public GameObject tvemptythuong;
	public GameObject tvMoney;
	public GameObject tvJewel;

	System.Collections.ArrayList arrItem = new System.Collections.ArrayList();
	bool isguinhanthuong, isdonenhanthuong, isexceptionnhanthuong;
	string messexceptionnhanthuong;

	void OnEnable()
	{
		ShareNetWork.isshowdialogpublic = false;
		deletethongtin = PlayerPrefs.GetString("deletethongtinsss", string.Empty);
		isdeletethongtin = false;
		inhantthuong = -1;
		isguinhanthuong = isdonenhanthuong = isexceptionnhanthuong = false;
		drawmoney();
		if (MenuControl.numinbox == 3)
			CallThuong();
		else
			CallThongTin();
	}

	void OnDisable()
	{
		ShareNetWork.icurrscene = 11;
	}

	public void CallThongTin()
	{
		ListAudio.numsound.Add("3");
		MenuControl.numinbox = 2;
		GridThuong.SetActive(false);
		GridThongTin.SetActive(true);
		drawthongtin();
	}

	public void CallThuong()
	{
		ListAudio.numsound.Add("3");
		MenuControl.numinbox = 3;
		GridThongTin.SetActive(false);
		GridThuong.SetActive(true);
		drawthuong();
	}

	public void CallBack()
	{
		ListAudio.numsound.Add("3");
		ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CallBack();
			return;
		}
		if (isdeletethongtin)
		{
			isdeletethongtin = false;
			drawthongtin();
		}
		// The reward is claimed as the menu's reward button claims it (68), and taken off the
		// list at once; the next claim waits for the answer.
		if (inhantthuong >= 0 && !isguinhanthuong)
		{
			if (inhantthuong >= ShareNetWork.player.vThuong.Count)
			{
				inhantthuong = -1;
				return;
			}
			isguinhanthuong = true;
			Thuong thuong = ShareNetWork.player.vThuong[inhantthuong];
			Message message = new Message((byte)68);
			myIO.writeInt(ShareNetWork.player.userid, message);
			myIO.writeInt(thuong.id, message);
			myIO.writeLong(thuong.money, message);
			myIO.writeLong(thuong.jewel, message);
			ShareNetWork.session.itsMessenger.setNhanThuongListener(this);
			ShareNetWork.session.sendMessageUDP(message, 1);
			ShareNetWork.player.vThuong.RemoveAt(inhantthuong);
			drawthuong();
		}
		if (isdonenhanthuong)
		{
			isdonenhanthuong = false;
			drawmoney();
			MessagePublic.tvmessage = VN.nhanthuongthanhcong;
			MessagePublic.iscallmessage = true;
		}
		if (isexceptionnhanthuong)
		{
			isexceptionnhanthuong = false;
			MessagePublic.tvmessage = messexceptionnhanthuong;
			MessagePublic.iscallmessage = true;
		}
	}

	void drawmoney()
	{
		tvMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		tvJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
	}

	void clearitems()
	{
		for (int i = 0; i < arrItem.Count; i++)
		{
			Destroy(arrItem[i] as GameObject);
		}
		arrItem.Clear();
	}

	GameObject additem(GameObject prefab, GameObject grid, string name)
	{
		GameObject item = Instantiate(prefab) as GameObject;
		item.name = name;
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.localPosition = new Vector3(0, -arrItem.Count * 80, 0);
		arrItem.Add(item);
		return item;
	}

	bool isdeleted(int id)
	{
		string[] ids = deletethongtin.Split(':');
		for (int i = 0; i < ids.Length; i++)
		{
			if (ids[i].Equals("" + id))
				return true;
		}
		return false;
	}

	void drawthongtin()
	{
		clearitems();
		for (int i = 0; i < ShareNetWork.player.vThongtin.Count; i++)
		{
			ThongTin thongtin = ShareNetWork.player.vThongtin[i];
			if (isdeleted(thongtin.id))
				continue;
			// Named by the index into vThongtin, which is what deletethongtin looks for.
			GameObject item = additem(itemthongtin, GridThongTin, "itemthongtin" + i);
			item.transform.Find("tvtitle").gameObject.GetComponent<UILabel>().text = thongtin.title;
			item.transform.Find("tvcontent").gameObject.GetComponent<UILabel>().text = thongtin.content;
			item.transform.Find("sdelete").gameObject.name = "sdelete" + i;
		}
		tvemptythongtin.SetActive(arrItem.Count == 0);
	}

	void drawthuong()
	{
		clearitems();
		for (int i = 0; i < ShareNetWork.player.vThuong.Count; i++)
		{
			Thuong thuong = ShareNetWork.player.vThuong[i];
			GameObject item = additem(itemthuong, GridThuong, "itemthuong" + i);
			item.transform.Find("tvtitle").gameObject.GetComponent<UILabel>().text = thuong.title;
			item.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = thuong.money + "G";
			item.transform.Find("tvjewel").gameObject.GetComponent<UILabel>().text = "" + thuong.jewel;
			item.transform.Find("btnnhan").gameObject.name = "btnnhan" + i;
		}
		tvemptythuong.SetActive(arrItem.Count == 0);
		// The achievements not reached yet, with the count so far (as the menu's button shows one).
		for (int i = 0; i < ShareNetWork.arrthanhtich.Count; i++)
		{
			ThanhTich thanhtich = ShareNetWork.arrthanhtich[i];
			long count = getcount(thanhtich.id);
			if (count >= thanhtich.number)
				continue;
			GameObject item = additem(itemthanhtich, GridThuong, "itemthanhtich" + i);
			item.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = thanhtich.name;
			item.transform.Find("tvprogress").gameObject.GetComponent<UILabel>().text = count + "/" + thanhtich.number;
			item.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = thanhtich.money + "G";
		}
	}

	long getcount(string id)
	{
		Record record = ShareNetWork.player.record;
		if (id.Equals("thamgiagiaidau")) return record.getTotaltour();
		if (id.Equals("vodichgiaidau")) return record.getWintour();
		if (id.Equals("win")) return record.getWin();
		if (id.Equals("winconsec")) return record.getWinconsec();
		if (id.Equals("danhvaolo")) return record.getTotalball();
		return 0;
	}

	public virtual void donenhanthuong()
	{
		isguinhanthuong = false;
		inhantthuong = -1;
		isdonenhanthuong = true;
	}

	public virtual void exceptionnhanthuong(string mess)
	{
		isguinhanthuong = false;
		inhantthuong = -1;
		messexceptionnhanthuong = mess;
		isexceptionnhanthuong = true;
	}
}
