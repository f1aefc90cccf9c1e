using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty saved data and fresh static state, drives the scenes that the example
/// builds through the example's own commands, and fails on any exception that a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string A = "BtnAct_AdsRelated ";
    static readonly string Data = Path.Combine(Path.GetTempPath(), "bike-ramp-tests");
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Data);
        GameConstants_CaltaVo.LocalGameDataPath = Application.persistentDataPath + "/GameData.dat";
        ResetStatics();
        UnityEngine.Purchasing.UnityPurchasing.ApprovePurchases = false;
        // The Facebook and Social stand-ins keep their state in the process.
        foreach (var p in new[] { "IsInitialized", "IsLoggedIn" }) typeof(FB).GetProperty(p).SetValue(null, false);
        foreach (var f in new[] { "achievements", "scores" }) ((IDictionary)typeof(Social).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Console.SetOut(Output);
    }

    /// <summary>What a new process has: no objects, and the scripts' statics at their start values.</summary>
    static void ResetStatics()
    {
        PlayerLoop.Reset();
        foreach (var field in typeof(StaticVariables).GetFields().Where(f => f.FieldType != typeof(string)))
            field.SetValue(null, Activator.CreateInstance(field.FieldType));
        GameManager.PresentLevel = 1;
        GameManager.Ramp_Count = 0;
        MenuHandler._iPackIndex = MenuHandler._iFreeindex = 0;
    }

    protected static void Start(bool checkList = false) => Host.Start(checkList);

    /// <summary>Quits and starts again on the same saved data, online unless said otherwise.</summary>
    protected static void Restart(bool offline = false)
    {
        Assert.Empty(PlayerLoop.Exceptions);
        PlayerLoop.Quit();
        ResetStatics();
        if (offline) Application.internetReachability = NetworkReachability.NotReachable;
        Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
    }

    /// <summary>From the menu to GameScene with the first hero.</summary>
    protected static void ToGame(bool checkList = false)
    {
        Start(checkList);
        Run("CharSelection FinalCharSelected", "wait 2");
    }

    /// <summary>In GameScene on bike n, controls shown.</summary>
    protected static void Ride(int bike)
    {
        ToGame();
        Run("hit Character DummyBike" + bike, "CarUpgradeManager LoadGame", "GameManager Spawn_MyPlayer_withBike", "wait 3.5");
    }

    protected static string Date(int days) => JsonUtility.ToJson((GameData.JsonDateTime)DateTime.Now.AddDays(days));

    protected static void SaveSubscription(int type, int expiryDays) =>
        File.WriteAllText(GameConstants_CaltaVo.LocalGameDataPath, JsonUtility.ToJson(new GameData
        { IsSubscription50Purchased = true, SubscriptionType = type, SubScriptionExpiryDate = Date(expiryDays), lastBenfitGivenDate = Date(-1) }));

    protected static string Unlocks => PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Bike);
    protected static GameObject Find(string name) => Host.Find(name);
    protected static bool Shown(string name) => Find(name) != null;
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    protected static int Coins => PlayerPrefs.GetInt(StaticVariables.TotalCoins);
    protected static GameData Saved => GameDataHandler.Instance.GameData;
    protected int Count(string text) => Output.ToString().Split('\n').Count(line => line.Contains(text));

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(PlayerLoop.Exceptions);
    }
}
