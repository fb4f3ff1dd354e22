/*
 * Bundles an integer id with an argument array. The constructor copies the params elements into a
 * new array, so later changes to the caller's array do not reach args.
 */
using System.Collections.Generic; //For Lists.
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class ProcessControl
    {
        public int id;
        public object[] args;
        public ProcessControl(int id, params object[] args)
        {
            this.id = id;
            this.args = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                this.args[i] = args[i];
            }
        }
    }
}
