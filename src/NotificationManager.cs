/*
 * Schedules a local Android free-gift notification. Awake registers the freeGift channel, and
 * SendNotification first cancels all pending notifications before scheduling the new one for
 * fireDate.
 */
using System;
using UnityEngine;
using Unity.Notifications.Android;


public class NotificationManager : MonoBehaviour
{
    public static NotificationManager instance;
    [HideInInspector]
    public int notificationState;

    void Awake()
    {
        instance = this;
        // The channel id here must match the "freeGift" id passed in SendNotification.
        AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel("freeGift", "free gift", "your free gift is ready", Importance.Default));
    }

    void Start()
    {
        
    }

    public void SendNotification(DateTime fireDate)
    {
        AndroidNotificationCenter.CancelAllNotifications();
        AndroidNotificationCenter.SendNotification(new AndroidNotification("free gift", "your free gift is ready", fireDate), "freeGift");
    }

    public void CancelAllNotifications()
    {
        AndroidNotificationCenter.CancelAllNotifications();
    }
}
