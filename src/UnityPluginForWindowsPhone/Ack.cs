/*
 * Pairs a Message with an integer ID and a DateTime stamp, and stores the stamp twice.
 */
using System;
using System.Collections.Generic; //For Lists.
using UnityEngine;
namespace UnityPluginForWindowsPhone
{
    public class Ack
    {
        public DateTime timemain;
        public DateTime time;
        public int ID;
        public Message message;
        public Ack(Message message,DateTime time,int id)
        {
            this.message = message;
            // Both time fields start out equal. Only later assignments can make them differ.
            this.time=timemain= time;
            this.ID = id;
        }
    }
}
