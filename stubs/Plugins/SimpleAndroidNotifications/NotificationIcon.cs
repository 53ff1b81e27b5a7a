// Stand-in for Simple Android Notifications' NotificationIcon: the small icon kinds the game picks.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Message
    }
}
