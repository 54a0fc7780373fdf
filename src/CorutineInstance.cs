using System;
using System.Collections;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

/// <summary>
/// Scene-wide coroutine runner: delayed callbacks, coroutines of plain classes (ResourceLoader)
/// and the local notifications.
/// </summary>
public class CorutineInstance : MonoBehaviour
{
    public static CorutineInstance Inst;

    void Awake()
    {
        Inst = this;
    }

    /// <summary>
    /// Runs Callback after Seconds of game time. Sender is not used; callers pass null.
    /// </summary>
    public void TimeWaitEventStart(object Sender, float Seconds, Action Callback)
    {
        StartCoroutine(TimeWaitEvent(Seconds, Callback));
    }

    /// <summary>
    /// Runs Callback(Arg) after Seconds of game time.
    /// </summary>
    public void TimeWaitEventStart<T>(float Seconds, Action<T> Callback, T Arg)
    {
        StartCoroutine(TimeWaitEvent(Seconds, () => Callback(Arg)));
    }

    IEnumerator TimeWaitEvent(float Seconds, Action Callback)
    {
        yield return new WaitForSeconds(Seconds);
        Callback();
    }

    /// <summary>
    /// Schedules a local notification shown at Time.
    /// </summary>
    public static void NotificationMessage(string Title, string Message, DateTime Time)
    {
        NotificationParams Params = new NotificationParams();
        Params.Delay = Time - DateTime.Now;
        Params.Title = Title;
        Params.Message = Message;
        Params.Ticker = Message;
        Params.SmallIcon = NotificationIcon.Default;
        NotificationManager.SendCustom(Params);
    }

    /// <summary>
    /// Cancels every scheduled local notification.
    /// </summary>
    public static void CleanAllNotification()
    {
        NotificationManager.CancelAll();
    }
}
