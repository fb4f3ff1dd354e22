/*
 * Plain data holder for one record: an id, two integers named hot and value, and the strings
 * content, image and details. The constructor copies each argument into the public field of the
 * same name.
 */
using System.Collections.Generic; //For Lists.
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class KhuyenMai
    {
        public int id;
        public int hot;
        public int value;
        public string content;
        public string image;
        public string details;

        public KhuyenMai(int id, int hot, int value, string content, string image, string details)
        {
            this.id = id;
            this.hot = hot;
            this.value = value;
            this.content = content;
            this.image = image;
            this.details = details;
        }
    }
}
