// Stand-in for Unity Ads' ShowOptions: the callback that receives how a shown video ended.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
