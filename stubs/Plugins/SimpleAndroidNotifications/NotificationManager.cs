// Stand-in for Simple Android Notifications' NotificationManager: keeps the scheduled notifications in a list instead of handing them to Android.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        // Pending notifications in the order they were scheduled; ids count up from 1.
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        private static int lastId;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            NotificationParams notification = new NotificationParams
            {
                Id = ++lastId,
                Delay = delay,
                Title = title,
                Message = message,
                Ticker = message,
                SmallIcon = smallIcon,
                SmallIconColor = smallIconColor,
                LargeIcon = "app_icon"
            };
            Scheduled.Add(notification);
            return notification.Id;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
        }
    }
}
