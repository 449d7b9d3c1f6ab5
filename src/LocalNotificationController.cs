/*
 * Schedules two re-engagement notifications through the Android notification plugin: one the next
 * night and one five to seven days out. Each draws a title and a body at random from the matching
 * lists. Both go through ScheduleLocalNotification, which turns the target time into a delay from
 * now. CancelAllNotification clears pending ones, so a caller can reschedule without stacking
 * them.
 */
using Assets.SimpleAndroidNotifications.Enums;
using System;
using System.Collections.Generic;
using UnityEngine;

using NotificationManager = Assets.SimpleAndroidNotifications.NotificationManager;

public class LocalNotificationController : BaseController
{
    public static readonly List<string> titleListD1 = new List<string>
    {
        "Another Challenge Awaits",
        "More Levels Updated",
        "Create More Levels With Us",
    };

    public static readonly List<string> contentListD1 = new List<string>
    {
        "We are awaiting your return!",
        "Brand new puzzles coming up!",
        "Newly created levels have arrived!",
    };


    public static readonly List<string> titleListD7 = new List<string>
    {
        "New Top Levels Selected",
        "Create Level For Everyones",
        "Play New Levels Now"
    };


    public static readonly List<string> contentListD7 = new List<string>
    {
        "It's been a long time, miss us yet?",
        "Are you stuck, get a hint now!",
        "We are expecting your arrival!",
        "Many level was created when you are away."
    };

    public override void Start()
    {
        base.Start();
        RegisterForNotifications();
    }

    public void RegisterForNotifications()
    {
    }

    public void ScheduleDay1Notification()
    {
        // Title and body are drawn independently, so any title can pair with any body.
        var title = titleListD1[UnityEngine.Random.Range(0, titleListD1.Count)];
        var content = contentListD1[UnityEngine.Random.Range(0, contentListD1.Count)];
        // Tomorrow at 23:00 plus 0 to 58 minutes, because the upper bound of the int Random.Range is
        // exclusive.
        DateTime notificationDateTime = DateTime.Today.AddDays(1).AddHours(23).AddMinutes(UnityEngine.Random.Range(0,59));

        ScheduleLocalNotification(title, content, notificationDateTime);

    }

    public void ScheduleDay7Notification()
    {
        var title = titleListD7[UnityEngine.Random.Range(0, titleListD7.Count)];
        var content = contentListD7[UnityEngine.Random.Range(0, contentListD7.Count)];
        // Integer Random.Range excludes the upper bound, giving 5 to 7 days ahead at 23:00 plus 0
        // to 59 minutes.
        DateTime notificationDateTime = DateTime.Today.AddDays(UnityEngine.Random.Range(5,8)).AddHours(23).AddMinutes(UnityEngine.Random.Range(0, 60));

        ScheduleLocalNotification(title, content, notificationDateTime);
    }

    public void ScheduleLocalNotification(string title, string content, DateTime notificationDateTime)
    {
        var icon = NotificationIcon.Star;

        // The plugin takes a delay, so the target is converted relative to now. For example,
        // called at 20:00 with a target of tomorrow 23:10, the delay is 27 hours 10 minutes.
        NotificationManager.SendWithAppIcon(notificationDateTime - DateTime.Now, title,
           content, new Color(0, 0.6f, 1), icon);
    }

    public void CancelAllNotification()
    {
        NotificationManager.CancelAll();
    }
}
