/*
 * Drives three suggested-chat bubbles through static flags that other code sets and Update polls
 * each frame. A settext flag fills one bubble's label with a random phrase from its ChatText
 * group. GoiChat arms a sequence that slides the bubbles onscreen one every 0.25 seconds, and
 * about 12 seconds after the third one opens, a matching sequence slides them back off. GoiChat
 * and GoiDongChat only set a step counter and a timestamp, and the moves happen over later frames.
 * The OnClick handlers accept at most one click per two seconds, pass that bubble's phrase index
 * to ShareNetWork and start the close sequence.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;

public class OfflineVirUserGoiYChat : MonoBehaviour {

   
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
    /// Static state shared with other code: settext flags request a label refresh, goichat and
    /// goidongchat arm the open and close sequences, and mes1on to mes3on record which bubbles are
    /// currently out.
    /// </summary>
    public static bool goichat;
    public static bool goidongchat;
    public static bool dongchattrong15s;
    public static bool mes1on;
    public static bool mes2on;
    public static bool mes3on;
    public static bool mes4on;
    public static float timegoichat;
    public static float timegoidongchat;
    public static float timedongchattrong15s ;
    /// <summary>
    /// Step counters that run from 1 to 4: values 1 to 3 name the next bubble to move, and 4 ends
    /// the sequence.
    /// </summary>
    public static int ptugoi;
    public static int ptugoidongchat;
    public static bool settext1;
    public static bool settext2;
    public static bool settext3;
    public static bool settext4;
    public static bool olp;

    /// <summary>
    /// Index into ChatText.dschat of the phrase last put in each bubble, or -1 until one is set;
    /// the matching OnClick sends it as it stands.
    /// </summary>
    private int socall1;
    private int socall2;
    private int socall3;

    /// <summary>
    /// Time of the last accepted click; -1 means none yet, so the first click always passes the
    /// two-second throttle.
    /// </summary>
    float last_timesendgoiy = -1;
   
    // Use this for initialization
    void Start() {
        last_timesendgoiy = -1;
       
        dongchattrong15s = false;
        goidongchat = false;
        goichat = false;
        mes4on = false;
        mes3on = false;
        mes2on = false;
        mes1on = false;
        settext4 = false;
        settext3 = false;
        settext2 = false;
        settext1 = false;
        socall1 = socall2 = socall3 = -1;
    }
    
    void Update()
    {
        
        
        // Each flag is cleared before its call so the refresh runs once; settext3 heads the
        // else-if chain below, so on a frame it fires, no open or close step runs.
        if (settext1)
        {
            settext1 = false;
            CallSetText1();
        }
        if (settext2)
        {
            settext2 = false;
            CallSetText2();
        }
        if (settext3)
        {
            settext3 = false;
            CallSetText3();
        }
        else if(goichat && ptugoi == 1)
        {
            // The first bubble opens at once, and the clock restarts so bubbles 2 and 3 follow at
            // 0.25 second gaps.
            timegoichat = Time.time;
            StartCoroutine("CallMessage1");
            ptugoi++;
        }
        else if(goichat && ptugoi < 4 &&  Time.time - timegoichat > 0.25f)
	    {
		    // The counter picks the method by name: 2 starts CallMessage2 and 3 starts
		    // CallMessage3.
		    StartCoroutine("CallMessage"+ptugoi);
		    timegoichat = Time.time;
		    ptugoi++;
		    // At 4, all three bubbles are open, so the open sequence stops and the 12-second
		    // auto-close timer starts.
		    if(ptugoi==4)
		    {
			    goichat = false;
                dongchattrong15s = true;
                timedongchattrong15s = Time.time;
		    }
	    }

        else if (dongchattrong15s && Time.time - timedongchattrong15s > 12)
        {
            // The flag is cleared before closing, so the auto-close fires only once per open
            // sequence.
            dongchattrong15s = false;
            GoiDongChat();
        }

        else if(goidongchat && ptugoidongchat == 1)
        {
            timegoidongchat = Time.time;
            StartCoroutine("CallCloseMessage1");
            ptugoidongchat ++;
        }
        else if(goidongchat && ptugoidongchat < 4 && Time.time - timegoidongchat > 0.25f )
	    {
		    // Same stepping as opening, with a 0.25 second gap between bubbles; reaching 4 ends
		    // the close sequence.
		    StartCoroutine("CallCloseMessage"+ptugoidongchat);
		    timegoidongchat = Time.time;
		    ptugoidongchat++;
		    if(ptugoidongchat==4)
		    {
			    goidongchat = false;
		    }
	    }
    }

	public static void GoiChat()
	{
		// Only arms the sequence, and Update opens the bubbles over later frames; calling it again
		// restarts from bubble 1, but CallMessage skips bubbles already out.
		timegoichat = Time.time;
		ptugoi = 1;
		goichat = true;
	}

	public static void GoiDongChat()
	{
		// The click handlers also call this, and a pending auto-close then finds every mes flag
		// false and moves nothing.
		timegoidongchat = Time.time;
		ptugoidongchat = 1;
		goidongchat = true;
	}

    /// <summary>
    /// Next(0, 4) yields 0 to 3, so each nhomgoiy array needs at least four entries.
    /// </summary>
    static System.Random cRan = new System.Random();

    public void CallSetText1()
    {
        int b = cRan.Next(0, 4);
        socall1 = ChatText.nhomgoiy1[b];
        CallSetText(ChatText.dschat[socall1], objtext1);
    }

    public void CallSetText2()
    {
        int b = cRan.Next(0, 4);
        socall2 = ChatText.nhomgoiy2[b];
        CallSetText(ChatText.dschat[socall2], objtext2);
    }

    public void CallSetText3()
    {
        int b = cRan.Next(0, 4);
        // With olp set, group 3 always uses its first entry instead of a random one.
        if (olp)
        {
            b = 0;
        }
        socall3 = ChatText.nhomgoiy3[b];
        CallSetText(ChatText.dschat[socall3], objtext3);
    }

    /// <summary>
    /// Wraps the text into at most two lines. Words are added to the first line while it stays at
    /// 13 characters or less, and every word after that goes to the second line, which can be
    /// longer. Each line is padded with leading spaces to centre it. Example "see you later
    /// friend": "see you later" is exactly 13 and gets no padding; "friend" (6) gets (13-6)/2 = 3
    /// spaces.
    /// </summary>
    public void CallSetText(string str, GameObject obj)
    {
        string dong1 = string.Empty;
        string dong2 = string.Empty;
        string[] arr = str.Trim().Split(' ');
        if (arr.Length == 1)
        {
            dong1 = arr[0];
            
        }
        else
        {
            int i = 0;
            bool b = true;
            dong1 = arr[0].Trim();
            while (i < arr.Length - 1 && b)
            {
                if (dong1.Length + arr[i + 1].Length + 1 <= 13)
                {
                    dong1 = dong1 + " " + arr[i + 1];
                    i++;
                }
                else
                    b = false;
            }
            for (int j = i + 1; j < arr.Length; j++)
            {
                dong2 = dong2 + " " + arr[j];
            }
            dong1 = dong1.Trim();
            int mid1 = (13 - dong1.Length) / 2;
            for (; mid1 > 0; mid1--) 
            {
                dong1 = " " + dong1;
            }
            dong2 = dong2.Trim();
            // Only a second line longer than one character is padded, and the check at the end
            // drops any shorter one.
            if (dong2.Length > 1)
            {
                mid1 = (13 - dong2.Length) / 2;
                for (; mid1 > 0; mid1--)
                {
                    dong2 = " " + dong2;
                }
            }
           
        }
        if (dong2.Length <= 1)
        {
            obj.GetComponent<UILabel>().text = dong1;
        }
        else
        {
            obj.GetComponent<UILabel>().text = dong1 + "\n" + dong2;
        }
    }

    public void CallMessage1()
    {
        // The flag is set before the 0.75 second iTween move, so a repeat call leaves an open
        // bubble alone.
        if (!mes1on)
        {
            mes1on = true;
            iTween.MoveTo(sFrameMessage1, new Vector3(sPivotOnMessage1.transform.position.x, sPivotOnMessage1.transform.position.y, sPivotOnMessage1.transform.position.z), 0.75f);
        }
    }

    public void CallMessage2()
    {
        if (!mes2on)
        {
            mes2on = true;
            iTween.MoveTo(sFrameMessage2, new Vector3(sPivotOnMessage2.transform.position.x, sPivotOnMessage2.transform.position.y, sPivotOnMessage2.transform.position.z), 0.75f);
        }
    }

    public void CallMessage3()
    {
        if (!mes3on)
        {
            mes3on = true;
            iTween.MoveTo(sFrameMessage3, new Vector3(sPivotOnMessage3.transform.position.x, sPivotOnMessage3.transform.position.y, sPivotOnMessage3.transform.position.z), 0.75f);
        }
    }

    void CallCloseMessage1()
    {
        // Closing moves only x and y to the off pivot over 0.8 seconds and asks iTween to call
        // checkcompletemsg on this object when it ends.
        if (mes1on)
        {
            mes1on = false;
            iTween.MoveTo(sFrameMessage1, iTween.Hash("x", sPivotOffMessage1.transform.position.x, "y", sPivotOffMessage1.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", this.gameObject));
        }
    }

    void CallCloseMessage2()
    {
        if (mes2on)
        {
            mes2on = false;
            iTween.MoveTo(sFrameMessage2, iTween.Hash("x", sPivotOffMessage2.transform.position.x, "y", sPivotOffMessage2.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", this.gameObject));
        }
    }

    void CallCloseMessage3()
    {
        if (mes3on)
        {
            mes3on = false;
            iTween.MoveTo(sFrameMessage3, iTween.Hash("x", sPivotOffMessage3.transform.position.x, "y", sPivotOffMessage3.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", this.gameObject));
        }
    }

	private void OnClick1() {
        // Shares one timestamp with the other two handlers, so a click on any bubble blocks all
        // three for two seconds.
        if (last_timesendgoiy == -1 || Time.time - last_timesendgoiy > 2f)
        {
            last_timesendgoiy = Time.time;
            ShareNetWork.isclickchat = true;
            // ShareNetWork reads isclickchat and this index elsewhere; if no text was set yet, the
            // index sent is -1.
            ShareNetWork.iclickchat = socall1;
            GoiDongChat();
        }
	}

    private void OnClick2()
    {
        if (last_timesendgoiy == -1 || Time.time - last_timesendgoiy > 2f)
        {
            last_timesendgoiy = Time.time;
            ShareNetWork.isclickchat = true;
            ShareNetWork.iclickchat = socall2;
            GoiDongChat();
        }
    }

    private void OnClick3()
    {
        if (last_timesendgoiy == -1 || Time.time - last_timesendgoiy > 2f)
        {
            last_timesendgoiy = Time.time;
            ShareNetWork.isclickchat = true;
            ShareNetWork.iclickchat = socall3;
            GoiDongChat();
        }
    }
   
}
