// Stand-in for Google Play Games' PlayGamesPlatform: Activate does nothing, Social answers locally.
namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static void Activate()
        {
        }
    }
}
