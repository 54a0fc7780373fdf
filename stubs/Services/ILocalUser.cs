// Stand-in for Unity's ILocalUser: the signed-in player of the social platform.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }

        void Authenticate(Action<bool> callback);
    }
}
