/*
 * This build's distribution channel and version labels: channel is sent with every login and
 * register (unless the Android side hands over a campaign channel, Control.sendcampain), the
 * others are shown on the about page.
 */
namespace UnityPluginForWindowsPhone
{
    public class channelCode
    {
        public static string channel = "android";
        public static string phienbanbuild = "1.27";
        public static string ngaycapnhat = "2014";
        public static string vcode = "27";
    }
}
