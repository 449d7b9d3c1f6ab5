// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): it keeps and logs
// each scheduled notification; CancelAll clears them.
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications.Enums;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static readonly List<(TimeSpan delay, string title, string message)> Scheduled = new List<(TimeSpan, string, string)>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            // The icon and its colour are ignored, and nothing appears on a device.
            Scheduled.Add((delay, title, message));
            Debug.Log("Notification in " + delay + ": " + title + " - " + message);
            return Scheduled.Count;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Debug.Log("Notifications cancelled");
        }
    }
}

namespace Assets.SimpleAndroidNotifications.Enums
{
    public enum NotificationIcon
    {
        Star
    }
}
