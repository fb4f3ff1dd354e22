/*
 * Keeps one static NumberFormatInfo for parsing floats. setprovider(1) clears it; any other value
 * installs a format with a dot decimal separator and comma grouping in threes. convertfloat parses
 * with that format.
 */
using System.Collections.Generic; //For Lists.
using System.Globalization;
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class Provider
    {
        public static NumberFormatInfo pd = null;
        public static bool isset = false;
        public static void setprovider(int i)
        {
            if (i == 1)
            {

                pd = null;
                isset = false;
            }
            else
            {
                pd = new NumberFormatInfo();
                pd.NumberDecimalSeparator = ".";
                pd.NumberGroupSeparator = ",";
                pd.NumberGroupSizes = new int[] { 3 };
                isset = true;
            }
        }
        public static float convertfloat(string s)
        {

            // With no format installed, before any setprovider call or after setprovider(1), every
            // input returns 0 without being parsed. Otherwise "1.5" parses to 1.5, and text
            // float.Parse cannot read throws.
            if (Provider.pd != null)
            {
                return float.Parse(s, NumberStyles.Float, Provider.pd);
            }
            else
            {
                return 0f;
            }

        }
    }
}
