/*
 * Holds a mutable pair of double coordinates, x and y, both set by the constructor.
 */
namespace UnityPluginForWindowsPhone
{
    public class Point2D
    {
        public double x;
        public double y;
        public Point2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
