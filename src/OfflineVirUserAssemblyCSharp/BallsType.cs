/*
 * Internal holder for a BallType array, a gametype and nr.
 */
namespace OfflineVirUserAssemblyCSharp
{
    internal class BallsType
    {
        public BallType[] ball;
        public gameType gametype;
        public int nr;
    }


}
