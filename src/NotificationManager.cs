using System;
using UnityEngine;


public class NotificationManager : MonoBehaviour
{
    public static NotificationManager instance;
    [HideInInspector]
    public int notificationState;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        
    }

    public void SendNotification(DateTime fireDate)
    {
        
    }

    public void CancelAllNotifications()
    {
        
    }
}
