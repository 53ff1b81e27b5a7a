/*
 * Drives Android reminder notifications through NotificationManager from Unity's application
 * lifecycle callbacks. Gaining focus cancels every pending notification, so reminders stay queued
 * only while the app is away. Quitting cancels before it schedules, so that path leaves exactly
 * one set of three.
 */
#region

using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

#endregion

/// <summary>
///     Schedules reminder notifications when the app is paused or closed and clears them when it regains focus.
/// </summary>
public class LocalNotificationsScript : MonoBehaviour {
    private void Awake() {
        RegisterForLocalNotifications();
    }

    /// <summary>
    /// Pausing schedules without cancelling first; the focus gained on return clears whatever was
    /// queued.
    /// </summary>
    private void OnApplicationPause(bool paused) {
        if (paused) {
            ScheduleLocalNotifications();
        }
    }

    private void OnApplicationQuit() {
        // Cancelling first means that only the three reminders scheduled here stay pending.
        ClearLocalNotifications();
        ScheduleLocalNotifications();
    }

    private void OnApplicationFocus(bool focus) {
        if (focus) {
            ClearLocalNotifications();
        }
    }

    /// <summary>
    /// Only logs; no permission or registration step happens here.
    /// </summary>
    private void RegisterForLocalNotifications() {
        Debug.Log("LocalNotificationsScript - RegisterForLocalNotifications()");
    }

    private void ScheduleLocalNotifications() {
    
            Debug.Log("LocalNotificationsScript - ScheduleLocalNotifications()");

            // Delays of 2, 7 and 15 days count from the moment of scheduling. All three share the
            // same localized title and text, tint and icon.
            NotificationManager.SendWithAppIcon(
                TimeSpan.FromDays(2), Localization.Get("LOCAL_NOTIFICATION_TITLE"),
                Localization.Get("LOCAL_NOTIFICATION_DESCRIPTION"), new Color(0f, 0.6f, 1f),
                NotificationIcon.Message);

            NotificationManager.SendWithAppIcon(
                TimeSpan.FromDays(7), Localization.Get("LOCAL_NOTIFICATION_TITLE"),
                Localization.Get("LOCAL_NOTIFICATION_DESCRIPTION"), new Color(0f, 0.6f, 1f),
                NotificationIcon.Message);

            NotificationManager.SendWithAppIcon(
                TimeSpan.FromDays(15), Localization.Get("LOCAL_NOTIFICATION_TITLE"),
                Localization.Get("LOCAL_NOTIFICATION_DESCRIPTION"), new Color(0f, 0.6f, 1f),
                NotificationIcon.Message);
    }

    private void ClearLocalNotifications() {
        Debug.Log("LocalNotificationsScript - ClearLocalNotifications()");

        NotificationManager.CancelAll();
    }
}
