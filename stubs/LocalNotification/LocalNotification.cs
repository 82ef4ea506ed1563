// Stand-in for the device's scheduled local notifications (not the Android plug-in): keeps the
// pending ones by id and logs each change.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public static readonly Dictionary<int, string> Pending = new Dictionary<int, string>();

    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        Pending[id] = title + ": " + message + " in " + delayMs + " ms";
        Debug.Log("LocalNotification " + id + " scheduled: " + Pending[id]);
    }

    public static void CancelNotification(int id)
    {
        Pending.Remove(id);
        Debug.Log("LocalNotification " + id + " cancelled");
    }
}
