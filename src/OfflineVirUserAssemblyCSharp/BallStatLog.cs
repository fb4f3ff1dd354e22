/*
 * Keeps a 16-slot snapshot with one position, one rotation and one ingame value per ball index.
 * registerPosLog rescales a myVec into table coordinates, registerRotateLog copies rotation as is,
 * and registerIngame stores the int given.
 */
using UnityEngine;

namespace OfflineVirUserAssemblyCSharp
{
    public class BallStatLog
    {
        public Vector3[] ballstatpos = new Vector3[0x10];
        public Vector3[] ballstatrotate = new Vector3[0x10];
        public int[] ingame = new int[0x10];

        public BallStatLog ()
        {
            int i;
            this.ballstatpos = new Vector3[0x10];
            this.ballstatrotate = new Vector3[0x10];
            this.ingame = new int[0x10];
            for (i = 0; i < 0x10; i++) {
                this.ballstatpos[i] = new Vector3 ();
                this.ballstatrotate[i] = new Vector3 ();
            }
        }

        /// <summary>
        /// i must be 0 to 15, or the array access throws IndexOutOfRangeException. z records
        /// outwall as 10 when true and 0 when false.
        /// </summary>
        public void registerPosLog (int i, myVec vin, bool outwall)
        {
            // x is scaled by 10 and shifted by 1.25, while y is only scaled by 10. For example,
            // vin.x = 0.5 gives 6.25, and vin.y = 0.5 gives 5.
            this.ballstatpos[i].x = ((0xa * ((float)vin.x)) + 1.25f);
            this.ballstatpos[i].y = 10.0f * ((float)vin.y);
            if (outwall)
            {
                this.ballstatpos[i].z = 10f;
            }
            else
            {
                this.ballstatpos[i].z = 0f;
            }
        }

        /// <summary>
        /// Unlike the position, the rotation is copied component by component without any scaling.
        /// </summary>
        public void registerRotateLog (int i, myVec vin)
        {
            this.ballstatrotate[i].x = (float) vin.x;
            this.ballstatrotate[i].y = (float) vin.y;
            this.ballstatrotate[i].z = (float) vin.z;
        }

        public void registerIngame (int i, int game)
        {
            this.ingame[i] = game;
        }
    }
}
