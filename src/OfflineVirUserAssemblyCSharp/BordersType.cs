/*
 * Groups BorderType and HoleType arrays with the ints nr and holenr.
 */
namespace OfflineVirUserAssemblyCSharp
{
    public class BordersType
    {
        public BorderType[] border;
        public int holenr;
        public HoleType[] hole;
        public int nr;
    }
}
