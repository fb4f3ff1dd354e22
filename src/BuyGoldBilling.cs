/*
 * Receives purchase results through naptheListener and shows them on the next frame. donenapthe
 * adds money to gold for style 0 or to jewels for any other style, sets vip and raises the success
 * flag. exceptionnapthe stores the failure text and raises the failure flag.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
public class BuyGoldBilling : MonoBehaviour, naptheListener 
{
  string messnapgold;
  bool isnapthanhcong, isnapthatbai;
  int style;
	// Use this for initialization
	void Start () 
  {
    style = 0;
	}
	
	// Update is called once per frame
	void Update () 
  {
    // A pending failure is handled before a success. The return means two raised flags take two
    // frames, and both share messnapgold.
    if (isnapthatbai)
    {
      isnapthatbai = false;
      PublicControl.tvmessage = messnapgold;
      PublicControl.iscallmessage = true;
      return;
    }
    
    if (isnapthanhcong)
    {
      isnapthanhcong = false;
      // The style stored by donenapthe picks the screen: 0 goes to MuaGoldControl, anything else
      // to MuaKimCuong.
      if (style == 0)
      {
        MuaGoldControl.messmuagoldbilling = messnapgold;
        MuaGoldControl.ismuagoldbilling = true;
      }
      else
      {
        MuaKimCuong.messmuajewelbilling = messnapgold;
        MuaKimCuong.ismuajewelbilling = true;
      }
      return;
    }
	}

  public void successbase(string sku)
  {
   

  }

  public void falsebase(string sku)
  {
  }

  public virtual void donenapthe(byte style, long money, long vip, string mess)
  {
    if (style == 0)
    {
      this.style = 0;
      messnapgold = mess;
      ShareNetWork.player.moneys += money;
      ShareNetWork.player.vip = vip;
      isnapthanhcong = true;
    }
    else
    {
      this.style  = 1;
      messnapgold = mess;
      ShareNetWork.player.jewel += money;
      ShareNetWork.player.vip = vip;
      isnapthanhcong = true;
    }
  }

  public virtual void exceptionnapthe(string mess)
  {
    messnapgold = mess;
    isnapthatbai = true;
  }
}
