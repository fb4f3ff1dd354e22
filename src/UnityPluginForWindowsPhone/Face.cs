/*
 * The game's Facebook wrapper. Made for a login (LoginControl, no post) or for a feed post (a
 * caption, a description and an optional picture). CallFBInit starts the SDK and signs in; a
 * login then goes on to the game server with the Facebook id and name, a post is published. Once
 * made, the wrapper is kept in ShareNative.face and later posts go through CallFBFeed.
 * CallFBRequest (the menu's friend invite) signs in if needed and sends an app request; its
 * answer, JSON with the invited ids in "to", is handed to the menu in ShareNetWork.datainvitefriend
 * with isinvitecommit set (nothing when cancelled). The login screen is called back by its method
 * names (CallLoginFaceToServer, CallCancelLoginFace), so this wrapper does not depend on the login
 * screen's class.
 */
using System.Reflection;
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
    public class Face
    {
        private MonoBehaviour owner;
        private bool islogin, isrequest;
        private string cap, des, picture;

        public Face(MonoBehaviour login)
        {
            owner = login;
            islogin = true;
        }

        public Face(MonoBehaviour login, bool share, string cap, string des, string picture)
        {
            owner = login;
            islogin = !share;
            this.cap = cap;
            this.des = des;
            this.picture = picture;
        }

        public Face(MonoBehaviour owner, string cap, string des) : this(owner, cap, des, null)
        {
        }

        public Face(MonoBehaviour owner, string cap, string des, string picture)
        {
            this.owner = owner;
            this.cap = cap;
            this.des = des;
            this.picture = picture;
        }

        public void CallFBInit()
        {
            FB.Init(OnInitComplete);
        }

        private void OnInitComplete()
        {
            FB.Login(OnLogin);
        }

        private void OnLogin(string uid, string name)
        {
            if (uid == null)
            {
                // Cancelled: a login screen gets its buttons back.
                if (islogin)
                {
                    CallOwner("CallCancelLoginFace");
                }
                return;
            }
            if (islogin)
            {
                CallOwner("CallLoginFaceToServer", uid, name);
            }
            else if (isrequest)
            {
                CallFBRequest();
            }
            else
            {
                CallFBFeed(cap, des, picture);
            }
        }

        private void CallOwner(string method, params object[] args)
        {
            MethodInfo m = owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m.Invoke(owner, args);
        }

        public void CallFBFeed(string cap, string des)
        {
            CallFBFeed(cap, des, null);
        }

        public void CallFBFeed(string cap, string des, string picture)
        {
            if (!FB.IsLoggedIn)
            {
                this.cap = cap;
                this.des = des;
                this.picture = picture;
                islogin = isrequest = false;
                CallFBInit();
                return;
            }
            FB.Feed(picture, cap, des);
        }

        public void CallFBRequest()
        {
            if (!FB.IsLoggedIn)
            {
                islogin = false;
                isrequest = true;
                CallFBInit();
                return;
            }
            FB.AppRequest(LanguageScene.moiban, OnRequest);
        }

        private void OnRequest(string result)
        {
            if (result == null) return;
            ShareNetWork.datainvitefriend = result;
            ShareNetWork.isinvitecommit = true;
        }
    }
}
