/*
 * Keeps the results of one eight-ball shot and turns them into a decision code, then into an
 * action code. A caller fills the results through the setters or setAllParas; setAllParas also
 * marks pocketed balls in two seven-entry group arrays. getDecision reads those results, the
 * current shottype and the player's group to pick a code, and getActionAfterDecision maps that
 * code to an action. shottype only moves forward through changeShotType, up to SHOT_BALL_HAS_SPEC.
 * The messtr string array carries shot state, with fixed slots for 16 x values, 16 y values and 16
 * ingame values.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineVirUserEightBallGameRule
{
	/// <summary>
	/// Flag for balls 1 to 7, at index n-1 for ball n; true while the ball has not been recorded in
	/// a hole.
	/// </summary>
	public	bool []smallball;
	/// <summary>
	/// Flag for balls 9 to 15, at index n-9 for ball n; ball 8 has no slot in either array.
	/// </summary>
	public	bool []bigball;
	public	int shottype;

	//ket qua action de biet hien goi -1
	public	int ballFirstTouch;
	public	bool ballfirstcontactinwall;
	public	bool newballinhole;
	public	bool ball0inhole;
	public	int numberballinhole;
	public	bool ball8inhole;
	/// <summary>
	/// Only the first numberballinhole entries are read by setsmallbigball and checkballinhole.
	/// </summary>
	public	int []ballinhole;
	public	int numberballinwall;
	public	bool smallballinwall;
	public	bool bigballinwall;
	public	string[] posx;
	public	string[] posy;
	public	string[] ingame;
	public	string[] messtr;
	public	bool firstshot;
	public OfflineVirUserEightBallGameRule(int shottypein)
	{
		shottype = shottypein;
		//setsmallball
		smallball = new bool[7];
		//setbigball
		bigball = new bool[7];
		init();
	}
	/// <summary>
	/// Copies into an existing object. Each array is copied element by element into gi's own array,
	/// so gi's arrays must already exist and be at least as long whenever this object's array is
	/// not null; a null array here sets gi's array to null.
	/// </summary>
	public void copy(OfflineVirUserEightBallGameRule gi){
		gi.shottype = shottype;
		gi.ballFirstTouch = ballFirstTouch;
		gi.ballfirstcontactinwall = ballfirstcontactinwall;
		gi.newballinhole = newballinhole;
		gi.ball0inhole = ball0inhole;
		gi.numberballinhole = numberballinhole;
		gi.ball8inhole = ball8inhole;
		if(ballinhole == null){
			gi.ballinhole = null;
		}
		else{
			for(int i=0; i<ballinhole.Length; ++i){
				gi.ballinhole[i] = ballinhole[i];
			}
		}
		gi.numberballinwall = numberballinwall;
		gi.smallballinwall  =  smallballinwall;
		gi.bigballinwall = bigballinwall;
		if(smallball == null){
			gi.smallball = null;
		}
		else{
			for(int i=0; i<smallball.Length; ++i){
				gi.smallball[i] = smallball[i];
			}
		}
		if(bigball == null){
			gi.bigball = null;
		}
		else{
			for(int i=0; i<bigball.Length; ++i){
				gi.bigball[i] = bigball[i];
			}
		}
		if(posx == null){
			gi.posx = null;
		}
		else{
			for(int i=0;i<posx.Length; ++i){
				gi.posx[i] = posx[i];
			}
		}
		if(posy == null){
			gi.posy = null;
		}
		else{
			for(int i=0;i<posy.Length; ++i){
				gi.posy[i] = posy[i];
			}
		}
		if(ingame == null){
			gi.ingame = null;
		}
		else{
			for(int i=0;i<ingame.Length; ++i){
				gi.ingame[i] = ingame[i];
			}
		}
		if(messtr == null){
			gi.messtr = null;
		}
		else{
			for(int i=0;i<messtr.Length; ++i){
				gi.messtr[i] = messtr[i];
			}
		}
		gi.firstshot = firstshot;
	}
	/// <summary>
	/// Every ball in both groups starts as not pocketed. Only messtr slots 0 to 7 are seeded; slots
	/// 8 to 55 of the 14*4 = 56 slots stay null until setPosx, setPosy and setIngame fill them.
	/// </summary>
	private void init(){
		for(int i=0;i<7;++i){
			smallball[i]=true;
			bigball[i]=true;
		}

		firstshot = true;
		//action hien tai la -1
		numberballinhole=0;
		messtr = new string[14*4];
		messtr[0] = ""+(-1);

		messtr[1] = ""+false;
		
		messtr[2] = ""+false;
		
		messtr[3] = ""+0;
		messtr[4] = ""+false;
		messtr[5] = ""+ 0;
		messtr[6] = ""+false;
		messtr[7] = ""+false;
		
	}
	/// <summary>
	/// Stores the caller's array itself, so later setPosx calls write into that array; any call
	/// also clears firstshot.
	/// </summary>
	public void setMesst(string []ms){
		firstshot = false;
		messtr = ms;
	}
	public string[] getMesst(){
		return messtr;
	}
	public void setPosx(string[]  px){
		// Fills slots 8 to 23, so px needs at least 16 entries.
		for(int i=0;i<16;++i){
			messtr[8+i] = px[i];	
		}
	}
	public void setPosy(string[] py){
		// Fills slots 24 to 39 from py.
		for(int i=0;i<16;++i){
			messtr[24+i] = py[i];	
		}
	}
	public void setIngame(string[] ig){
		// Fills slots 40 to 55, the last index of the 56-slot array.
		for(int i=0;i<16;++i){
			messtr[40+i] = ig[i];	
		}
	}
	public int getshottype(){
		return shottype;
	}
	public void setshottype(int st){
		shottype = st;
	}
	public void setBallFirstTouch(int i){
		ballFirstTouch = i;
	}
	public void setballfirstcontactinwall(bool i){
		ballfirstcontactinwall = i;
	}
	public void setNewBallInHole(bool bl){
		newballinhole = bl;
	}
	public void setBall0InHole(bool bl){
		ball0inhole=bl;
	}
	public bool getBall0InHole(){
		return ball0inhole;
	}
	public void setNumberBallInHole(int iin){
		numberballinhole = iin;
	}
	public int getNumberBallInHole(){
		return numberballinhole;
	}
	public void setBallInHole(int[] bih){
		ballinhole = bih;
	}
	public int[] getBallInHole(){
		return ballinhole;
	}
	public void setBall8InHole(bool iin){
		ball8inhole = iin;
	}
	public void setNumBallInWall(int nbiw){
		numberballinwall =nbiw;
	}
	public void setsmallballinwall(bool sbiw){
		smallballinwall = sbiw;
	}
	public void setbigballinwall(bool bbiw){
		bigballinwall = bbiw;
	}
	public bool[] getsmallballcol(){
		return smallball;
	}
	public bool[] getbigballcol(){
		return bigball;
	}
	public void setAllParas(int i, bool fctiw, bool bll, bool bl, int iin, bool b8ih, int[] bih,int nbiw, bool sbiw, bool bbiw){
		ballFirstTouch = i;
		ballfirstcontactinwall = fctiw;
		newballinhole = bll;
		ball0inhole = bl;
		numberballinhole = iin;
		ball8inhole = b8ih;
		ballinhole = bih;
		numberballinwall = nbiw;
		smallballinwall = sbiw;
		bigballinwall = bbiw;
		// Marks pocketed balls as cleared in smallball and bigball; earlier flags stay cleared,
		// because this only ever writes false.
		setsmallbigball(bih, numberballinhole);

	}

	public void setsmallbigball(int[] bih, int nnih){
		// Example: ball 11 gives bigball[11-9] = bigball[2] = false. Ball 0, ball 8 and numbers 16
		// or higher change nothing; nnih must not exceed bih.Length.
		for(int i=0;i<nnih;++i){
			if(bih[i]>0 && bih[i]<8){
				//small ball
				smallball[bih[i]-1] = false;
			}
			else if(bih[i]>8 && bih[i]<16){
				bigball[bih[i]-9] = false;
			}
		}

	}
	public void setsmallball(bool[] sb){
		for(int i=0;i<7; ++i){
			smallball[i] = sb[i];
		}
	}
	public	void setbigball(bool[] bb){
		for(int i=0; i<7; ++i){
			bigball[i] = bb[i];
		}
	}
	/// <summary>
	/// Tests run in order and the first match wins. balcol true means the player's group is balls 1
	/// to 7, and false means balls 9 to 15.
	/// </summary>
	public int getDecision(bool endgame, bool balcol){
		if(!endgame){
			switch(shottype){
			case 0:
				// When no ball was touched and the cue ball was not pocketed, the result is 0
				// before any pocket result is looked at.
				if(ballFirstTouch == -1 && (!ball0inhole)){
					return 0;
				}
				if(ball8inhole){
					return 1;
				}
				if(ball0inhole){
					return	2;
				}
				// A shot that pockets nothing gives 3 when fewer than four balls reached a
				// cushion, and 4 when at least four did.
				if(!newballinhole && numberballinwall < 4){
					return 3;
				}
				if(!newballinhole && numberballinwall >=4){
					return 4;
				}

				//the case that free ball is in holle which causes colour assignment
				if(numberballinhole != 0){
					return 5;
				}
				break;
			case 1:
				if(ballFirstTouch == -1 && (!ball0inhole)){
					return 0;
				}
				if(ball8inhole){
					return 1;
				}
				if(ball0inhole){
					return 2;
				}
				if(ballFirstTouch == 8){
					return 3;
				}
				if(!newballinhole){
					return 4;
				}
				if(newballinhole){
					return 5;
				}
				break;
			case 2:
				if(ballFirstTouch == -1 && (!ball0inhole)){
					return 0;
				}
				if(ball8inhole){
					return 1;
				}
				if(ball0inhole){
					return 2;
				}
				if(!checkfirsttouch(ballFirstTouch, balcol)){
					return 3;
				}
				if(!newballinhole && !ballfirstcontactinwall){
					return 4;
				}
				// By this point a new ball went in. This returns 5 unless a ball of the player's
				// group is among those in the hole, so the next test only runs when that check is
				// true and returns 6.
				if(!newballinhole || !checkballinhole(balcol)){
					return 5;

				}
				if(checkballinhole(balcol)){
					return 6;
				}
				break;
			default:
				break;
			}
		}
		else{
			// Endgame shots are judged on ball 8: pocketing it gives 6 only when ball 8 was
			// touched first and the cue ball stayed up; otherwise it gives 1.
			if(ballFirstTouch == -1 && (!ball0inhole)){
				return 0;
			}
			if(ball8inhole){
				if(ball0inhole){
					return 1;
				}	
				else{
					if(!checkball8firsttouch(ballFirstTouch)){
						return 1;
					}
					else{
						return 6;
					}
				}
			}
			else{
				if(ball0inhole){
					return 2;
				}
				if(!checkball8firsttouch(ballFirstTouch)){
					return 3;

				}
				if(!ballfirstcontactinwall){
					return 4;
				}
				// In this branch ball8inhole is false, so the result is 5.
				if(!ball8inhole){
					return 5;
				}
			}



		}
		// Reached when shottype is 0 and numberballinhole is 0 even though a new ball went in, or
		// when shottype is outside 0 to 2.
		return 7;
	}
	/// <summary>
	/// Example: with shottype 2, decision 5 gives action 3 and decision 6 gives 1. In the endgame,
	/// decision 6 gives 4 and decision 7 falls through to 1.
	/// </summary>
	public int getActionAfterDecision(int valid, bool endgame){
		//fisrttouch -1 or cheo are chodanh
		if(!endgame){
			switch(shottype){
			case 0:
				if(valid==0 || valid==2 || valid==3){
					return 2;
				}
				if(valid==4){
					return 3;
				}
				if(valid==1){
					return 0;	
				}
				return	1;
			case 1:
				if(valid==0 || valid==2 || valid==3){
					return 2;
				}
				if(valid==4){
					return 3;
				}
				if(valid==1){
					return 0;
				}
				return 1;
				
			case 2:
				if(valid==0 || valid==2 || valid==3 || valid == 4){
					return 2;
				}
				if(valid==5){
					return 3;
				}
				if(valid==1){
					return 0;		
				} 
				return 1;
			default:
				break;
			}
		}
		else{
			if(valid==0 || valid==2 || valid==3 || valid == 4){
				return 2;
			}
			//chodanh
			if(valid==5){
				return 3;
			}
			if(valid==1){
				return 0;		
			} 
			if(valid == 6){
				return 4; //chodanh win game
			}
		}
		return 1;
	}

	/// <summary>
	/// Example: 0 goes to 1, 1 goes to 2, and 2 stays at 2.
	/// </summary>
	public void changeShotType(){
		shottype++;  
		if(shottype > OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC){
			shottype = OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC;
		}
	}
	
	public bool checkfirsttouch(int ball, bool ballcollection){
		if(ballcollection){//small ball collection
			if(ball >0 && ball <8){
				return true;
			}
			return false;
		}
		else{//big ball collection
			if(ball >8 && ball <16){
				return true;
			}
			return false;
		}
	}
	public bool checkball8firsttouch(int ball){
		if(ball == 8){
			return true;
		}
		return false;
	}
	public bool checkinwall(bool bl1, bool bl2){
		return (bl1 || bl2);
	}
	/// <summary>
	/// Scans only the first numberballinhole entries, so ballinhole must be non-null whenever that
	/// count is above zero.
	/// </summary>
	public bool checkballinhole(bool ballcollection){
		if(ballcollection){//small collection
			for(int i=0;i<numberballinhole;++i){
				if(ballinhole[i]>0 && ballinhole[i]<8){
					return true;
				}
			}
			return false;
		}
		else{
			for(int i=0;i<numberballinhole;++i){
				if(ballinhole[i]>8 && ballinhole[i]<16){
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Returns true while at least one ball in the group is still flagged; it returns false only
	/// after all seven are cleared.
	/// </summary>
	public bool checksmallballnull(){
		//neu toan bo la false => null
		bool fl = false;
		for(int i=0;i<7; ++i){
			if(smallball[i] == true) fl = true;
		}
		return fl;
	}
	public bool checkbigballnull(){
		//neu toan false =>null
		bool fl = false;
		for(int i=0;i<7;++i){
			if(bigball[i] == true) fl = true;
		}
		return fl;
	}

}
