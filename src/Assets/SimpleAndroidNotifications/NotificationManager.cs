// Stand-in for the local-notification plugin's manager: keeps what is scheduled instead of posting it.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>
        /// Notifications scheduled since the last CancelAll, in sending order.
        /// </summary>
        public static List<NotificationParams> Scheduled = new List<NotificationParams>();

        public static void SendCustom(NotificationParams notificationParams)
        {
            Scheduled.Add(notificationParams);
            Debug.Log("Notification scheduled in " + notificationParams.Delay + ": " + notificationParams.Message);
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
        }
    }
}
