namespace OfflineVirUserAssemblyCSharp
{
    public class BallType
    {
        public double m;
        public double I;
        public double d;
        public myVec[] b = new myVec[3];
        public myVec r;
        public myVec v;
        public myVec w;
        public int nr;
        public int in_game;
        public int in_fov;
        public int in_hole;
        public int outwall;
        public bool outwallfirstcollision;
        public bool bongbibongcaichamdautien;
        public bool bongcaidavabang;
        public int bivabang;
        public int lobivuavao;
    }
}
