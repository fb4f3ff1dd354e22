/*
 * Holds one pocket: myVec aim and pos, and a double r.
 */
namespace OfflineVirUserAssemblyCSharp
{
    public class HoleType
    {
        public myVec aim;
        public myVec pos;
        public double r;
    }
}
