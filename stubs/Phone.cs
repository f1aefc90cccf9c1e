// Stand-in for the phone and its ad network: a toast, a local notification and an interstitial ad
// each print a line; a rewarded video prints and counts as watched to the end.
using System;

public static class Phone
{
    public static void ShowToast(string message) => Console.WriteLine("[Toast] " + message);

    public static void ScheduleNotification(int id, string text, DateTime fireTime) =>
        Console.WriteLine("[Notification] " + id + " at " + fireTime.ToString("yyyy-MM-dd HH:mm") + " " + text);

    public static void RequestInterstitial(int index) => Console.WriteLine("[Ads] RequestInterstitial " + index);
    public static void ShowInterstitial(string placement) => Console.WriteLine("[Ads] Interstitial " + placement);

    public static void ShowRewardedVideo(Action onWatchedToEnd)
    {
        Console.WriteLine("[Ads] RewardedVideo watched");
        onWatchedToEnd();
    }
}
