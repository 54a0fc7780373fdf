// Stand-in for the platform's local user: sign-in always answers a local player.
using System;

namespace UnityEngine.SocialPlatforms
{
    internal class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public string userName
        {
            get { return "LocalPlayer"; }
        }

        public string id
        {
            get { return "0"; }
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
