/*
 * Holds one cushion: myVec n and r1 to r3, an int pnr, and doubles mu, loss0, loss_max and
 * loss_wspeed.
 */
namespace OfflineVirUserAssemblyCSharp
{
    public class BorderType
    {
        public myVec n;
        public int pnr;
        public myVec r1;
        public myVec r2;
        public myVec r3;
        public double mu;
        public double loss0;
        public double loss_max;
        public double loss_wspeed;
    }
}
