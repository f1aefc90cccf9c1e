/*
 * Holds string keys and a file path shared across the program. All are compile-time constants
 * except LocalGameDataPath, a static field built from Application.persistentDataPath when the
 * class is first initialized.
 */
using UnityEngine;

public class GameConstants_CaltaVo : MonoBehaviour
{
    public const string MENUAD_DOWNLOADED = "last_download_time";
    public const string INSTALLCOUNT_INCREASE = "CountIncreasedOnInstall";
    public const string CaltaVoAd = "caltavo_ad";
    public const string PreviousAdPkg = "previous_pkg";

    public const string NOTIFICATION_IDS = "NotificationIds";
    public const string DATE_TIME_URL = "https://timeserver.example/time.php";

    /// <summary>
    /// Example: a persistentDataPath of "/data/x" gives "/data/x/GameData.dat".
    /// </summary>
    public static string LocalGameDataPath = Application.persistentDataPath + "/GameData.dat";
}
