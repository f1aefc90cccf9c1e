using UnityEngine;

public class LocalNotificationHandler_CaltaVo : MonoBehaviour
{
    public static LocalNotificationHandler_CaltaVo Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The reminder fires a day from now.
    /// </summary>
    public void ScheduleNotification(int id, string text)
    {
        Phone.ScheduleNotification(id, text, System.DateTime.Now.AddDays(1));
    }
}
