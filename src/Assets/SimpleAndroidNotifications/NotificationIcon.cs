// Stand-in for the local-notification plugin's small-icon choice.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Default
    }
}
