// Stand-in for Unity Ads' Advertisement: a video is ready while online; a shown one finishes at once.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement shown: " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
