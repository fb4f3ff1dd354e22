/*
 * Whenever ischeatcode is set, the next Update clears it and sends a TCP message with code 127
 * carrying the player's nick followed by smesscheatcode.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class CheatGame : MonoBehaviour {

  public static bool ischeatcode;
  public static string smesscheatcode;
  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () 
  {
    if (ischeatcode)
    {
      ischeatcode = false;
      Message mess = new Message((byte)127);
      myIO.writeString(ShareNetWork.player.nick,mess);
      myIO.writeString(smesscheatcode,mess);
      ShareNetWork.session.sendMessageTCP(mess);
    }
  }
}
