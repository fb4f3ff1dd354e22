/*
 * Plain data holders describe a set of balls, the cushion segments with their list of pockets, and
 * each pocket. BallStatLog keeps a per-ball snapshot of position, rotation, pocket and in-play
 * values, written one ball at a time through its register methods.
 */
namespace OfflineHelpAssemblyCSharp
{
	using System;
	using UnityEngine;
	using Random=UnityEngine.Random;
	
	
	internal class BallsType
	{
		
		public int nr;
		
		public gameType gametype;
		
		public BallType[] ball;
	}
	
	public class BallType
	{
		
		public float m;
		
		public float I;
		
		public float d;
		
		public myVec r;
		
		public myVec v;
		
		public myVec w;
		
		public myVec[] b = new myVec[3];
		
		public int nr;
		
		public int in_game;
		
		public int in_fov;
		
		public int in_hole;
		
		public myVec path;
		
		public int pathsize;
		
		public int pathcnt;
		
		public int soundplayed;
	}
	
	public class BordersType
	{
		
		public int nr;
		
		public BorderType[] border;
		
		public int holenr;
		
		public HoleType[] hole;
	}
	
	public class BorderType
	{
		
		public int pnr;
		
		public myVec r1;
		
		public myVec r2;
		
		public myVec r3;
		
		public myVec n;
		
		public float mu;
		
		public float loss0;
		
		public float loss_max;
		
		public float loss_wspeed;
	}
	
	public class HoleType
	{
		
		public myVec pos;
		
		public myVec aim;
		
		public float r;
	}

    public class BallStatLog
    {

        /// <summary>
        /// Each array has a fixed 16 slots, so every register method expects an index from 0 to 15
        /// and throws on anything else.
        /// </summary>
        public Vector3[] ballstatpos = new Vector3[16];
        public Vector3[] ballstatrotate = new Vector3[16];

        public int[] inhole = new int[16];
        public int[] ingame = new int[16];

        public BallStatLog()
        {

            for (int ii = 0; ii < 16; ii++)
            {
                ballstatpos[ii] = new Vector3();
                ballstatrotate[ii] = new Vector3();
            }

        }

        public void registerPosLog(int i, myVec vin)
        {
            // Every position axis is scaled by 10, and x is also shifted by 1.25; for example,
            // vin.x = 0.1 gives 2.25.
            ballstatpos[i].x = 10.0f*vin.x + 1.25f;
            ballstatpos[i].y = 10.0f*vin.y;
            ballstatpos[i].z = 10.0f*vin.z ;
        }

        public void registerRotateLog(int i, myVec vin)
        {
            // Rotation is copied as is, with no scaling or offset, unlike the position log.
            ballstatrotate[i].x = vin.x;
            ballstatrotate[i].y = vin.y;
            ballstatrotate[i].z = vin.z ;
        }

        public void registerInhole(int i, int hole)
        {
            // Values are stored without checks, so a later call for the same ball overwrites the
            // earlier value.
            inhole[i] = hole;
        }

        public void registerIngame(int i, int game)
        {
            ingame[i] = game;
        }


    }

}
