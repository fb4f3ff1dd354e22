/*
 * Shares one static GameObject reference, FindSimpleLayer, which stays null until assigned.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

namespace controls
{
  public class Apps{
    //battle
    public static GameObject FindSimpleLayer;
  }
}
