// Stand-in for the OneSignal push SDK (not OneSignal itself): the init builder, which logs the
// init, and the in-focus display setting. OSNotificationPermission is the game's own (Globals.cs).
using UnityEngine;

public class OSNotificationOpenedResult { }

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType;
    internal static NotificationOpened opened;

    public class UnityBuilder
    {
        internal string appId;
        public UnityBuilder HandleNotificationOpened(NotificationOpened handler) { opened = handler; return this; }
        public void EndInit() { Debug.Log("OneSignal initialized for app " + appId); }
    }

    public static UnityBuilder StartInit(string appId) { return new UnityBuilder { appId = appId }; }
}
