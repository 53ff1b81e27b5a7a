using System;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Notification setup params.
    /// </summary>
    public class NotificationParams
    {
        /// <summary>
        /// Notification identifier. Each notifications must have different Identifier. If notification has same Identifier as old notification - old notification will be replaced.
        /// </summary>
        public int Id;

        /// <summary>
        /// Time delay to calling of notification. If value is <![CDATA[ <= 0]]> - notification displays immediately.
        /// </summary>
        public TimeSpan Delay;

        /// <summary>
        /// Notification title
        /// </summary>
        public string Title;

        /// <summary>
        /// Notification message
        /// </summary>
        public string Message;

        /// <summary>
        /// Message that will display immediately when notification will show
        /// </summary>
        public string Ticker;

        /// <summary>
        /// Notification small icon type
        /// </summary>
        public NotificationIcon SmallIcon;

        /// <summary>
        /// Small icon color
        /// </summary>
        public UnityEngine.Color SmallIconColor;

        /// <summary>
        /// System notification large icon path in drawable folder
        /// </summary>
        public string LargeIcon;

        /// <summary>
        /// Is notification has sound
        /// </summary>
        public bool Sound = true;

        /// <summary>
        /// Is notification has vibration
        /// </summary>
        public bool Vibrate = true;

        /// <summary>
        /// Is notification has light
        /// </summary>
        public bool Light = true;
    }


}
