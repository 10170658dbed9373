// Stand-in for the OneSignal push SDK: starting it is recorded; no notification ever arrives.
using StandIns;

public class OSNotificationOpenedResult
{
}

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption
    {
        Notification
    }

    public static OSInFocusDisplayOption inFocusDisplayType;

    public class UnityBuilder
    {
        internal string appId;

        /// <summary>
        /// The handler is ignored, where OneSignal stores it for opened notifications.
        /// </summary>
        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            return this;
        }

        public void EndInit()
        {
            Record.Write("onesignal", "started " + appId);
        }
    }

    public static UnityBuilder StartInit(string appID)
    {
        return new UnityBuilder { appId = appID };
    }
}
