using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turn state of an online match (GamePlayScene), shared by the table's scripts.
/// </summary>
public class EightBallClientGamePlay : MonoBehaviour
{
	// Stick, HitPoint and EightBallMoveCueBall send under this one lock.
	public static readonly object locksend = new object ();
	public static List<string> arraymes = new List<string> ();
	public static bool batmes, initflag, inupdaterecv, isdoistick, isfinished, isnewshot, isrecv;
	public static bool isselecthole, isshootable, khongphaicophabong, needinvisiblecallhole, penalty;
	public static int actioncode, supactioncode, decision, oldshottype, hasselecthole, hitnum, turnnum, tourid;
	public static Vector3 cueballpos;
	public static double cueballposxindouble, cueballposyindouble, cueballposzindouble;

	/// <summary>Pocket number on screen (1..6) to the engine's pocket index; -1 stays -1.</summary>
	public static int hamchuyendoilo (int lo)
	{
		return lo < 0 ? -1 : lo - 1;
	}

	public static bool checkcophabong () { return false; }
	public static void setparabeforeshot () { }
	public static void setparaaftershot (int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole,
		int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall,
		int holeball8in, bool holeselectedhasballin, bool holeselectedhasbigball, bool holeselectedhassmallball,
		int numberballouttable, int[] bot) { }
	public static void setPosforCueBall () { }
	public static void resetstaticvar () { }
}
