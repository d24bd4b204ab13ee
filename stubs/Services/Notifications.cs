// Stand-in for Unity's mobile notifications for Android (Unity.Notifications.Android), the phone's
// notification centre: it keeps what is scheduled (title, text, fire time) and drops it on cancel.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance { None = 0, Low = 2, Default = 3, High = 4 }

    public struct AndroidNotificationChannel
    {
        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id; Name = name; Description = description; Importance = importance;
        }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public struct AndroidNotification
    {
        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title; Text = text; FireTime = fireTime;
        }
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
    }

    public class AndroidNotificationCenter
    {
        static int lastId;

        // The registered channels by id, and the scheduled notifications in the order sent (for tests).
        public static readonly Dictionary<string, AndroidNotificationChannel> Channels = new Dictionary<string, AndroidNotificationChannel>();
        public static readonly List<(int id, string channelId, AndroidNotification notification)> Scheduled = new List<(int id, string channelId, AndroidNotification notification)>();

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            if (string.IsNullOrEmpty(channel.Id)) throw new ArgumentException("notification channel id is empty");
            Channels[channel.Id] = channel;
        }

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            if (channelId == null || !Channels.ContainsKey(channelId)) throw new ArgumentException("notification channel not registered: " + channelId);
            int id = ++lastId;
            Scheduled.Add((id, channelId, notification));
            Debug.Log("AndroidNotificationCenter. #" + id + " \"" + notification.Title + "\": \"" + notification.Text + "\" at " + notification.FireTime.ToString("yyyy-MM-dd HH:mm:ss"));
            return id;
        }

        public static void CancelAllNotifications()
        {
            if (Scheduled.Count > 0) Debug.Log("AndroidNotificationCenter. cancelled " + Scheduled.Count);
            Scheduled.Clear();
        }

        /// <summary>
        /// Reset, the public Channels and Scheduled lists, and the id counter exist only in this
        /// stub, for tests; Unity's AndroidNotificationCenter has no such members.
        /// </summary>
        public static void Reset()
        {
            lastId = 0;
            Channels.Clear();
            Scheduled.Clear();
        }
    }
}
