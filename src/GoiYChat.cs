/*
 * Runs a three-bubble suggested-chat panel: three frames each show a random line from
 * ChatText.dschat, slide in one after another, and slide out again. The static methods GoiChat and
 * GoiDongChat only set flags and timestamps, and Update turns these into staggered calls to
 * CallMessageN or CallCloseMessageN 0.25 s apart. Setting settext1..3 makes Update refill the
 * matching label on the next frame. A click on a bubble hands its text index to ShareNetWork and
 * starts the closing sequence; clicks are limited to one per 2 seconds.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;

public class GoiYChat : MonoBehaviour {
	public GameObject sFrameMessage1;
	public GameObject sPivotOnMessage1;
	public GameObject sPivotOffMessage1;
	public GameObject objtext1;
	
	public GameObject sFrameMessage2;
	public GameObject sPivotOnMessage2;
	public GameObject sPivotOffMessage2;
	public GameObject objtext2;
	
	public GameObject sFrameMessage3;
	public GameObject sPivotOnMessage3;
	public GameObject sPivotOffMessage3;
	public GameObject objtext3;
	
	/// <summary>
	/// Static, so other code can start or close the panel; ptugoi and ptugoidongchat count the next
	/// frame to move, from 1 to 4.
	/// </summary>
	public static bool goichat,goidongchat,dongchattrong15s;
	public static bool mes1on,mes2on,mes3on,mes4on;
	public static float timegoichat,timegoidongchat,timedongchattrong15s;
	public static int ptugoi,ptugoidongchat;
	public static bool settext1,settext2,settext3,settext4;
	/// <summary>
	/// Index into ChatText.dschat of the text each bubble shows, sent on click; -1 until the bubble
	/// is first filled.
	/// </summary>
	int socall1,socall2,socall3;
	public static bool olp;
	
	/// <summary>
	/// -1 means no suggestion has been sent yet, so the first click always passes the 2-second
	/// check.
	/// </summary>
	float last_timesendgoiy;
	static System.Random rand=new System.Random();
	void Start () {
		last_timesendgoiy=-1;
		dongchattrong15s=goidongchat=goichat=false ;
		mes4on=mes3on=mes2on=mes1on=false;
		settext4=settext3=settext2=settext1=false;
		socall1=socall2=socall3=-1;
	}
	public static void GoiChat()
	{
		
		timegoichat=Time.time;
		ptugoi=1;
		goichat=true;
		
		
	}
	public static void GoiDongChat()
	{
		timegoidongchat= Time.time;
		ptugoidongchat=1;
		goidongchat=true;
	}
	public void CallSetText1()
	{
		// rand.Next(0,4) yields 0 to 3, so each suggestion group needs at least four entries.
		int i=rand.Next(0,4);
		socall1= ChatText.nhomgoiy1[i];
		CallSetText(ChatText.dschat[ socall1],objtext1);
	}
	public void CallSetText2()
	{
		int i=rand.Next(0,4);
		socall2=ChatText.nhomgoiy2[i];
		CallSetText(ChatText.dschat[socall2],objtext2);
	}
	public void CallSetText3()
	{
		int i=rand.Next(0,4);
		// With olp set, bubble 3 always shows the first entry of its group.
		if(olp)
		{
			i=0;
		}
		socall3=ChatText.nhomgoiy3[i];
		CallSetText(ChatText.dschat[socall3],objtext3);
	}
	/// <summary>
	/// Wraps str onto at most two lines of about 13 characters and centres them by left padding.
	/// For "Nice shot my friend", line one grows to "Nice shot my" (12 chars), "friend" would make
	/// 19, so it goes to line two, padded by (13-6)/2=3 spaces. A single word is shown unpadded.
	/// </summary>
	public void CallSetText(string str,GameObject obj)
	{
		string dong1="";
		string dong2="";
		string[] split=str.Trim().Split(' ');
		if(split.Length==1)
		{
			dong1=split[0];
		}
		else
		{
			//laays phan tu chianr noi vao dong1
			int ptu=0;
			bool kd=true;
			dong1=split[0].Trim();
			// Greedily appends words while the line, plus one space, stays within 13 characters;
			// the first word is always kept even if longer.
			while(ptu<split.Length-1 && kd )
			{
				if(dong1.Length+split[ptu+1].Length+1<=13)
				{
					dong1=dong1+" "+split[ptu+1];
					ptu++;
					
				}
				else
				{
					kd=false;
				}
			}
			// noi cac phan con lai vao dong2
			for(int i=ptu+1;i<split.Length;i++)
			{
				dong2=dong2+" "+split[i];
			}
			//code de cau len tren 2 dong thanh giua
			dong1=dong1.Trim();
			// Integer division centres the line; a line of 13 or more characters gives zero or a
			// negative count and gets no padding.
			int irong= (13-dong1.Length)/2;
			while(irong>0)
			{
				dong1=" "+dong1;
				irong--;
			}
			dong2=dong2.Trim();
			if(dong2.Length>1)
			{
				 irong= (13-dong2.Length)/2;
				while(irong>0)
				{
					dong2=" "+dong2;
					irong--;
				}
			}
		}
		// A second line of one character or less is dropped, leaving a single-line label.
		if(dong2.Length<=1)
		{
			obj.GetComponent<UILabel>().text=dong1;
		}
		else
		{
			obj.GetComponent<UILabel>().text=dong1+"\n"+dong2;
		}
	}
	
	
	public void CallMessage1()
	{
		// The mesN flag keeps a frame that is already open from being moved again; closing only
		// runs when it is set.
		if(!mes1on)
		{
			mes1on=true;
			iTween.MoveTo(sFrameMessage1, new Vector3(sPivotOnMessage1.transform.position.x,sPivotOnMessage1.transform.position.y,sPivotOnMessage1.transform.position.z),0.75f);
		}
	}
	public void CallMessage2()
	{
		if(!mes2on)
		{
			mes2on=true;
			iTween.MoveTo(sFrameMessage2, new Vector3(sPivotOnMessage2.transform.position.x,sPivotOnMessage2.transform.position.y,sPivotOnMessage2.transform.position.z),0.75f);
		}
	}
	public void CallMessage3()
	{
		if(!mes3on)
		{
			mes3on=true;
			iTween.MoveTo(sFrameMessage3, new Vector3(sPivotOnMessage3.transform.position.x,sPivotOnMessage3.transform.position.y,sPivotOnMessage3.transform.position.z),0.75f);
		}
	}
	
	void CallCloseMessage1()
	{
		if(mes1on)
		{
			mes1on=false;
			// iTween calls checkcompletemsg on this object once the 0.8 s slide-out ends.
			iTween.MoveTo(sFrameMessage1,iTween.Hash("x", sPivotOffMessage1.transform.position.x, "y", sPivotOffMessage1.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", gameObject));
		}
	}
	void CallCloseMessage2()
	{
		if(mes2on)
		{
			mes2on=false;
			iTween.MoveTo(sFrameMessage2,iTween.Hash("x", sPivotOffMessage2.transform.position.x, "y", sPivotOffMessage2.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", gameObject));
		}
	}
	void CallCloseMessage3()
	{
		if(mes3on)
		{
			mes3on=false;
			iTween.MoveTo(sFrameMessage3,iTween.Hash("x", sPivotOffMessage3.transform.position.x, "y", sPivotOffMessage3.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", gameObject));
		}
	}
	//event
	void OnClick1()
	{
		// Lets a suggestion through only if more than 2 seconds have passed since the last one;
		// the bubbles are then closed.
		if(last_timesendgoiy==-1 || Time.time -last_timesendgoiy>2)
		{
			last_timesendgoiy=Time.time;
			ShareNetWork.isclickchat=true;
			ShareNetWork.iclickchat=socall1;
			GoiDongChat();
		}
	}
	void OnClick2()
	{
		if(last_timesendgoiy==-1 || Time.time -last_timesendgoiy>2)
		{
			last_timesendgoiy=Time.time;
			ShareNetWork.isclickchat=true;
			ShareNetWork.iclickchat=socall2;
			GoiDongChat();
		}
	}
	void OnClick3()
	{
		if(last_timesendgoiy==-1 || Time.time -last_timesendgoiy>2)
		{
			last_timesendgoiy=Time.time;
			ShareNetWork.isclickchat=true;
			ShareNetWork.iclickchat=socall3;
			GoiDongChat();
		}
	}
	
	void Update () {
		if(settext1)
		{
			settext1=false;
			CallSetText1();
		}
		if(settext2)
		{
			settext2=false;
			CallSetText2();
		}
		if(settext3)
		{
			settext3=false;
			CallSetText3();
			// Returning here puts off the opening and closing steps until the next frame.
			return;
		}
		
		// Opening sequence: frame 1 moves at once, then while ptugoi stays below 4 the next frame
		// moves each time 0.25 s have passed, by a method name built from the counter.
		if(goichat && ptugoi==1)
		{
			timegoichat=Time.time;
			StartCoroutine("CallMessage1");
			ptugoi++;
		}
		else if(goichat && ptugoi<4 && Time.time-timegoichat>0.25f)
		{
			StartCoroutine("CallMessage"+ptugoi);
			timegoichat=Time.time;
			ptugoi++;
			// After frame 3, the automatic close is scheduled for 12 seconds later.
			if(ptugoi==4)
			{
				goichat=false;
				//sau mot thoi gian se goi dong
				dongchattrong15s=true;
				timedongchattrong15s=Time.time;
			}
		}
		else if(dongchattrong15s && Time.time-timedongchattrong15s>12)
		{
			// All these branches form one else-if chain, so each frame runs at most one opening or
			// closing step.
			dongchattrong15s=false;
			GoiDongChat();
		}
		
		
		else if(goidongchat && ptugoidongchat==1)
		{
			timegoidongchat=Time.time;
			StartCoroutine("CallCloseMessage1");
			ptugoidongchat++;
		}
		else if(goidongchat && ptugoidongchat<4 && Time.time-timegoidongchat>0.25f)
		{
			// Closing mirrors opening: CallCloseMessage2 and 3 follow CallCloseMessage1 at 0.25 s
			// intervals, then goidongchat is cleared.
			StartCoroutine("CallCloseMessage"+ptugoidongchat);
			timegoidongchat=Time.time;
			ptugoidongchat++;
			if(ptugoidongchat==4)
			{
				goidongchat=false;
			}
		}
	}
	
	
	
	
}
