/*
 * Resends reliable UDP messages until they are acknowledged or time out. Start registers this
 * component as the ack listener only when a session and messenger exist; otherwise Update does
 * nothing. doneack queues each acknowledged ID in session.lid. Each Update first removes those IDs
 * from session.lack, then resends every entry last sent over 0.4 s ago. Entries pending 16 s or
 * more are dropped instead.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using System;
using System.Collections.Generic;
public class AckControl : MonoBehaviour, ackListener {

  public List<int> lidtimeout;
  bool ready;
	// Use this for initialization
	void Start () 
  {
    lidtimeout = new List<int>();
    ready = false;
    if (ShareNetWork.session != null && ShareNetWork.session.itsMessenger != null)
    {
      ShareNetWork.session.itsMessenger.setAckListener(this);
      ready = true;
    }
	}
	
	// Update is called once per frame
	void Update () 
  {
    if (!ready)
    {
      return;
    }
    while (ShareNetWork.session.lid.Count > 0)
    {
      int ID = ShareNetWork.session.lid[0];
      ShareNetWork.session.lid.RemoveAt(0);
      ShareNetWork.session.lack.Remove(ID);
    }
    {
      ICollection acks = ShareNetWork.session.lack.Values;
      foreach (Ack ack in acks)
      {
        TimeSpan span = DateTime.Now - ack.time;
        if (span.TotalSeconds > 0.4)
        {
          ack.time = DateTime.Now;
          TimeSpan span1 = DateTime.Now - ack.timemain;
          if (span1.TotalSeconds < 16)
          {
            ShareNetWork.session.sendMessageUDP(ack.message, 2);
          }
          else
          {
            // Removal is deferred to after the loop because lack cannot be changed while its
            // Values are being enumerated.
            lidtimeout.Add(ack.ID);
          }
        }
      }
      while (lidtimeout.Count > 0)
      {
        int ID = lidtimeout[0];
        lidtimeout.RemoveAt(0);
        ShareNetWork.session.lack.Remove(ID);
      }
    }

	}

  public virtual void doneack(int id)
  {
    ShareNetWork.session.lid.Add(id);
  }
}
