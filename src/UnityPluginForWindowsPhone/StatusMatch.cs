/*
 * Pairs a match id with a status string, both public and writable.
 */
namespace UnityPluginForWindowsPhone
{
    public class StatusMatch
    {
        public int idmatch;
        public string status;

        public StatusMatch(int idm, string mess)
        {
            idmatch = idm;
            status = mess;
        }
    }
}
