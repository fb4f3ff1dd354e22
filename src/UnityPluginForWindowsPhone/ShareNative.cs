/*
 * Device-side state shared by the screens: the Facebook wrapper once made, the two avatar
 * textures, the lucky-box thresholds read from the server's config, a cache-busting counter for
 * web requests, and the ids of the last table kept in PlayerPrefs so a restarted app can ask the
 * server to resume it.
 */
using System;
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
    public class ShareNative
    {
        public static Face face;
        // Own avatar and the opponent's (or the viewed player's) avatar.
        public static Texture2D textFb2;
        public static Texture2D textFbOther;
        public static int cacheid = 0;
        public static bool isshowdialogoffline = false;
        // Ascending thresholds over the wheel's 1..1957 draw (readContent2, last section).
        public static int[] numgetluckybox = new int[26];

        /// <summary>
        /// Keeps the room or tour id, the table id, the tournament id and whether it was a plain
        /// room game (not a tournament); -1 ids mean there is nothing to resume.
        /// </summary>
        public static void SaveInformationToPref(int tourid, int tableid, int idtournament, bool simple)
        {
            PlayerPrefs.SetInt("prefTourid", tourid);
            PlayerPrefs.SetInt("prefTableid", tableid);
            PlayerPrefs.SetInt("prefIdtournament", idtournament);
            PlayerPrefs.SetInt("prefSimple", simple ? 1 : 0);
        }

        public static int LoadTouridFromPref()
        {
            return PlayerPrefs.GetInt("prefTourid", -1);
        }

        public static int LoadTableidFromPref()
        {
            return PlayerPrefs.GetInt("prefTableid", -1);
        }

        public static int LoadIdTournamentFromPref()
        {
            return PlayerPrefs.GetInt("prefIdtournament", -1);
        }

        // 1 for a plain room game, 0 for a tournament.
        public static int LoadSimpleFromPref()
        {
            return PlayerPrefs.GetInt("prefSimple", 1);
        }

        /// <summary>
        /// Opens Twitter's post page with the text, link and description filled in.
        /// </summary>
        public static void ShareTwitter(string text, string url, string description, string lang)
        {
            Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text + " " + description)
                + "&url=" + Uri.EscapeDataString(url) + "&lang=" + Uri.EscapeDataString(lang));
        }
    }
}
